/*
 * Drives Game1 through GameDriver from the menus into battle and checks movement, strikes, contact
 * and arrow damage, losing, waves and restarting, by setting and reading its private fields and
 * sampling pixels of the drawn screen. Each test builds its own driver in a using block, so a new
 * game starts at the main menu, and all but the first reach the battle with StartBattle before
 * moving anything. Positions set by reflection only take effect in the frame run after them. Where
 * a loss asks for a name, an answer is first queued on standard input.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Groupwork_window_ratio.Tests
{
    public class BattleTests
    {
        /// <summary>
        /// The player field is a struct, so this returns a copy of its position as it stands after
        /// the last frame run.
        /// </summary>
        static Vector3 PlayerPosition(GameDriver driver) => driver.Get<Vector3>("player", "position");

        /// <summary>Puts an enemy at a place and lets one frame pass, so that its sphere follows it.</summary>
        static void Place(GameDriver driver, string kind, int index, float x, float y)
        {
            driver.Set(kind, index, "position", new Vector3(x, y, 0));
            driver.Frames(1);
        }

        /// <summary>Makes the last kill of wave 1 with a strike on a grunt placed in reach.</summary>
        static void StrikeTheLastOfWaveOne(GameDriver driver)
        {
            // Wave 1 needs 15 kills, as the restart test checks, so 14 leaves exactly one to go
            // and the strike below ends the wave.
            driver.Set("player", "Kills", 14);
            // At (360, 230) the grunt is 80 pixels below the player's start at (360, 150), which
            // the strike test shows is within reach.
            Place(driver, "Grunt", 0, 360, 230);
            // The charge is full when a battle starts, so a single frame of Left Shift strikes at
            // once.
            driver.Frames(1, Keys.LeftShift);
        }

        [Fact]
        public void MenusLeadToTheBattleScreenWithTheWholeWave()
        {
            using (var driver = new GameDriver())
            {
                // Enter on the main menu swaps it for the controls screen, whose colour is sampled
                // at the centre.
                driver.Frames(1, Keys.Enter);
                Assert.False((bool)driver["MainMenuVisible"]);
                Assert.True((bool)driver["TutorialVisible"]);
                Assert.Equal(new Color(0x0f, 0x76, 0x6e), driver.Pixel(360, 500));

                // Leaving the controls screen starts wave 1 with five of each enemy kind, indexes
                // 0 to 4, while index 5 stays hidden.
                driver.Frames(1, Keys.Space);
                Assert.False((bool)driver["TutorialVisible"]);
                Assert.True(driver.Get<bool>("player", "visible"));
                foreach (string kind in new[] { "Grunt", "Shield", "Archer" })
                {
                    for (int i = 0; i < 5; i++) Assert.True(driver.Get<bool>(kind, i, "visible"));
                    Assert.False(driver.Get<bool>(kind, 5, "visible"));
                }
                Assert.Equal(new Color(0x25, 0x63, 0xeb), driver.Pixel(75, 500));   // water
                Assert.Equal(new Color(0x25, 0x63, 0xeb), driver.Pixel(650, 500));
                Assert.Equal(new Color(0x8b, 0x5a, 0x2b), driver.Pixel(360, 400));  // bridge
                Assert.Equal(new Color(0x9c, 0xa3, 0xaf), driver.Pixel(100, 140));  // wall
                Assert.Equal(new Color(0x16, 0xa3, 0x4a), driver.Pixel(290, 20));   // health bar
                Assert.Equal(new Color(0xf9, 0x73, 0x16), driver.Pixel(290, 65));   // attack bar
                Assert.Equal(new Color(0x22, 0xd3, 0xee), driver.Pixel(360, 180));  // player
            }
        }

        [Fact]
        public void WasdMovesFourPixelsAFrameAndTheBridgeEdgesHoldThePlayer()
        {
            using (var driver = new GameDriver())
            {
                driver.StartBattle();
                // The player starts at (360, 150), and one frame of D adds 4 to X, giving 364.
                driver.Frames(1, Keys.D);
                Assert.Equal(new Vector3(364, 150, 0), PlayerPosition(driver));
                driver.Frames(1, Keys.S);
                Assert.Equal(new Vector3(364, 154, 0), PlayerPosition(driver));
                driver.Frames(1, Keys.A);
                driver.Frames(1, Keys.W);
                Assert.Equal(new Vector3(360, 150, 0), PlayerPosition(driver));

                // Two frames of W from Y 150 leave Y at 150, so the top edge holds there; 50
                // frames of A would move 200 pixels to X 160 but stop at 201.
                driver.Frames(2, Keys.W);
                driver.Frames(50, Keys.A);
                Assert.Equal(new Vector3(201, 150, 0), PlayerPosition(driver));
                // 90 frames of D from 201 would reach X 561, so stopping at 519 marks the right
                // edge.
                driver.Frames(90, Keys.D);
                Assert.Equal(519, PlayerPosition(driver).X);
                // Three frames of S from Y 945 would reach 957, so stopping at 949 marks the
                // lowest Y allowed.
                driver.Set("player", "position", new Vector3(519, 945, 0));
                driver.Frames(3, Keys.S);
                Assert.Equal(949, PlayerPosition(driver).Y);
            }
        }

        [Fact]
        public void AFullChargeStrikeKillsInReachThenRefillsOneAFrame()
        {
            using (var driver = new GameDriver())
            {
                driver.StartBattle();
                Place(driver, "Grunt", 0, 360, 230);
                // One full-charge strike kills grunt 0 but not grunt 1, counts the kill in both
                // the wave count and the total, shows the hitbox and leaves the charge at 1.
                driver.Frames(1, Keys.LeftShift);
                Assert.False(driver.Get<bool>("Grunt", 0, "visible"));
                Assert.True(driver.Get<bool>("Grunt", 1, "visible"));
                Assert.Equal(1, driver.Get<int>("player", "Kills"));
                Assert.Equal(1, driver.Get<int>("player", "totalkills"));
                Assert.True(driver.Get<bool>("hitbox", "visible"));
                Assert.Equal(1, driver.Get<int>("player", "AttackCharge"));
                // Space only leaves the controls screen: in battle it brings no one killed back to
                // be killed again.
                driver.Frames(1, Keys.Space);
                Assert.Equal(1, driver.Get<int>("player", "Kills"));

                // The hitbox stays up for a time counted in game seconds, so frames run until it
                // goes, for at most 3 real seconds; only then does the charge grow by one each
                // frame.
                driver.FramesUntil(() => !driver.Get<bool>("hitbox", "visible"), 3);
                int charge = driver.Get<int>("player", "AttackCharge");
                driver.Frames(1);
                Assert.Equal(charge + 1, driver.Get<int>("player", "AttackCharge"));

                // Below 100% Left Shift strikes nothing.
                Place(driver, "Shield", 0, 360, 230);
                // The charge is still far below 100 here, so the shield stays, no hitbox appears
                // and the kill count stays at 1.
                driver.Frames(1, Keys.LeftShift);
                Assert.True(driver.Get<bool>("Shield", 0, "visible"));
                Assert.False(driver.Get<bool>("hitbox", "visible"));
                Assert.Equal(1, driver.Get<int>("player", "Kills"));
            }
        }

        [Fact]
        public void GruntsAndShieldsCostFiveOnContactAndAnArrowCostsOne()
        {
            using (var driver = new GameDriver())
            {
                driver.StartBattle();
                // No strike or hit in the last seconds, so the player can be hurt at once.
                driver.Set("player", "lastfiredtime", -10f);
                driver.Set("player", "lasthittime", -10f);
                driver.Set("arrow", "lastfiredtime", -10f);
                // Grunt 0 is set without a frame of its own, so the grunt and the shield both
                // touch the player in the one frame Place runs, and 100 less 5 for each leaves 90.
                driver.Set("Grunt", 0, "position", new Vector3(360, 230, 0));
                Place(driver, "Shield", 0, 330, 200);
                Assert.Equal(90, driver.Get<int>("player", "health"));

                // An archer that comes level with the player shoots the arrow up at it.
                driver.Set("Grunt", 0, "visible", false);
                // Hiding both contact enemies keeps them from hurting the player again while the
                // arrow is checked.
                driver.Set("Shield", 0, "visible", false);
                driver.Set("player", "position", new Vector3(360, 640, 0));
                // The archer starts 5 pixels right of the player and moves 5 left, so after one
                // frame its X matches the player's 360.
                driver.Set("Archer", 0, "position", new Vector3(365, 700, 0));
                driver.Set("Archer", 0, "velocity", new Vector3(-5, 0, 0));
                driver.Frames(1);
                // The arrow takes one from 90, and it is hidden once it has hit.
                Assert.Equal(89, driver.Get<int>("player", "health"));
                Assert.False(driver.Get<bool>("arrow", "visible"));
            }
        }

        [Fact]
        public void AnEnemyAtTheLineOrHealthAtZeroEndsTheGame()
        {
            // Each kind gets a new driver, so the loss in one run does not carry into the next.
            foreach (string kind in new[] { "Grunt", "Shield" })
            {
                using (var driver = new GameDriver())
                {
                    driver.StartBattle();
                    // A loss asks for a name read from standard input, so the answer is queued
                    // before the frame that ends the game.
                    System.Console.SetIn(new StringReader("END\n"));
                    Place(driver, kind, 0, 360, 90);
                    Assert.True((bool)driver["gameOver"]);
                }
            }
            using (var driver = new GameDriver())
            {
                driver.StartBattle();
                System.Console.SetIn(new StringReader("END\n"));
                // With 5 health and no recent strike or hit, one grunt contact costing 5 brings
                // health to exactly 0.
                driver.Set("player", "health", 5);
                driver.Set("player", "lastfiredtime", -10f);
                driver.Set("player", "lasthittime", -10f);
                Place(driver, "Grunt", 0, 360, 230);
                Assert.Equal(0, driver.Get<int>("player", "health"));
                Assert.True((bool)driver["gameOver"]);
            }
        }

        [Fact]
        public void KillingTheWholeWaveShowsTheBannerThenABiggerWave()
        {
            using (var driver = new GameDriver())
            {
                driver.StartBattle();
                StrikeTheLastOfWaveOne(driver);
                Assert.True(driver.Get<bool>("banner", "visible"));
                // The banner's colour covers the centre of the screen while it shows.
                Assert.Equal(new Color(0xd4, 0xa0, 0x17), driver.Pixel(360, 500));

                // The banner stays for a time counted in game seconds, so frames run until wave 2
                // begins, for at most 3 real seconds.
                driver.FramesUntil(() => (int)driver["waveNumber"] == 2, 3);
                Assert.False(driver.Get<bool>("banner", "visible"));
                // Wave 2 needs 18 kills against 15 for wave 1, the wave count starts again at 0
                // while the total keeps its 1 kill, and index 5 of each kind now shows.
                Assert.Equal(18, (int)driver["requiredKills"]);
                Assert.Equal(0, driver.Get<int>("player", "Kills"));
                Assert.Equal(1, driver.Get<int>("player", "totalkills"));
                Assert.True(driver.Get<bool>("Grunt", 5, "visible"));
                Assert.True(driver.Get<bool>("Shield", 5, "visible"));
                Assert.True(driver.Get<bool>("Archer", 5, "visible"));
            }
        }

        [Fact]
        public void EnterAfterGameOverThenSpaceStartsANewBattleFromZero()
        {
            using (var driver = new GameDriver())
            {
                driver.StartBattle();
                // The game is lost in wave 2, and the new one starts again at wave 1.
                StrikeTheLastOfWaveOne(driver);
                driver.FramesUntil(() => (int)driver["waveNumber"] == 2, 3);
                // The health set here on wave 2 must be restored by the restart; LoseWithName sets
                // 3 total kills and answers the name prompt with RST.
                driver.Set("player", "health", 40);
                driver.LoseWithName(3, "RST");

                // Enter on the game-over screen leads to the controls screen, with the total, the
                // wave and the required kills back at their wave 1 values.
                driver.Frames(1, Keys.Enter);
                Assert.False((bool)driver["gameOver"]);
                Assert.True((bool)driver["TutorialVisible"]);
                Assert.Equal(0, driver.Get<int>("player", "totalkills"));
                Assert.Equal(1, (int)driver["waveNumber"]);
                Assert.Equal(15, (int)driver["requiredKills"]);
                // Health returns to 100 only once Space starts the battle, and the bridge is drawn
                // again.
                driver.Frames(1, Keys.Space);
                Assert.Equal(100, driver.Get<int>("player", "health"));
                Assert.True(driver.Get<bool>("Grunt", 0, "visible"));
                Assert.Equal(new Color(0x8b, 0x5a, 0x2b), driver.Pixel(360, 400));
            }
        }
    }
}
