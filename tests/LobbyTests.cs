/*
 * Drives the lobby menus through command lines of the kind UnityPlayer.Program.Execute reads
 * (frames, click, key, call, drag, show), joined by newlines and passed to Play.Start and Play.Do.
 * Each test checks which panels are present with Play.Find and matches the text that show prints
 * for a branch. Several tests also call game methods such as TryBuy or ShowQuestion straight from
 * C# and then answer the dialog by clicks, reading the results from Boot's data and UI objects.
 * Lasting choices are checked by starting a second run with Play.Folder.
 */
using Battle_Royale;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LobbyTests
    {
        /// <summary>
        /// Each row gives the commands that open one panel, and the last three open a page from
        /// inside UIShopTab. The test checks that the panel is present while UIMain is not, that
        /// btnBack reverses this, and that Escape after reopening also brings UIMain back.
        /// </summary>
        [Theory]
        [InlineData("click btnShop", "UIShopTab")]
        [InlineData("click btnSettings", "UISettings")]
        [InlineData("click btnUpgrade", "UIUpgradeWeapons")]
        [InlineData("click btnLeaderBoard", "UILeaderboard")]
        [InlineData("click btnAchievements", "UIAchievementMenu")]
        [InlineData("click btnBuyRadio", "UIRadio")]
        [InlineData("click buttonOpenShop", "UICashShop")]
        [InlineData("click buttonShop", "UIShopTab")]
        [InlineData("click btnShop\nclick UIShopTab/btnSkins", "UISkins")]
        [InlineData("click btnShop\nclick UIShopTab/btnWeaponSkins", "UIWeaponSkins")]
        [InlineData("click btnShop\nclick UIShopTab/btnEmodji", "UIEmodji")]
        public void MenuShowsItsPanelAndBackReturnsToMain(string open, string panel)
        {
            Play.Start();
            Play.Do(open);
            Assert.NotNull(Play.Find(panel));
            Assert.Null(Play.Find("UIMain"));
            Play.Do("click btnBack");
            Assert.Null(Play.Find(panel));
            Assert.NotNull(Play.Find("UIMain"));
            Play.Do(open + "\nkey Escape");
            Assert.NotNull(Play.Find("UIMain"));
        }

        [Fact]
        public void ShopTabStaysOverTheShopPagesAndDailyOpensOverMainAndCloses()
        {
            Play.Start("frames 3\nclick btnShop\nclick UIShopTab/btnCashShop");
            Assert.NotNull(Play.Find("UICashShop"));
            Assert.NotNull(Play.Find("UIShopTab"));
            // After the cash shop opens with UIShopTab still present, calling SetMenuSlosts on
            // UIRoot removes UIShopTab and leaves UIMenuBack.
            Play.Do("call UIRoot SetMenuSlosts");
            Assert.Null(Play.Find("UIShopTab"));
            Assert.NotNull(Play.Find("UIMenuBack"));
            Play.Do("click btnBack\nclick btnDaily");
            Assert.NotNull(Play.Find("UIDaily"));
            Assert.NotNull(Play.Find("UIMain"));
            Play.Do("click UIDaily/btnClose");
            Assert.Null(Play.Find("UIDaily"));
        }

        [Fact]
        public void LeaderboardIsFilledFromTheBackend()
        {
            var shown = Play.Start("frames 3\nclick btnLeaderBoard\nshow UILeaderboard");
            // show prints a Text as its object name followed by the quoted text, so this matches a
            // child named list whose text is "1. Player 0".
            Assert.Contains("list \"1. Player 0\"", shown);
        }

        [Fact]
        public void EscapeOnMainAsksToQuitAndYesEndsTheRun()
        {
            // show with no argument prints every active root, so a missing UIRoot line means the
            // UI root is gone or inactive once Yes is clicked.
            var shown = Play.Start("frames 3\nkey Escape\nshow UIMessageBox\nclick UIMessageBox/btnYes\nshow");
            Assert.Contains("caption \"Quit\"", shown);
            Assert.DoesNotContain("UIRoot", shown);
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void TryBuyAsksTakesThePriceOnYesAndOpensCashShopWhenShort()
        {
            Play.Start("frames 3\nclick btnUpgrade");
            int bought = 0;
            Play.Do("frames 1");
            // TryBuy is called from C# rather than by a click. Its dialog shows the title passed
            // in, and the callback must stay uncalled after btnNo and after Escape.
            Boot.Game.TryBuy(300, "Thing", () => bought++);
            Assert.Contains("title \"Thing\"", Play.Do("show UIMessageConfirmBuy"));
            Play.Do("click UIMessageConfirmBuy/btnNo");
            Assert.Equal(0, bought);
            Boot.Game.TryBuy(300, "Thing", () => bought++);
            Play.Do("key Escape");
            Assert.Null(Play.Find("UIMessageConfirmBuy"));
            Boot.Game.TryBuy(300, "Thing", () => bought++);
            Play.Do("click UIMessageConfirmBuy/btnYes");
            Assert.Equal(1, bought);
            // One purchase of 300 leaves 700, so a price of 701 is one more than the money held
            // and opens the cash shop instead of the confirm dialog.
            Assert.Equal(700, (int)Boot.Data.Profile.money);
            Boot.Game.TryBuy(701, "Thing", () => bought++);
            Assert.NotNull(Play.Find("UICashShop"));
            Assert.Null(Play.Find("UIMessageConfirmBuy"));
        }

        [Fact]
        public void MessageBoxAndFreeCashRunTheirCallbackOnce()
        {
            Play.Start();
            int yes = 0, no = 0, closed = 0;
            Boot.UIRoot.MessageBox.ShowQuestion("Q", "M", () => yes++, () => no++);
            // Yes is clicked twice, but the yes callback must count one and the no callback none.
            Play.Do("click UIMessageBox/btnYes\nclick UIMessageBox/btnYes");
            Assert.Equal((1, 0), (yes, no));
            Boot.UIRoot.MessageFreeCash.ShowMessage(250, () => closed++);
            Assert.Contains("moneyText \"250\"", Play.Do("show UIFreeCashMessage"));
            Play.Do("click btnClose");
            Assert.Equal(1, closed);
            Assert.Null(Play.Find("UIFreeCashMessage"));
        }

        [Fact]
        public void RadioYesShowsTheAdAndGrantsARadioOnceTheAdIsReady()
        {
            Play.Start("frames 3\nclick btnBuyRadio");
            // While the ad is not ready, the loader stays up and no radio is granted. Ten frames
            // after Ready is set, one radio is granted and shows in the Profile JSON saved in
            // PlayerPrefs.
            Boot.AdsManager.Ready = false;
            Play.Do("click UIRadio/btnYes\nframes 15");
            Assert.NotNull(Play.Find("UIOperationLoader"));
            Assert.Equal(0, (int)Boot.Data.Profile.radios);
            Boot.AdsManager.Ready = true;
            Play.Do("frames 10");
            Assert.Null(Play.Find("UIOperationLoader"));
            Assert.NotNull(Play.Find("UIMain"));
            Assert.Equal(1, (int)Boot.Data.Profile.radios);
            Assert.Contains("\"radios\":1", PlayerPrefs.GetString("Profile"));
            Play.Do("click btnBuyRadio\nclick UIRadio/btnNo");
            Assert.NotNull(Play.Find("UIMain"));
            Assert.Equal(1, (int)Boot.Data.Profile.radios);
        }

        [Fact]
        public void RestorePurchasesAsksTheStoreAndHidesTheButtonForGood()
        {
            var shown = Play.Start("frames 3\nclick btnRestorePurchasing");
            Assert.Contains("Restore purchases: nothing to restore", shown);
            Assert.Null(Play.Find("btnRestorePurchasing"));
            // The second run, started with Play.Folder, still has no restore button, so hiding it
            // outlasts the first run.
            Play.Start("frames 3", Play.Folder);
            Assert.Null(Play.Find("btnRestorePurchasing"));
        }

        [Fact]
        public void SkinsPreviewOnTheLobbyCharacterAndLeavingPutsTheProfileSkinBack()
        {
            Play.Start("frames 3\nclick btnShop\nclick UIShopTab/btnSkins\nclick UISkins/btnNext");
            // show prints a MeshRenderer's material name in brackets, so "body [Ninja]" means
            // CharSkin's body uses the Ninja material.
            Assert.Contains("body [Ninja]", Play.Do("show CharSkin"));
            Play.Do("click UISkins/btnSelect");
            // Selecting the unowned Ninja keeps Soldier. Two steps back from Ninja reach Pilot,
            // and leaving with btnBack puts the profile's Soldier back.
            Assert.Equal("Soldier", Boot.Data.Profile.skin);
            Play.Do("click UISkins/btnPrev\nclick UISkins/btnPrev");
            Assert.Contains("body [Pilot]", Play.Do("show CharSkin"));
            Play.Do("click btnBack");
            Assert.Contains("body [Soldier]", Play.Do("show CharSkin"));
            Boot.Data.Profile.AddSkin("Ninja");
            Play.Do("click btnShop\nclick UIShopTab/btnSkins\nclick UISkins/btnNext\nclick UISkins/btnSelect");
            Assert.Equal("Ninja", Boot.Data.Profile.skin);
            Assert.NotNull(Play.Find("UIMain"));
            Assert.Contains("body [Ninja]", Play.Do("show CharSkin"));
        }

        [Fact]
        public void EmodjiPreviewAndSelectOwned()
        {
            Play.Start("frames 3\nclick btnShop\nclick UIShopTab/btnEmodji\nclick UIEmodji/btnNext");
            Assert.Contains("emodji [Dance]", Play.Do("show CharSkin"));
            Play.Do("click UIEmodji/btnSelect");
            // Emodji 1 is previewed but not owned, so Select keeps 0 until AddEmodji(1).
            Assert.Equal(0, Boot.Data.Profile.emodji);
            Boot.Data.Profile.AddEmodji(1);
            Play.Do("click UIEmodji/btnSelect");
            Assert.Equal(1, Boot.Data.Profile.emodji);
            Assert.NotNull(Play.Find("UIMain"));
            Assert.True(Play.Get<Animator>("CharSkin/animator").GetBool("Cancel_Emodji"));
        }

        [Fact]
        public void RotatorTurnsTheCharacterUntilAMenuChangeOrAStepClick()
        {
            Play.Start("frames 3\ndrag UIHangarRotator 0 0 30 0");
            // show adds rot only for a non-zero local rotation, in the 0 to 360 range of
            // eulerAngles, so a drag 30 to the right reads as 330 about y. Each later check
            // without rot means btnDaily, btnShop or UISkins/btnNext reset the rotation.
            Assert.Contains("charSlot rot (0, 330, 0)", Play.Do("show charSlot"));
            Play.Do("click btnDaily");
            Assert.DoesNotContain("rot", Play.Do("show charSlot"));
            Play.Do("drag UIHangarRotator 0 0 -45 0\nclick btnShop");
            Assert.DoesNotContain("rot", Play.Do("show charSlot"));
            Play.Do("click btnShop\nclick UIShopTab/btnSkins\ndrag UIHangarRotator 0 0 10 0\nclick UISkins/btnNext");
            Assert.DoesNotContain("rot", Play.Do("show charSlot"));
        }

        [Fact]
        public void LobbyMusicFollowsTheSetting()
        {
            Play.Start();
            // Turning music off in the settings disables the soundtrack's AudioSource, and a
            // second run with Play.Folder starts with it still disabled.
            var music = Play.Get<AudioSource>("Map_Lobby/soundTrack");
            Assert.True(music.enabled);
            Play.Do("click btnSettings\nclick UISettings/btnMusic");
            Assert.False(music.enabled);
            Play.Start("frames 3", Play.Folder);
            Assert.False(Play.Get<AudioSource>("Map_Lobby/soundTrack").enabled);
        }
    }
}
