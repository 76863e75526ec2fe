using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// The game's start: loads the settings and data, creates the services and the UI, loads the
	/// lobby map and shows the main menu. Holds the loaded map and the object pools.
	/// </summary>
	public class Boot : MonoBehaviour
	{
		public class StartDesc
		{
			public string mapBattleName;
			public int heliHeight;
			public int heliSpeed;
			public int zoneRadius;
			public int zoneSpawn;
			public int zoneSpeed;
			public int zoneUpSpeed;
			public int zoneUpSpeedRadius;
		}

		private class Pool
		{
			public GameObject prefab;
			public readonly List<GameObject> free = new List<GameObject>();
		}

		private static readonly Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

		public static Boot Instance { get; private set; }
		public static UIRoot UIRoot { get; private set; }
		public static Data Data { get; private set; }
		public static BaseMap Map { get; private set; }
		public static MapMenu MapMenu { get; private set; }
		public static NetGame NetGame { get; private set; }
		public static Game Game { get; private set; }
		public static Localization Localization { get; private set; }
		public static Purchaser Purchaser { get; private set; }
		public static AdsManager AdsManager { get; private set; }
		public static IBrakerManager BrakeManager { get; private set; }
		public static ResourcesManager ResourcesManager { get; private set; }
		public static QualityManager QualityManager { get; private set; }
		public static CommonCamera CommonCamera { get; private set; }
		public static IMapsConfig MapsConfig { get; private set; }
		public static IVibrator Vibrator { get; private set; }
		public static IAnalyticsService Analytics { get; private set; }
		public static GameMode Mode { get; private set; }

		private void Start()
		{
			Instance = this;
			pools.Clear();
			Map = null;
			Settings.Inst = new Settings();
			Data = new Data();
			Localization = new Localization();
			MapsConfig = Resources.Load<MapsConfig>("MapsConfig");
			MapsConfig.Initialize();
			NetGame = new NetGame();
			Game = new Game();
			Purchaser = new Purchaser();
			Purchaser.Purchased += OnPurchased;
			AdsManager = new AdsManager();
			BrakeManager = Resources.Load<BrakeManager>("BrakeData");
			ResourcesManager = new ResourcesManager();
			UIRoot = Instantiate(Resources.Load<UIRoot>("UI/UIRoot"));
			UIRoot.gameObject.name = "UIRoot";
			UIRoot.Init();
			UIRoot.Stick.SetDependencies(NetGame);
			if (Application.platform == RuntimePlatform.Android)
				Vibrator = new AndroidVibrator();
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
				Vibrator = new IOSVibrator();
			else
				Vibrator = new OtherPlatformsVibrator();
			Analytics = gameObject.AddComponent<UnityAnalyticsService>();
			LoadMap("Maps/Map_Lobby");
			Localization.SetLanguage(Data.Profile.lang);
			UIRoot.SetMenuMain();
		}

		/// <summary>
		/// A paid store purchase grants the weapon skin whose PurchaserID was bought.
		/// </summary>
		private static void OnPurchased(string productId)
		{
			foreach (var weapon in Data.Weapons.weapons)
				foreach (var skin in weapon.skins)
					if (skin.PurchaserID == productId)
					{
						Data.Profile.AddWeaponSkin(weapon.id, skin.SkinID);
						UIRoot.WeaponSkins.PurchaseCallBack();
					}
		}

		/// <summary>
		/// Unloads the current map and loads the map prefab at path in its place.
		/// </summary>
		public static void LoadMap(string path)
		{
			if (Map != null)
			{
				Map.Unload();
				Destroy(Map.gameObject);
			}
			Map = Instantiate(Resources.Load<BaseMap>(path));
			MapMenu = Map as MapMenu;
			Map.Load();
		}

		public static void CreateGameMode(GameMode mode)
		{
			Mode = mode;
		}

		/// <summary>
		/// Makes the UI prefab "UI/" + T's name under parent and runs its OnSpawn once.
		/// </summary>
		public static T Create<T>(Transform parent) where T : BaseUI
		{
			T ui = Instantiate(Resources.Load<T>("UI/" + typeof(T).Name), parent);
			ui.gameObject.name = typeof(T).Name;
			ui.Spawn();
			return ui;
		}

		private static string PrefabPath<T>()
		{
			return (typeof(BaseUI).IsAssignableFrom(typeof(T)) ? "UI/" : "") + typeof(T).Name;
		}

		public static void PreSpawn(GameObject prefab)
		{
			if (!pools.ContainsKey(prefab.name))
				pools[prefab.name] = new Pool { prefab = prefab };
		}

		public static void PreSpawn<T>(Transform parent) where T : Component
		{
			PreSpawn(Resources.Load<T>(PrefabPath<T>()).gameObject);
		}

		public bool IsInizializedPool(string name)
		{
			return pools.ContainsKey(name);
		}

		public static GameObject Spawn(string name)
		{
			return Spawn(null, pools[name].prefab);
		}

		/// <summary>
		/// Takes a free object of the prefab's pool, or a new copy, and shows it under parent.
		/// </summary>
		public static GameObject Spawn(Transform parent, GameObject prefab)
		{
			PreSpawn(prefab);
			var pool = pools[prefab.name];
			GameObject go = pool.free.Count > 0 ? pool.free[pool.free.Count - 1] : Instantiate(prefab);
			pool.free.Remove(go);
			go.transform.SetParent(parent, false);
			go.SetActive(true);
			return go;
		}

		public static T Spawn<T>(Transform parent) where T : Component
		{
			return Spawn(parent, Resources.Load<T>(PrefabPath<T>()).gameObject).GetComponent<T>();
		}

		/// <summary>
		/// Hides go and keeps it under Boot for its pool's next Spawn.
		/// </summary>
		public static void Despawn(GameObject go)
		{
			go.SetActive(false);
			go.transform.SetParent(Instance.transform, false);
			pools[go.name.Replace("(Clone)", "")].free.Add(go);
		}

		public static void WaitFrames(int frames, Action action)
		{
			Instance.StartCoroutine(WaitFramesRoutine(frames, action));
		}

		private static IEnumerator WaitFramesRoutine(int frames, Action action)
		{
			for (int i = 0; i < frames; i++)
				yield return null;
			action();
		}
	}
}
