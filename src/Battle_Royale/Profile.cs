/*
 * Holds a player's saved profile and converts it to and from two forms: a JSON string through
 * ToJson and ParseJson, and a ProfileData object through ToProfileData and ToProfile. JsonUtility
 * writes and reads the flat fields, while SimpleJSON adds the two weapon-skin dictionaries, which
 * JsonUtility cannot serialize, as objects keyed by the weapon ID as a string. The lookup and add
 * methods create missing lists and dictionaries on demand and seed them with defaults from
 * Boot.Data, so even a read can change the profile. PlayerData and PlayerSlot hold in-match state
 * such as health, med kits, armour and per-slot ammo.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;
using UnityEngine;

namespace Battle_Royale
{
    [Serializable]
    public class Profile : SaveController
    {
        /// <summary>
        /// Reused buffer: ToProfileData fills and returns this same instance on every call, so a
        /// result kept from an earlier call is overwritten by the next one.
        /// </summary>
        private ProfileData data = new ProfileData();
        public System.Guid guid;
        public string nick;
        public string skin;
        public int emodji;
        /// <summary>
        /// ObscuredInt keeps the value encrypted in memory; ToJson calls GetDecrypted to get the
        /// plain number before serializing.
        /// </summary>
        public ObscuredInt money;
        public DailyData daily;
        [SerializeField] public List<string> skins;
        public Dictionary<int, int> currentWeaponSkins = new Dictionary<int, int>();
        public Dictionary<int, List<int>> weaponSkins = new Dictionary<int, List<int>>();
        public List<int> emodjis;
        public List<int> slots;
        public ObscuredInt radios;
        public Localization.PseudoLanguage lang;
        public List<int> slotsUpgrade;
        public List<int> slotsVehiclesUpgrade;
        public ObscuredBool adsOff;
        public List<int> achievements;

        /// <summary>
        /// Builds the JSON in two stages: JsonUtility writes a flat copy, and SimpleJSON then
        /// appends the dictionaries. guid and lang are not written.
        /// </summary>
        public string ToJson()
        {
            var p = new ProfilePlayfabJsonUtilitySerializable();
            p.nick = nick;
            p.skin = skin;
            p.emodji = emodji;
            p.money = money.GetDecrypted();
            p.daily = daily;
            p.skins = skins;
            p.emodjis = emodjis;
            p.slots = slots;
            p.radios = radios.GetDecrypted();
            p.slotsUpgrade = slotsUpgrade;
            p.slotsVehiclesUpgrade = slotsVehiclesUpgrade;
            p.adsOff = adsOff;
            p.achievements = achievements;
            // The JsonUtility output is parsed back into a node so that the dictionary keys can be
            // added to it.
            JSONNode json = JSON.Parse(JsonUtility.ToJson(p));
            // The empty object is added before the null check, so the output always has this key,
            // even when the dictionary is null.
            json.Add("currentWeaponSkins", JSON.Parse("{}"));
            if (currentWeaponSkins != null)
            {
                foreach (KeyValuePair<int, int> keyValuePair in currentWeaponSkins)
                {
                    // Keys and values are written as strings, for example {3: 7} becomes
                    // "currentWeaponSkins": {"3": "7"}; ParseJson turns them back with int.Parse
                    // and AsInt.
                    json["currentWeaponSkins"].Add(keyValuePair.Key.ToString(), keyValuePair.Value.ToString());
                }
            }
            json.Add("weaponSkins", JSON.Parse("{}"));
            if (weaponSkins != null)
            {
                foreach (KeyValuePair<int, List<int>> keyValuePair in weaponSkins)
                {
                    JsonListContainer<int> container = new JsonListContainer<int>(keyValuePair.Value);
                    // Each list is written by ToClearJson and read back in ParseJson through the
                    // JsonListContainer constructor that takes a node, so the two formats must
                    // match.
                    json["weaponSkins"].Add(keyValuePair.Key.ToString(), container.ToClearJson());
                }
            }
            return json.ToString();
        }
        /// <summary>
        /// Reads the same string twice: JsonUtility fills the flat fields and SimpleJSON rebuilds
        /// the dictionaries. guid and lang keep their current values.
        /// </summary>
        public void ParseJson(string jsonString)
        {
            ProfilePlayfabJsonUtilitySerializable data = JsonUtility.FromJson<ProfilePlayfabJsonUtilitySerializable>(jsonString);
            this.nick = data.nick;
            this.skin = data.skin;
            this.emodji = data.emodji;
            this.money = data.money;
            this.daily = data.daily;
            this.skins = data.skins;
            this.emodjis = data.emodjis;
            this.slots = data.slots;
            this.radios = data.radios;
            this.slotsUpgrade = data.slotsUpgrade;
            this.slotsVehiclesUpgrade = data.slotsVehiclesUpgrade;
            this.adsOff = data.adsOff;
            this.achievements = data.achievements;

            JSONNode json = JSON.Parse(jsonString);
            // Both dictionaries are replaced, not merged. int.Parse throws if a key is not an
            // integer.
            currentWeaponSkins = new Dictionary<int, int>();
            foreach (var obj in json["currentWeaponSkins"].Keys)
            {
                currentWeaponSkins.Add(int.Parse(obj.Value), json["currentWeaponSkins"][obj.Value].AsInt);
            }
            weaponSkins = new Dictionary<int, List<int>>();
            foreach (var obj in json["weaponSkins"].Keys)
            {
                weaponSkins.Add(int.Parse(obj.Value), new JsonListContainer<int>(json["weaponSkins"][obj.Value]).List);
            }
        }

        /// <summary>
        /// Has no bounds check; an index outside slotsVehiclesUpgrade, or a null list, throws.
        /// </summary>
        public int GetUpgradeVehiclesLvl(int index)
        {
            return slotsVehiclesUpgrade[index];
        }

        /// <summary>
        /// An unknown weapon logs an error. A skin that the weapon does not offer returns silently
        /// and leaves the previous selection in place.
        /// </summary>
        public void SetWeaponSkin(int weaponID, int skinID)
        {
            if (!Boot.Data.Weapons.HasID(weaponID))
            {
                Debug.LogError("idNotFound");
                return;
            }

            if (currentWeaponSkins == null)
            {
                currentWeaponSkins = new Dictionary<int, int>();
            }
            if (!Boot.Data.Weapons.HasWeaponSkin(weaponID, skinID))
            {
                return;
            }
            if (!currentWeaponSkins.ContainsKey(weaponID))
            {
                currentWeaponSkins.Add(weaponID, Boot.Data.Weapons.GetWeaponById(weaponID).View.defaultSkinID);
            }
            currentWeaponSkins[weaponID] = skinID;
        }

        /// <summary>
        /// Returns -1 for an unknown weapon. The first read for a known weapon stores its default
        /// skin in currentWeaponSkins, so the next ToJson includes that entry.
        /// </summary>
        public int GetWeaponSkin(int weaponID)
        {
            if (!Boot.Data.Weapons.HasID(weaponID))
            {
                Debug.LogError("idNotFound");
                return -1;
            }

            if (currentWeaponSkins == null)
            {
                currentWeaponSkins = new Dictionary<int, int>();
            }
            if (!currentWeaponSkins.ContainsKey(weaponID))
            {
                currentWeaponSkins.Add(weaponID, Boot.Data.Weapons.GetWeaponById(weaponID).View.defaultSkinID);
            }

            return currentWeaponSkins[weaponID];
        }

        /// <summary>
        /// A null or empty list is first reset to hold the default emodji, so the default always
        /// counts as owned. For example, with a null list, AddEmodji(5) gives [default, 5].
        /// </summary>
        public void AddEmodji(int emodji)
        {
            if (emodjis == null || emodjis.Count == 0)
            {
                this.emodjis = new List<int> { Boot.Data.Game.defaultEmodji };
            }
            if (!emodjis.Contains(emodji))
            {
                emodjis.Add(emodji);
            }
            else
            {
                // Reached when the emodji is already in the list; the list is left unchanged.
                Debug.Log("Not found" + emodjis.Count);
            }
        }
        /// <summary>
        /// Works like AddEmodji: a null or empty list is first seeded with the default skin, and a
        /// skin already present is not added again.
        /// </summary>
        public void AddSkin(string skin)
        {
            if (skins == null || skins.Count == 0)
            {
                this.skins = new List<string> { Boot.Data.Game.defaultSkin };
            }

            if (!skins.Contains(skin))
            {
                skins.Add(skin);
            }
            else
            {
                Debug.Log("Not found" + skins.Count);
            }
        }

        /// <summary>
        /// The first time a weapon is seen, its list is seeded with the weapon's default skin. For
        /// example, with default 0, AddWeaponSkin(4, 2) gives weaponSkins[4] = [0, 2]. A duplicate
        /// skinID is ignored.
        /// </summary>
        public void AddWeaponSkin(int weaponID, int skinID)
        {
            if (!Boot.Data.Weapons.HasID(weaponID))
            {
                Debug.LogError("idNotFound");
                return;
            }
            if (weaponSkins == null)
            {
                weaponSkins = new Dictionary<int, List<int>>();
            }
            if (!weaponSkins.ContainsKey(weaponID))
            {
                weaponSkins.Add(weaponID, new List<int> { Boot.Data.Weapons.GetWeaponById(weaponID).View.defaultSkinID });
            }
            if (weaponSkins[weaponID].Contains(skinID))
            {
                return;
            }
            weaponSkins[weaponID].Add(skinID);
        }

        /// <summary>
        /// Creates the entry for the weapon as a side effect, so its default skin always counts as
        /// owned.
        /// </summary>
        public bool HasWeaponSkin(int weaponID, int skinID)
        {
            if (!Boot.Data.Weapons.HasID(weaponID))
            {
                Debug.LogError("idNotFound");
                return false;
            }

            if (weaponSkins == null)
            {
                weaponSkins = new Dictionary<int, List<int>>();
            }
            if (!weaponSkins.ContainsKey(weaponID))
            {
                weaponSkins.Add(weaponID, new List<int> { Boot.Data.Weapons.GetWeaponById(weaponID).View.defaultSkinID });
            }

            return weaponSkins[weaponID].Contains(skinID);
        }

        /// <summary>
        /// A null or empty list is first replaced by one holding the default skin, so the default
        /// skin always returns true.
        /// </summary>
        public bool HasSkin(string skin)
        {
            if (skins == null || skins.Count == 0)
            {
                this.skins = new List<string> { Boot.Data.Game.defaultSkin };
            }

            return skins != null && skins.Contains(skin);
        }

        public bool HasEmodji(int id)
        {
            if (emodjis == null || emodjis.Count == 0)
            {
                this.emodjis = new List<int> { Boot.Data.Game.defaultEmodji };
            }

            return emodjis != null && emodjis.Contains(id);
        }

        /// <summary>
        /// A null or empty list is first filled from defaultSlots. There is no duplicate check, so
        /// a slot that is already present is appended again.
        /// </summary>
        public void AddSlot(int slot)
        {
            if (slots == null || slots.Count == 0)
            {
                slots = new List<int>();
                slots.AddRange(Boot.Data.Game.defaultSlots);
            }

            slots.Add(slot);
        }

        public void SetAds(bool val)
        {
            adsOff = val;
        }

        public void SetAchivementProgress(int id, int val)
        {
            // id indexes the existing list directly, so it must be below achievements.Count.
            achievements[id] = val;
        }

        /// <summary>
        /// Default slots count as owned even if they are not in the list. Unlike AddSlot, an empty
        /// list here is not seeded.
        /// </summary>
        public bool HasSlot(int slot)
        {
            if (slots == null)
            {
                slots = new List<int>();
            }
            return slots.Contains(slot) || Boot.Data.Game.defaultSlots.Contains(slot);
        }

        public bool LackSlot(int slot)
        {
            return !HasSlot(slot);
        }

        public ProfileData ToProfileData()
        {
            data.guid = guid;
            data.nick = nick;
            data.skin = skin;
            // Lists and dictionaries are assigned by reference, so the ProfileData and the profile
            // share them, and a change through either one shows in both.
            data.currentWeaponSkins = currentWeaponSkins;
            data.emodji = emodji;
            data.money = money;
            data.skins = skins;
            data.weaponSkins = weaponSkins;
            data.emodjis = emodjis;
            data.slots = slots;
            data.radios = radios;
            data.lang = lang;
            data.slotsUpgrade = slotsUpgrade;
            data.slotsVehiclesUpgrade = slotsVehiclesUpgrade;
            data.adsOff = adsOff;
            data.achievements = achievements;
            // daily is stored as its JsonUtility string; ToProfile parses it back.
            data.daily = JsonUtility.ToJson(daily);
            return data;
        }

        /// <summary>
        /// Overwrites every field of this instance from data and returns this, so the call can be
        /// chained.
        /// </summary>
        public Profile ToProfile(ProfileData data)
        {
            this.guid = data.guid;
            this.nick = data.nick;
            this.skin = data.skin;
            this.currentWeaponSkins = data.currentWeaponSkins;
            this.emodji = data.emodji;
            this.money = data.money;
            this.skins = data.skins;
            this.weaponSkins = data.weaponSkins;
            this.emodjis = data.emodjis;
            this.slots = data.slots;
            this.radios = data.radios;
            this.lang = data.lang;
            this.slotsUpgrade = data.slotsUpgrade;
            this.slotsVehiclesUpgrade = data.slotsVehiclesUpgrade;
            this.adsOff = data.adsOff;
            this.achievements = data.achievements;
            this.daily = JsonUtility.FromJson<DailyData>(data.daily);
            return this;
        }

    }

    [Serializable]
    public class ProfileData
    {
        public System.Guid guid;
        public string nick;
        public string skin;
        public Dictionary<int, int> currentWeaponSkins;
        public int money;
        public string daily;

        public int emodji;
        public List<string> skins;
        public Dictionary<int, List<int>> weaponSkins;
        public List<int> emodjis;
        public List<int> slots;
        public int radios;
        public Localization.PseudoLanguage lang;
        public List<int> slotsUpgrade;
        public List<int> slotsVehiclesUpgrade;
        public bool adsOff;
        public List<int> achievements;
    }

    [Serializable]
    public class PlayerData
    {
        public int maxHealth;
        public List<PlayerSlot> slots;

        /// <summary>
        /// Health, med kits and jacket are kept as ObscuredInt behind plain int getters and
        /// setters.
        /// </summary>
        private ObscuredInt health;

        public int Health => health;
        public void SetHealth(int val) => health = val;

        private ObscuredInt medKits;

        public int MedKits => medKits;
        public void SetMedKits(int val) => medKits = val;

        private ObscuredInt _jacket;
        public int Jacket => _jacket;
        public void SetJaket(int val) => _jacket = val;

        /// <summary>
        /// Stored in PlayerPrefs instead of a field, so it lasts across sessions; each set writes
        /// to disk at once through Save.
        /// </summary>
        public int CountPlay
        {
            get => PlayerPrefs.GetInt("COUNT_PLAY", 0);
            set {
                PlayerPrefs.SetInt("COUNT_PLAY", value);
                PlayerPrefs.Save();
            }
        }

        public bool IsShowRateUs
        {
            // Defaults to true when the key has never been written; true is stored as 1 and false
            // as 0.
            get => PlayerPrefs.GetInt("IS_SHOW_RATEUS", 1) == 1;
            set
            {
                PlayerPrefs.SetInt("IS_SHOW_RATEUS", !value ? 0 : 1);
                PlayerPrefs.Save();
            }
        }
    }

    [Serializable]
    public class PlayerSlot
    {
        public string name;
        public bool locked;

        public bool Locked => locked;
        public bool Unlocked => !locked;

        public SlotType type;

        public string weapon;

        public bool LackWeapon => string.IsNullOrEmpty(weapon); // very simple calculation, so it is ok to calculate it every call.

        public bool HasWeapon => !LackWeapon;

        public int ammo;
        public int ammoMax = 999;

        /// <summary>
        /// Private and without SerializeField, so Unity serialization skips clip, and likewise
        /// active.
        /// </summary>
        private int clip;

        public int Ammo => ammo;

        public void SetAmmo(int val) => ammo = val;

        /// <summary>
        /// Returns the amount that did not fit. For example, with ammo 990 and ammoMax 999,
        /// AddAmmo(15) leaves ammo at 999 and returns 6. A negative val has no lower bound.
        /// </summary>
        public int AddAmmo(int val)
        {
            ammo += val;
            if (ammo > ammoMax)
            {
                int overflow = ammo - ammoMax;
                ammo = ammoMax;
                return overflow;
            }
            return 0;
        }

        public int Clip => clip;
        public void SetClip(int val) => clip = val;

        private bool active = false;
        public bool Active => active;

        public void SetActive(bool val) => active = val;
    }
}
