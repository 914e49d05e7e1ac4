/*
 * Checks a new game right after its first frame: the main menu shows, the font, sound effect and
 * looping music are loaded, and the menu colour fills the centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Groupwork_window_ratio.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartLoadsEveryAssetAndShowsTheMainMenu()
        {
            using (var driver = new GameDriver())
            {
                Assert.True((bool)driver["MainMenuVisible"]);
                Assert.False((bool)driver["TutorialVisible"]);
                Assert.NotNull(driver["mainFont"]);
                Assert.NotNull(driver["SFX"]);
                Assert.True(MediaPlayer.IsRepeating);
                Assert.Equal("Bgm", ((Song)driver["BGM"]).Name);
                Assert.Equal(new Color(0x1e, 0x3a, 0x8a), driver.Pixel(360, 500));
            }
        }
    }
}
