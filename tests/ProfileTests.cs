/*
 * Checks saving and reading back the player's profile and prefs, the profile's ownership rules,
 * the vibrator chosen per platform, analytics events, the slot shop button and the raw item-array
 * layout. Persistence tests call Play.Start a second time with Play.Folder, so the restart uses
 * the same working folder and sees what the first run wrote.
 */
using System.Collections.Generic;
using Battle_Royale;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// Buys the upgrade of weapon slot 2, edits the profile directly and saves it. The restart
        /// must show the +1% stat, 900 money left after the purchase, and every list and skin set
        /// before the save.
        /// </summary>
        [Fact]
        public void WhatIsSavedIsReadBackAtTheNextStart()
        {
            Play.Start("frames 3\nclick btnUpgrade\nclick dataWeapons[2]/_slotWeaponData/btn\nclick UIMessageConfirmBuy/btnYes");
            var profile = Boot.Data.Profile;
            profile.AddSkin("Ninja");
            profile.AddEmodji(2);
            profile.AddSlot(7);
            profile.achievements.Add(3);
            profile.radios = 2;
            profile.AddWeaponSkin(11, 1);
            profile.SetWeaponSkin(11, 1);
            Boot.Data.SavePlayFab();
            var shown = Play.Start("frames 3\nclick btnUpgrade\nshow dataWeapons[2]/_slotWeaponData/stats\nshow money", Play.Folder);
            Assert.Contains("stats \"+1%\"\nmoney \"900\"", shown);
            profile = Boot.Data.Profile;
            Assert.Equal(new List<string> { "Soldier", "Ninja" }, profile.skins);
            Assert.Equal(new List<int> { 0, 2 }, profile.emodjis);
            // Slots 0 to 3 exist by default, so AddSlot(7) appends after them.
            Assert.Equal(new List<int> { 0, 1, 2, 3, 7 }, profile.slots);
            Assert.Equal(new List<int> { 0, 0, 1, 0 }, profile.slotsUpgrade);
            Assert.Equal(new List<int> { 3 }, profile.achievements);
            Assert.Equal(2, (int)profile.radios);
            Assert.Equal(1, profile.GetWeaponSkin(11));
            Assert.True(profile.HasWeaponSkin(11, 1));
        }

        /// <summary>
        /// A new Profile owns the Soldier skin, emodji 0, slots 0 to 3 and skin 0 of weapon 0, and
        /// reports -1 for an unknown weapon.
        /// </summary>
        [Fact]
        public void ProfileRulesKeepTheDefaults()
        {
            Play.Start();
            var profile = new Profile();
            Assert.True(profile.HasSkin("Soldier"));
            Assert.False(profile.HasSkin("Ninja"));
            profile.AddSkin("Ninja");
            Assert.True(profile.HasSkin("Ninja"));
            Assert.True(profile.HasEmodji(0));
            Assert.True(profile.HasSlot(2));
            Assert.True(profile.LackSlot(9));
            profile.AddSlot(9);
            Assert.Equal(new List<int> { 0, 1, 2, 3, 9 }, profile.slots);
            Assert.True(profile.HasWeaponSkin(0, 0));
            Assert.False(profile.HasWeaponSkin(0, 1));
            Assert.False(profile.HasWeaponSkin(99, 0));
            Assert.Equal(-1, profile.GetWeaponSkin(99));
            // SetWeaponSkin keeps 0 when given 42 but takes 2.
            profile.SetWeaponSkin(0, 42);
            Assert.Equal(0, profile.GetWeaponSkin(0));
            profile.SetWeaponSkin(0, 2);
            Assert.Equal(2, profile.GetWeaponSkin(0));
            profile.money = 5;
            // Editing what ToProfileData returns changes neither the profile nor a later call, so
            // money stays 5.
            profile.ToProfileData().money = 6;
            Assert.Equal(5, (int)profile.money);
            Assert.Equal(5, profile.ToProfileData().money);
            // ToProfile copies money and the weapon skin back, yet the slot list is the same
            // object in both profiles.
            var copy = new Profile().ToProfile(profile.ToProfileData());
            Assert.Equal((5, 2), ((int)copy.money, copy.GetWeaponSkin(0)));
            Assert.Same(profile.slots, copy.slots);
        }

        /// <summary>
        /// Setting a PlayerData property alone is enough for a fresh instance to read it after a
        /// restart in the same folder.
        /// </summary>
        [Fact]
        public void PlayerDataPersistsInPlayerPrefsAndASlotKeepsTheAmmoThatFits()
        {
            Play.Start();
            var data = new PlayerData();
            Assert.True(data.IsShowRateUs);
            data.CountPlay = 4;
            data.IsShowRateUs = false;
            Play.Start("frames 1", Play.Folder);
            Assert.Equal(4, new PlayerData().CountPlay);
            Assert.False(new PlayerData().IsShowRateUs);
            // A slot caps ammo at 999: from 990, adding 20 takes 9 and returns the 11 left over,
            // and a negative add returns 0.
            var slot = new PlayerSlot();
            slot.SetAmmo(990);
            Assert.Equal(11, slot.AddAmmo(20));
            Assert.Equal(999, slot.Ammo);
            Assert.Equal(0, slot.AddAmmo(-9));
        }

        /// <summary>
        /// Boot picks the vibrator from Application.platform at each start: the other-platforms
        /// type on Linux, the Android and iOS types otherwise.
        /// </summary>
        [Fact]
        public void BootPicksThePlatformsVibrator()
        {
            Play.Start();
            Assert.IsType<OtherPlatformsVibrator>(Boot.Vibrator);
            // The platform goes back to LinuxPlayer in finally and straight after the iOS start,
            // so a failed assert can't leave later tests on another platform.
            Application.platform = RuntimePlatform.Android;
            try
            {
                Play.Start();
                var vibrator = Assert.IsType<AndroidVibrator>(Boot.Vibrator);
                // The Android vibrator prints the Java calls it makes, which is what the assert
                // reads.
                var said = Play.Capture(() => { vibrator.Vibrate(100); vibrator.Cancel(); });
                Assert.EndsWith("ANDROID: com.unity3d.player.UnityPlayer.currentActivity.getSystemService(vibrator).vibrate(100)\n"
                    + "ANDROID: com.unity3d.player.UnityPlayer.currentActivity.getSystemService(vibrator).cancel()\n", said);
            }
            finally
            {
                Application.platform = RuntimePlatform.LinuxPlayer;
            }
            Application.platform = RuntimePlatform.IPhonePlayer;
            Play.Start();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Assert.IsType<IOSVibrator>(Boot.Vibrator);
        }

        /// <summary>
        /// Each Boot Event prints one ANALYTICS line, adding param= only for a non-empty parameter;
        /// Flush prints flush.
        /// </summary>
        [Fact]
        public void AnalyticsEventsReachTheAnalyticsService()
        {
            var shown = Play.Start("frames 3\ncall Boot Event \"start\"\ncall Boot Event \"buy\" \"ak47\"\ncall Boot Event \"x\" \"\"\ncall Boot Flush");
            Assert.Contains("ANALYTICS: start\nANALYTICS: buy param=ak47\nANALYTICS: x\nANALYTICS: flush\n", shown);
        }

        /// <summary>
        /// Price 300 shows the lock layer with its price text, price 0 shows no lock, BuyButton
        /// calls back with the index given to Init, and Unlock removes the lock.
        /// </summary>
        [Fact]
        public void SlotShopButtonShowsItsLockAndPriceAndCallsBackWithItsIndex()
        {
            Play.Start("frames 1\nnew Shop/Slot UISlotShopButton\nnew Shop/Free UISlotShopButton");
            int bought = -1;
            Play.Get<UISlotShopButton>("Slot").Init(300, 4, i => bought = i);
            Play.Get<UISlotShopButton>("Free").Init(0, 5, i => bought = i);
            Assert.Contains("LockLayer\n  PriceText \"300\"", Play.Do("show Slot"));
            Assert.Null(Play.Find("Free/LockLayer"));
            Play.Do("click Slot/BuyButton");
            Assert.Equal(4, bought);
            Play.Get<UISlotShopButton>("Slot").Unlock();
            Assert.Null(Play.Find("Slot/LockLayer"));
        }

        /// <summary>
        /// Two items are read from (0, 3, 30) and (1, 0, 1); the list's existing entry is replaced,
        /// not added to, leaving a count of 2.
        /// </summary>
        [Fact]
        public void RawItemsLayoutIsReadAndAnEmptyListIsEmpty()
        {
            var items = new List<ItemData> { new ItemData() };
            DataUtils.ParseRawItemsData(new[] { 2, 0, 3, 30, 1, 0, 1 }, items);
            Assert.Equal(2, items.Count);
            Assert.Equal((ItemType.Weapon, 3, 30), (items[0].type, items[0].id, items[0].amount));
            Assert.Equal(ItemType.Medkit, items[1].type);
            // A leading count of 0 sets empty.
            BaseDrop.NetWorldItemDataBase(new[] { 0 }, out bool empty);
            Assert.True(empty);
        }
    }
}
