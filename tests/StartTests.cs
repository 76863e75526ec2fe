/*
 * Checks that a plain start prints no error or exception, shows the main menu with Play, 1000
 * money and the lobby character in the Soldier skin, and has no black overlay.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsMainMenuMoneyAndLobbyCharacterInDefaultSkin()
        {
            var shown = Play.Start("frames 3\nshow");
            Assert.DoesNotContain("ERROR", shown);
            Assert.DoesNotContain("EXCEPTION", shown);
            Assert.Contains("  UIMain\n    btnPlay\n", shown);
            Assert.Contains("  UIMenuMoney\n", shown);
            Assert.Contains("money \"1000\"", shown);
            Assert.Contains("body [Soldier]", shown);
            Assert.Null(Play.Find("UIBlack"));
        }
    }
}
