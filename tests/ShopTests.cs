/*
 * Exercises the shop's weapon-skin screen, buying skins with money and through the store, the
 * upgrade screen and the victory screen's reward. Most tests open weapon skins from a fresh start
 * with 1000 money, on the AK-47, which the saved profile lists as weapon 0, then click buttons by
 * path and read the shown tree.
 */
using System.Linq;
using Battle_Royale;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Opens the shop's weapon skins tab from the main menu and allows two frames for the
        /// weapon view and skin buttons to be built.
        /// </summary>
        static void OpenWeaponSkins() => Play.Start("frames 3\nclick btnShop\nclick UIShopTab/btnWeaponSkins\nframes 2");

        /// <summary>
        /// The lobby character gives way to the weapon slot with the AK-47 in its default skin; the
        /// Pistols group is open, four skin buttons are listed and no buttons object exists.
        /// </summary>
        [Fact]
        public void WeaponSkinsOpenOnTheFirstWeaponWithItsProfileSkinAndItsSkinsListed()
        {
            OpenWeaponSkins();
            Assert.Null(Play.Find("charSlot"));
            Assert.Contains("AssaultRifle_ak47_View(Clone)\n    renderer [AssaultRifle_ak47_Default]", Play.Do("show weaponSlot"));
            Assert.NotNull(Play.Find("Pistols/group"));
            Assert.Equal(4, Engine.FindAll("scrollAreaRoot/buttonTemplate", false).Count());
            Assert.Null(Play.Find("buttons"));
        }

        /// <summary>
        /// Clicking a group's button closes it when it is open, and reopening Pistols then opening
        /// Assault closes Pistols again.
        /// </summary>
        [Fact]
        public void GroupTabsToggleAndAWeaponButtonShowsThatWeaponAndItsSkins()
        {
            OpenWeaponSkins();
            Play.Do("click Pistols/button");
            Assert.Null(Play.Find("Pistols/group"));
            Play.Do("click Pistols/button\nclick Assault/button");
            Assert.Null(Play.Find("Pistols/group"));
            // Choosing Heavy_RPK shows it in its default skin as weapon 5 with one skin button;
            // going back to the AK-47 lists four again.
            Play.Do("click Heavy/button\nclick Heavy_RPK");
            Assert.Contains("Heavy_RPK_View(Clone)\n    renderer [Heavy_RPK_Default]", Play.Do("show weaponSlot"));
            Assert.Equal(5, Boot.UIRoot.WeaponSkins.currentWeaponID);
            Assert.Single(Engine.FindAll("scrollAreaRoot/buttonTemplate", false));
            Play.Do("click Assault/button\nclick AssaultRifle_ak47");
            Assert.Equal(4, Engine.FindAll("scrollAreaRoot/buttonTemplate", true).Count());
        }

        /// <summary>
        /// The second skin button previews gold priced 500.
        /// </summary>
        [Fact]
        public void SkinButtonShowsBuySelectOrInUseAndBuyOwnsEquipsAndSaves()
        {
            OpenWeaponSkins();
            Play.Do("click buttonTemplate#2");
            Assert.Contains("renderer [AssaultRifle_ak47_Gold]", Play.Do("show weaponSlot"));
            Assert.Contains("buyText \"500\"", Play.Do("show UIWeaponSkins"));
            Assert.Null(Play.Find("inUse"));
            // Confirming the buy leaves 500 of the 1000, marks the skin in use, hides Buy and
            // saves both the current skin and the owned list [0, 1] to the Profile pref.
            Play.Do("click btnBuy\nclick UIMessageConfirmBuy/btnYes");
            Assert.Equal(500, (int)Boot.Data.Profile.money);
            Assert.NotNull(Play.Find("inUse"));
            Assert.Null(Play.Find("btnBuy"));
            Assert.Contains("\"currentWeaponSkins\":{\"0\":\"1\"},\"weaponSkins\":{\"0\":[0,1]}", PlayerPrefs.GetString("Profile"));
            // The owned default skin then offers Select, which sets skin 0 and marks it in use.
            Play.Do("click buttonTemplate#1");
            Assert.NotNull(Play.Find("btnSelect"));
            Play.Do("click btnSelect");
            Assert.Equal(0, Boot.Data.Profile.GetWeaponSkin(0));
            Assert.NotNull(Play.Find("inUse"));
        }

        /// <summary>
        /// The fourth skin is sold through the store, so its button opens PopUpAd.
        /// </summary>
        [Fact]
        public void StoreSkinIsNotGrantedUnpaidAndIsGrantedWhenTheStoreAnswersPaid()
        {
            OpenWeaponSkins();
            Play.Do("click buttonTemplate#4");
            Assert.NotNull(Play.Find("PopUpAd"));
            // Until AnswerPaid makes the purchaser report payment, the donate button fails and
            // grants nothing.
            Assert.Contains("Purchase of skin_ak47_dragon failed", Play.Do("click btnBuyDonate"));
            Assert.False(Boot.Data.Profile.HasWeaponSkin(0, 3));
            Boot.Purchaser.AnswerPaid();
            // After a paid answer the skin is owned, saved to the pref and offered for selection.
            Play.Do("click btnBuyDonate");
            Assert.True(Boot.Data.Profile.HasWeaponSkin(0, 3));
            Assert.NotNull(Play.Find("btnSelect"));
            Assert.Contains("\"0\":[0,3]", PlayerPrefs.GetString("Profile"));
        }

        /// <summary>
        /// Keys V, Z and X set the dragon, default and gold skins on the shown weapon.
        /// </summary>
        [Fact]
        public void WeaponKeysSetTheirSkins()
        {
            OpenWeaponSkins();
            Play.Do("key V");
            Assert.Contains("[AssaultRifle_ak47_Dragon]", Play.Do("show weaponSlot"));
            Play.Do("key Z");
            Assert.Contains("[AssaultRifle_ak47_Default]", Play.Do("show weaponSlot"));
            Play.Do("key X");
            Assert.Contains("[AssaultRifle_ak47_Gold]", Play.Do("show weaponSlot"));
        }

        /// <summary>
        /// Weapon slot 1's first level costs 100, and vehicle 1 shows 10% for 300.
        /// </summary>
        [Fact]
        public void UpgradesShowLevelsAndBuyingRaisesALevelUntilTheTop()
        {
            Play.Start("frames 3\nclick btnUpgrade");
            var slot = "dataWeapons[1]/_slotWeaponData/";
            Assert.Contains("price \"100\"", Play.Do("show " + slot + "price"));
            Assert.Contains("percText \"10%\"", Play.Do("show dataVehicles[1]/_slotVehicleData/percText"));
            Assert.Contains("price \"300\"", Play.Do("show dataVehicles[1]/_slotVehicleData/price"));
            Boot.Data.AddMoney(10000);
            // Two buys from 11000 cost 300 in total, 100 then 200, raising the slot to level 2
            // with +2% and bars at 0.4 and, for the next level, 0.6.
            Play.Do("click " + slot + "btn\nclick UIMessageConfirmBuy/btnYes\nclick " + slot + "btn\nclick UIMessageConfirmBuy/btnYes");
            Assert.Equal(2, Boot.Data.Profile.slotsUpgrade[1]);
            Assert.Equal(10700, (int)Boot.Data.Profile.money);
            Assert.Contains("stats \"+2%\"", Play.Do("show " + slot + "stats"));
            Assert.Equal(0.4f, Play.Get<Image>(slot + "progress").fillAmount, 3);
            Assert.Equal(0.6f, Play.Get<Image>(slot + "progressPlus").fillAmount, 3);
            // Three more buys reach the top, which removes the upgrade sector and shows
            // maxUpgrade.
            for (int i = 0; i < 3; i++)
                Play.Do("click " + slot + "btn\nclick UIMessageConfirmBuy/btnYes");
            Assert.Null(Play.Find(slot + "upgradeButtonSector"));
            Assert.NotNull(Play.Find(slot + "maxUpgrade"));
            // Vehicle 0 upgraded once shows 4.5s, and each tab button hides the other tab.
            Play.Do("click dataVehicles[0]/_slotVehicleData/btn\nclick UIMessageConfirmBuy/btnYes");
            Assert.Equal(1, Boot.Data.Profile.slotsVehiclesUpgrade[0]);
            Assert.Contains("timeText \"4.5s\"", Play.Do("show dataVehicles[0]/_slotVehicleData/timeText"));
            Play.Do("click vehiclesTabBtn");
            Assert.Null(Play.Find("weaponsTab"));
            Play.Do("click weaponsTabBtn");
            Assert.Null(Play.Find("vehiclesTab"));
        }

        /// <summary>
        /// With no ad ready, Show builds the screen without the double button.
        /// </summary>
        [Fact]
        public void VictoryShowsTheRewardDoublesItOnceWithAnAdAndLeavesAfterThreeSeconds()
        {
            MatchTests.StartMatch();
            Boot.AdsManager.Ready = false;
            Play.Do("call UIVictory Show 100 3 25");
            Assert.Null(Play.Find("btnDouble"));
            Boot.AdsManager.Ready = true;
            // Show 100 3 25 displays reward 100 with x2, +25 rating and 3 kills.
            var shown = Play.Do("call UIVictory Show 100 3 25\nshow UIVictory");
            Assert.Contains("textReward \"100\"\n  textMulti \"x2\"", shown);
            Assert.Contains("ratingPoints \"+25\"\n  killsCounts \"3\"", shown);
            // Doubling brings money to 1100 from the starting 1000, shows 200 and removes the
            // button.
            Play.Do("click btnDouble");
            Assert.Equal(1100, (int)Boot.Data.Profile.money);
            Assert.Contains("textReward \"200\"", Play.Do("show textReward"));
            Assert.Null(Play.Find("btnDouble"));
            // Ten frames after the first Under click the character is still there; after 20 more
            // frames the next click returns to the main menu.
            Play.Do("click btnUnder\nframes 10");
            Assert.NotNull(Play.Find("Character"));
            Play.Do("frames 20\nclick btnUnder\nframes 10");
            Assert.NotNull(Play.Find("UIMain"));
        }
    }
}
