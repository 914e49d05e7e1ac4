/*
 * Checks the high-score table kept in Highscore.txt, which GameDriver reads from the folder it
 * makes current. Each test writes the file before the game is created, loses a battle with a given
 * name and total kills, and then reads the table back, either from the game's fields or from the
 * file a later game loads.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Groupwork_window_ratio.Tests
{
    public class HighscoreTests
    {
        [Fact]
        public void GameOverSortsTheNamedEntryIntoTheTopTenBelowAnEqualScore()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string saved = "";
            // Ten entries are written best first, P10 with 20 down to P1 with 2, each as a name
            // line followed by a score line.
            for (int n = 10; n >= 1; n--) saved += "P" + n + "\n" + n * 2 + "\n";
            File.WriteAllText(Path.Combine(folder, "Highscore.txt"), saved);
            using (var driver = new GameDriver(folder))
            {
                driver.StartBattle();
                // A loss with 14 kills ties P7, and NEW is expected right after P7, so an equal
                // score goes below the one already there; P1 falls off, keeping ten rows.
                driver.LoseWithName(14, "NEW");

                // Each board line is the name, four spaces, then the score.
                string[] board = ((string)driver["messagestring"]).TrimEnd('\n').Split('\n');
                Assert.Equal(10, board.Length);
                Assert.Equal("P10    20", board[0]);
                Assert.Equal("P7    14", board[3]);
                Assert.Equal("NEW    14", board[4]);
                Assert.Equal("P6    12", board[5]);
                Assert.Equal("P2    4", board[9]);
                // The game-over screen covers the battle, with the board on it.
                Assert.Equal(new Color(0x7f, 0x1d, 0x1d), driver.Pixel(50, 50));
                Assert.Equal(new Color(0x3f, 0x2a, 0x14), driver.Pixel(200, 960));
            }
        }

        [Fact]
        public void TheTableWrittenAtExitIsReadBackByTheNextGame()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "Highscore.txt"), "OLD\n12.7\n");
            using (var driver = new GameDriver(folder))
            {
                // A saved score goes through decimal and loses its fraction.
                Assert.Equal(12, driver.Get<int>("highscoretable", 0, "bestscore"));
                driver.StartBattle();
                driver.LoseWithName(15, "NEW");
                // Holding Escape lets Run return, and the table is written on that exit.
                GameDriver.Press(Keys.Escape);
                driver.Game.Run();
            }
            string[] lines = File.ReadAllLines(Path.Combine(folder, "Highscore.txt"));
            // Twenty lines are ten pairs of name and score lines.
            Assert.Equal(20, lines.Length);
            using (var driver = new GameDriver(folder))
            {
                Assert.Equal("NEW", driver.Get<string>("highscoretable", 0, "name"));
                Assert.Equal(15, driver.Get<int>("highscoretable", 0, "bestscore"));
                Assert.Equal("OLD", driver.Get<string>("highscoretable", 1, "name"));
                Assert.Equal(12, driver.Get<int>("highscoretable", 1, "bestscore"));
            }
        }
    }
}
