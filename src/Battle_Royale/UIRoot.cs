/*
 * Owns every UI panel and decides which are visible. Init builds the panels under this object's
 * transform, wires their buttons to handlers here, and ends in the Black state. Visibility rests
 * on three shared fields (main state, menu state, game state) and a pause flag. The state setters
 * assign all three states and then call UpdateState, which recomputes each panel's enabled flag
 * from them. Menu buttons, the back button and the Escape key in Update all route back into these
 * setters, so Init must run first or the panel fields are still null.
 */
using System;
using UnityEngine;

namespace Battle_Royale
{
	public class UIRoot : BaseObj
	{
		/// <summary>
		/// Phase of a match while the main state is Game. UpdateState reads it to switch the battle
		/// panel's battle, parachute, car and emoji modes, and Observer hides the player panel.
		/// </summary>
		public enum GameState
		{
			Unknown = 0,
			Wait = 1,
			Chopper = 2,
			Drop = 3,
			Parachute = 4,
			Battle = 5,
			Car = 6,
			Observer = 7
		}

		/// <summary>
		/// Top-level selector. UpdateState enables the black panel only for Black, the page panels
		/// only for Menu, and the match panels only for Game.
		/// </summary>
		public enum MainState
		{
			Unknown,
			Black,
			Menu,
			Game,
			Lobby
		}

		/// <summary>
		/// Current menu page. The Game and Black setters reset it to Unknown, which Update's Escape
		/// handler treats as the paused or black-screen case.
		/// </summary>
		public enum MenuState
		{
			Unknown = 0,
			Main = 1,
			Skins = 2,
			Slots = 3,
			Scene = 4,
			Shop = 5,
			CashShop = 6,
			Settings = 7,
			Radio = 8,
			UpgardeWeapons = 9,
			Leadeboard = 10,
			Achievements = 11,
			GameMode = 12,
			Emodji = 13,
			WeaponSkins = 14
		}

		private Canvas canvas;

		private UIRotate rotate;

		private UIHangarRotator hangarRotator;

		private UIStick stick;

		private UIMain main;

		private UISkins skins;

		private UIEmodji emodjis;

		private UIMenuMoney menuMoney;

		private UIMenuBack menuBack;

		private UIIndicators indicators;

		private UIMatch match;

		private UIPlayer player;

		private UIEquipment equipment;

		private UIBattle battle;

		private UIPause pause;

		private UIMessageBox messageBox;

		private UIMessageConfirmBuy messageConfirmBuy;

		private UIFreeCashMessage messageFreeCash;

		private UIDefeat defeat;

		private UIVictory victory;

		private UIReady ready;

		private UIStats stats;

		private UIBlack black;

		private UIShopTab shopTab;

		private UIWeaponSkins weaponSkins;

		private UICashShop cashShop;

		private UIRadio radioShop;

		private UISettings settings;

		private UIDamageDirection damageDirection;

		private UIUpgradeWeapons upgradeWeapons;

		private UILeaderboard leaderBoard;

		private UIMenuHack _menuHack;

		private UISniperAim _sniperAim;

		private UIGameModes _gameModes;

		private UIAchievementMenu achievements;

		private UIOperationLoader _operationLoader;

		private UIAdVideo adVideo;

		private UIDaily _daily;

		private bool inited;

		/// <summary>
		/// Camera mode the local player had before the scope forced first person. HideShiperAim
		/// restores it unless called with isCar.
		/// </summary>
		private bool _isFirstPerson;

		public UIRotate Rotate
		{
			get
			{
				return rotate;
			}
		}

		public UIMain Main
		{
			get
			{
				return main;
			}
		}

		public UIHangarRotator HangarRotator
		{
			get
			{
				return hangarRotator;
			}
		}

		public UIStick Stick
		{
			get
			{
				return stick;
			}
		}

		public UIIndicators Indicators
		{
			get
			{
				return indicators;
			}
		}

		public UIMatch Match
		{
			get
			{
				return match;
			}
		}

		public UIPlayer Player
		{
			get
			{
				return player;
			}
		}

		public UIEquipment Equipment
		{
			get
			{
				return equipment;
			}
		}

		public UIBattle Battle
		{
			get
			{
				return battle;
			}
		}

		public UIDefeat Defeat
		{
			get
			{
				return defeat;
			}
		}

		public UIVictory Victory
		{
			get
			{
				return victory;
			}
		}

		public UIReady Ready
		{
			get
			{
				return ready;
			}
		}

		public UIStats Stats
		{
			get
			{
				return stats;
			}
		}

		public UISkins Skins
		{
			get
			{
				return skins;
			}
		}

		public UIWeaponSkins WeaponSkins
		{
			get
			{
				return weaponSkins;
			}
		}

		public UIEmodji Emodji
		{
			get
			{
				return emodjis;
			}
		}

		public UIPause Pause
		{
			get
			{
				return pause;
			}
		}

		public UIMessageBox MessageBox
		{
			get
			{
				return messageBox;
			}
		}

		public UIAchievementMenu AchievementsMenu
		{
			get
			{
				return achievements;
			}
		}

		public UIMessageConfirmBuy MessageConfirmBuy
		{
			get
			{
				return messageConfirmBuy;
			}
		}

		public UIFreeCashMessage MessageFreeCash
		{
			get
			{
				return messageFreeCash;
			}
		}

		public UIDamageDirection DamageDirection
		{
			get
			{
				return damageDirection;
			}
		}

		public UIMenuHack MenuHack
		{
			get
			{
				return _menuHack;
			}
		}

		public UIGameModes GameModes
		{
			get
			{
				return _gameModes;
			}
		}

		public UISniperAim SniperAim
		{
			get
			{
				return _sniperAim;
			}
		}

		public UIUpgradeWeapons UpgradeWeapons
		{
			get
			{
				return upgradeWeapons;
			}
		}

		public UIOperationLoader OperationLoader
		{
			get
			{
				return _operationLoader;
			}
		}

		public UIAdVideo AdVideo
		{
			get
			{
				return adVideo;
			}
		}

		/// <summary>
		/// Pause flag kept apart from the three states. It disables rotate and stick input and is
		/// passed on to the pause panel in UpdateState.
		/// </summary>
		private bool paused;

		public bool Paused
		{
			get
			{
				return paused;
			}
		}

		public Canvas Canvas
		{
		    get { return canvas; }
		}

		/// <summary>
		/// Raised from the private mainState setter with the old and new values on every
		/// assignment, even when the value is unchanged, so subscribers can receive Menu to Menu
		/// pairs.
		/// </summary>
		public event Action<MainState, MainState> OnMainStateChanged;

		private MainState _mainState;

		private MainState mainState
		{
			get
			{
				return _mainState;
			}
			set
			{
				var old = _mainState;
				_mainState = value;
				if (OnMainStateChanged != null)
					OnMainStateChanged.Invoke(old, _mainState);
			}
		}

		public MainState GetMainState
		{
			get
			{
				return mainState;
			}
		}

		/// <summary>
		/// The setter goes through the private menuState, so it raises OnMenuStateChanged and then
		/// refreshes, but it leaves the main and game state alone. For example, setting Skins while
		/// in Game turns on the shop tab (its Skins test is not gated on Menu) but not the skins
		/// page.
		/// </summary>
		public MenuState UIMenuState
		{
			get
			{
				return menuState;
			}
			set
			{
				menuState = value;
				UpdateState();
			}
		}

		/// <summary>
		/// Raised with the old and new values on every menuState write, including OnBtnPlay's
		/// switch to GameMode, which does not refresh the panels.
		/// </summary>
		public event Action<MenuState, MenuState> OnMenuStateChanged;

		private MenuState _menuState;

		private MenuState menuState
		{
			get
			{
				return _menuState;
			}
			set
			{
				var old = _menuState;
				_menuState = value;
				if (OnMenuStateChanged != null)
					OnMenuStateChanged.Invoke(old, _menuState);
			}
		}

		/// <summary>
		/// Has no change event; only the state setters write it.
		/// </summary>
		private GameState gameState;

		public GameState GetGameState
		{
			get
			{
				return gameState;
			}
		}

		/// <summary>
		/// With worldPositionStays false the child keeps its local position, rotation and scale, so
		/// it takes its authored layout inside this canvas instead of keeping its world placement.
		/// </summary>
		public void AssignParent(Transform obj)
		{
			obj.SetParent(transform, false);
		}

		public void Init()
		{
			// The canvas comes from this same GameObject.
			canvas = GetComponent<Canvas>();
			// All panels are made before any handler is wired, because the subscriptions below
			// dereference them.
			rotate = Boot.Create<UIRotate>(transform);
			hangarRotator = Boot.Create<UIHangarRotator>(transform);
			menuMoney = Boot.Create<UIMenuMoney>(transform);
			stick = Boot.Create<UIStick>(transform);
			main = Boot.Create<UIMain>(transform);
			shopTab = Boot.Create<UIShopTab>(transform);
			weaponSkins = Boot.Create<UIWeaponSkins>(transform);
			cashShop = Boot.Create<UICashShop>(transform);
			skins = Boot.Create<UISkins>(transform);
			emodjis = Boot.Create<UIEmodji>(transform);
			radioShop = Boot.Create<UIRadio>(transform);
			settings = Boot.Create<UISettings>(transform);
			_sniperAim = Boot.Create<UISniperAim>(transform);
			// The scope starts hidden; HideShiperAim and the reticle test in UpdateState use its
			// activeSelf to tell whether the scope is open.
			_sniperAim.gameObject.SetActive(false);
			indicators = Boot.Create<UIIndicators>(transform);
			Boot.PreSpawn<UIGetIn>(null);
			player = Boot.Create<UIPlayer>(transform);
			equipment = Boot.Create<UIEquipment>(transform);
			battle = Boot.Create<UIBattle>(transform);
			match = Boot.Create<UIMatch>(transform);
			pause = Boot.Create<UIPause>(transform);
			defeat = Boot.Create<UIDefeat>(transform);
			victory = Boot.Create<UIVictory>(transform);
			ready = Boot.Create<UIReady>(transform);
			stats = Boot.Create<UIStats>(transform);
			_operationLoader = Boot.Create<UIOperationLoader>(transform);
			_daily = Boot.Create<UIDaily>(transform);
			// UpdateState never toggles stats, so it stays hidden through every state change here.
			stats.gameObject.SetActive(false);
			black = Boot.Create<UIBlack>(transform);
			upgradeWeapons = Boot.Create<UIUpgradeWeapons>(transform);
			leaderBoard = Boot.Create<UILeaderboard>(transform);
			_menuHack = Boot.Create<UIMenuHack>(transform);
			// Like stats, this panel is not driven by UpdateState.
			_menuHack.gameObject.SetActive(false);
			_gameModes = Boot.Create<UIGameModes>(transform);
			// The game-mode page is shown by OnBtnPlay through Activate, not by UpdateState. Each
			// of its three buttons creates a game mode and then calls PlayGame.
			_gameModes.gameObject.SetActive(false);
			_gameModes.BtnBattleGround.OnClick += BtnBattleGroundClick;
			_gameModes.BtnSquad.OnClick += BtnSquadClick;
			_gameModes.BtnZombies.OnClick += BtnZombiesClick;
			achievements = Boot.Create<UIAchievementMenu>(transform);
			// Starts unpaused before the first UpdateState runs in SetBlack.
			paused = false;
			messageConfirmBuy = Boot.Create<UIMessageConfirmBuy>(transform);
			messageFreeCash = Boot.Create<UIFreeCashMessage>(transform);
			messageBox = Boot.Create<UIMessageBox>(transform);
			damageDirection = Boot.Create<UIDamageDirection>(transform);
			main.BtnPlay.OnClick += OnBtnPlay;
			main.BtnSkip.OnClick += OnBtnSkip;
			main.BtnShop.OnClick += OnBtnShop;
			main.BtnSettings.OnClick += OnBtnSettings;
			main.BtnUpgrade.OnClick += OnBtnUpgrade;
			main.BtnBuyRadio.OnClick += delegate
			{
				SetMenuRadio();
			};
			// The Restored flag is saved and the button hidden right after the restore request,
			// before any result of that request is known.
			main.BtnRestorePurchasing.OnClick += delegate
			{
				Boot.Purchaser.RestorePurchases();
				PlayerPrefs.SetInt("Restored", 1);
				main.btnRestorePurchasing.gameObject.SetActive(false);
			};
			main.BtnLeaderBoard.OnClick += OnBtnLeaderboard;
			main.BtnAchievements.OnClick += OnBtnAchievements;
			main.BtnDaily.OnClick += OnBtnDaily;
			shopTab.BtnSkins.OnClick += OnBtnSkins;
			shopTab.BtnWeaponSkins.OnClick += delegate
			{
				SetMenuWeaponSkins();
			};
			shopTab.BtnEmodji.OnClick += OnBtnEmodjis;
			shopTab.BtnCashShop.OnClick += OnBtnCashShop;
			radioShop.BtnNo.OnClick += delegate
			{
				SetMenuMain();
			};
			// If a rewarded ad is ready it plays now. Otherwise the operation loader keeps
			// retrying the readiness check and calls ShowRadioAds once the check passes.
			radioShop.BtnYes.OnClick += delegate
			{
				if (Boot.AdsManager.IsReady())
				{
					ShowRadioAds();
				}
				else
				{
					UIOperationLoader.UIOperationLoaderSettings loaderSettings = new UIOperationLoader.UIOperationLoaderSettings();
					loaderSettings.nextTryActionCondition = () => Boot.AdsManager.IsReady();
					loaderSettings.succesAction = delegate
					{
						ShowRadioAds();
					};
					loaderSettings.nextTryTime = 1f;
					Boot.UIRoot.OperationLoader.StartTrier(loaderSettings);
				}
			};
			battle.BtnRadio.OnClick += delegate
			{
				Boot.Game.RadioSpawn();
			};
			pause.BtnPause.OnClick += OnBtnPause;
			pause.BtnUnpause.OnClick += OnBtnUnpause;
			pause.BtnQuit.OnClick += OnBtnQuit;
			menuMoney.ButtonOpenShop.OnClick += OnClickOpenShop;
			menuMoney.ButtonShop.OnClick += OnBtnShop;
			// Picking a skin or an emoji acts like pressing Back: UpdateBack returns to the main
			// menu, and for an emoji it also calls SelectedEmodji on the menu map.
			skins.OnSkinSelected += delegate
			{
				OnBtnBack(null);
			};
			emodjis.OnEmodjiSelected += delegate
			{
				OnBtnBack(null);
			};
			// SetBlack runs after the back panel exists because UpdateState uses menuBack. Calling
			// it earlier would dereference a null field.
			menuBack = Boot.Create<UIMenuBack>(transform);
			menuBack.BtnBack.OnClick += OnBtnBack;
			adVideo = Boot.Create<UIAdVideo>(transform);
			SetBlack();
			inited = true;
		}

		/// <summary>
		/// The first callback grants the radio through TakeRadio and the second does not. Both
		/// return to the main menu, so the radio page is closed after the ad either way.
		/// </summary>
		private void ShowRadioAds()
		{
			Boot.AdsManager.ShowRewarded(delegate
			{
				Boot.Game.TakeRadio();
				SetMenuMain();
			}, delegate
			{
				SetMenuMain();
			});
		}

		private void OnClickOpenShop(ButtonAdvanced btn)
		{
			SetMenuCashShop();
		}

		/// <summary>
		/// Going offline forces the main menu before the flag reaches the main panel. Going online
		/// only passes the flag on and keeps the current page.
		/// </summary>
		public void SetOffline(bool val)
		{
			if (val)
			{
				SetMenuMain();
			}
			main.SetOffline(val);
		}

		/// <summary>
		/// Also clears the menu and game state, so Escape on the black screen takes the Unknown
		/// branch in Update.
		/// </summary>
		public void SetBlack(bool hints = false)
		{
			mainState = MainState.Black;
			menuState = MenuState.Unknown;
			gameState = GameState.Unknown;
			// A false argument does not hide hints that are already shown; BlackHideGints does
			// that.
			if (hints)
			{
				black.ShowHint();
			}
			UpdateState();
		}

		public void BlackHideGints()
		{
			black.HideHints();
		}

		public void SetMenuMain()
		{
			// This reads menuState before it is overwritten below, so it must stay first. Leaving
			// the Skins page makes the menu map show the skin stored in the profile.
			if (menuState == MenuState.Skins)
			{
				Boot.MapMenu.UpdateSkin(Boot.Data.Profile.skin);
			}
			mainState = MainState.Menu;
			menuState = MenuState.Main;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetUpgradeWeapons()
		{
			mainState = MainState.Menu;
			menuState = MenuState.UpgardeWeapons;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetLeaderBoard()
		{
			mainState = MainState.Menu;
			menuState = MenuState.Leadeboard;
			gameState = GameState.Unknown;
			UpdateState();
			// Messages are requested after the refresh, so the leaderboard page is already enabled
			// and initialized when the request starts.
			Boot.Data.GetMessages();
		}

		public void SetAchievemnets()
		{
			mainState = MainState.Menu;
			menuState = MenuState.Achievements;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetMenuShop()
		{
			mainState = MainState.Menu;
			menuState = MenuState.Shop;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetMenuCashShop()
		{
			mainState = MainState.Menu;
			menuState = MenuState.CashShop;
			gameState = GameState.Unknown;
			UpdateState();
		}

		/// <summary>
		/// Saves the camera mode and then forces first person, so it must be paired with
		/// HideShiperAim. A second call before hiding would save first person as the mode to
		/// restore. It does not call UpdateState, so the reticle changes only at the next refresh.
		/// </summary>
		public void ShowShiperAim()
		{
			_sniperAim.Activate();
			battle.SetModeSniper(true);
			this._isFirstPerson = Boot.NetGame.SelfPlayer.IsFirstPersonMode;
			Boot.NetGame.SelfPlayer.SetFirstPerson();
		}

		/// <summary>
		/// Does nothing while the scope is hidden, so repeated calls restore the camera only once.
		/// With isCar true the camera mode is left unchanged.
		/// </summary>
		public void HideShiperAim(bool isCar = false)
		{
			if (_sniperAim.gameObject.activeSelf)
			{
				_sniperAim.Deactivate();
				battle.SetModeSniper(false);
				if (!isCar)
				{
					Boot.NetGame.SelfPlayer.SetPerson(this._isFirstPerson);
				}
			}
		}

		public void SetMenuSettings()
		{
			mainState = MainState.Menu;
			menuState = MenuState.Settings;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetMenuSkins()
		{
			mainState = MainState.Menu;
			menuState = MenuState.Skins;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetMenuWeaponSkins()
		{
			mainState = MainState.Menu;
			menuState = MenuState.WeaponSkins;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetMenuEmodji()
		{
			mainState = MainState.Menu;
			menuState = MenuState.Emodji;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetMenuSlosts()
		{
			mainState = MainState.Menu;
			menuState = MenuState.Slots;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetMenuRadio()
		{
			mainState = MainState.Menu;
			menuState = MenuState.Radio;
			gameState = GameState.Unknown;
			UpdateState();
		}

		public void SetMenuScene()
		{
			mainState = MainState.Menu;
			menuState = MenuState.Scene;
			gameState = GameState.Unknown;
			UpdateState();
		}

		/// <summary>
		/// The in-match setters all set Game and clear the menu page to Unknown; they differ only
		/// in gameState.
		/// </summary>
		public void SetWait()
		{
			mainState = MainState.Game;
			menuState = MenuState.Unknown;
			gameState = GameState.Wait;
			UpdateState();
		}

		public void SetChopper()
		{
			mainState = MainState.Game;
			menuState = MenuState.Unknown;
			gameState = GameState.Chopper;
			UpdateState();
		}

		public void SetDrop()
		{
			mainState = MainState.Game;
			menuState = MenuState.Unknown;
			gameState = GameState.Drop;
			UpdateState();
		}

		public void SetParachute()
		{
			mainState = MainState.Game;
			menuState = MenuState.Unknown;
			gameState = GameState.Parachute;
			UpdateState();
		}

		public void SetBattle()
		{
			mainState = MainState.Game;
			menuState = MenuState.Unknown;
			gameState = GameState.Battle;
			UpdateState();
		}

		public void SetCar()
		{
			mainState = MainState.Game;
			menuState = MenuState.Unknown;
			gameState = GameState.Car;
			UpdateState();
		}

		public void SetObserver()
		{
			mainState = MainState.Game;
			menuState = MenuState.Unknown;
			gameState = GameState.Observer;
			UpdateState();
		}

		/// <summary>
		/// Changes only the pause flag; the three states stay as they are.
		/// </summary>
		private void SetPaused()
		{
			paused = true;
			UpdateState();
		}

		private void SetUnpaused()
		{
			paused = false;
			UpdateState();
		}

		private void OnBtnPause(ButtonAdvanced btn)
		{
			paused = true;
			UpdateState();
		}

		private void OnBtnUnpause(ButtonAdvanced btn)
		{
			paused = false;
			UpdateState();
		}

		/// <summary>
		/// On confirm the game is unpaused first, so the controls and pause panel are reset before
		/// LeaveGame switches to black. No action is given for the other answer.
		/// </summary>
		private void OnBtnQuit(ButtonAdvanced btn)
		{
			messageBox.ShowQuestion(Boot.Localization.Get("quitMessage"), string.Empty, delegate
			{
				OnBtnUnpause(null);
				LeaveGame();
			}, null);
		}

		/// <summary>
		/// On the lobby map it only turns off the fog and returns, staying on the current screen.
		/// </summary>
		public void LeaveGame()
		{
			if (Boot.CommonCamera != null)
			{
				Boot.CommonCamera.DeactivatePseudoFog();
			}
			if (Boot.Map != null && Boot.Map.name.Contains("Map_Lobby"))
				return;
			Boot.UIRoot.SetBlack();
			// The network leave is delayed ten frames, so the black screen is applied before it
			// runs.
			Boot.WaitFrames(10, delegate { Boot.NetGame.Leave(); } );
		}


		private void OnBtnSkins(ButtonAdvanced btn)
		{
			SetMenuSkins();
		}

		private void OnBtnEmodjis(ButtonAdvanced btn)
		{
			SetMenuEmodji();
			emodjis.OnUpdateInShow();
		}

		private void OnBtnSlots(ButtonAdvanced btn)
		{
			SetMenuSlosts();
		}

		private void OnBtnShop(ButtonAdvanced btn)
		{
			SetMenuShop();
		}

		private void OnBtnOpenRace(ButtonAdvanced btn)
		{
		}

		private void OnBtnCashShop(ButtonAdvanced btn)
		{
			SetMenuCashShop();
		}

		private void OnBtnSettings(ButtonAdvanced btn)
		{
			SetMenuSettings();
		}

		private void OnBtnRadioShop(ButtonAdvanced btn)
		{
			SetMenuSettings();
		}

		private void OnBtnUpgrade(ButtonAdvanced btn)
		{
			SetUpgradeWeapons();
		}

		private void OnBtnLeaderboard(ButtonAdvanced btn)
		{
			SetLeaderBoard();
		}

		private void OnBtnAchievements(ButtonAdvanced btn)
		{
			SetAchievemnets();
		}

		/// <summary>
		/// The daily panel is enabled directly and has no menu state, so UpdateState neither shows
		/// nor hides it.
		/// </summary>
		private void OnBtnDaily(ButtonAdvanced btn)
		{
			_daily.SetEnabled(true);
		}

		private void OnBtnBack(ButtonAdvanced btn)
		{
			UpdateBack();
		}

		/// <summary>
		/// Closes any open dialogs, then sends each menu page to the main menu. Scene, Main,
		/// Unknown and any other value do nothing. For example, from CashShop it calls SetMenuMain,
		/// which sets Menu and Main and refreshes the panels.
		/// </summary>
		private void UpdateBack()
		{
			messageBox.Close();
			messageConfirmBuy.Close();
			switch (menuState)
			{
			case MenuState.Skins:
				SetMenuMain();
				return;
			// Returns to the main menu first and then tells the menu map about the emoji choice.
			case MenuState.Emodji:
				SetMenuMain();
				Boot.MapMenu.SelectedEmodji();
				return;
			case MenuState.Slots:
				SetMenuMain();
				return;
			case MenuState.Shop:
				SetMenuMain();
				return;
			case MenuState.Scene:
				return;
			case MenuState.CashShop:
				SetMenuMain();
				return;
			case MenuState.Settings:
				SetMenuMain();
				return;
			case MenuState.Radio:
				SetMenuMain();
				return;
			case MenuState.UpgardeWeapons:
				SetMenuMain();
				return;
			case MenuState.Leadeboard:
				SetMenuMain();
				return;
			case MenuState.Achievements:
				SetMenuMain();
				return;
			// UpdateState does not manage the game-mode page, so it is deactivated here
			// explicitly.
			case MenuState.GameMode:
				_gameModes.Deactivate();
				SetMenuMain();
				return;
			case MenuState.WeaponSkins:
				SetMenuMain();
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// The three mode buttons differ only in the GameMode passed to CreateGameMode before
		/// PlayGame.
		/// </summary>
		private void BtnBattleGroundClick(ButtonAdvanced btn)
		{
			Boot.CreateGameMode(GameMode.PlayAlone);
			PlayGame();
		}

		private void BtnSquadClick(ButtonAdvanced btn)
		{
			Boot.CreateGameMode(GameMode.Group);
			PlayGame();
		}

		private void BtnZombiesClick(ButtonAdvanced btn)
		{
			Boot.CreateGameMode(GameMode.Zombies);
			PlayGame();
		}

		/// <summary>
		/// Hides the ad banner, back button and mode page, then switches to Scene, which enables
		/// the main panel with its skip button. The lobby then plays a random scene whose callback
		/// starts the network game. Any exception is caught and logged, and the screen stays as it
		/// was.
		/// </summary>
		private void PlayGame()
		{
			try
			{
				if (Boot.AdsManager != null)
				{
					Boot.AdsManager.HideBanner();
				}
				menuBack.SetEnabled(false);
				_gameModes.Deactivate();
				var mapLobby = Boot.MapMenu as MapLobby;
				Boot.UIRoot.SetMenuScene();
				// MapMenu is assumed to be a MapLobby; a failed cast or a null map leaves mapLobby
				// null and the exception is only logged, with the menu already switched to Scene.
				mapLobby.StartRandomScene(() => { Boot.NetGame.StartGame(); });
			}
			catch (Exception e)
			{
				Debug.LogError("## " + e.Message);
			}
		}

		/// <summary>
		/// Writes the private menuState, which raises the event, but does not call UpdateState. The
		/// main panel therefore stays enabled under the mode page, and the back button is enabled
		/// by hand. Back then takes the GameMode branch of UpdateBack.
		/// </summary>
		private void OnBtnPlay(ButtonAdvanced btn)
		{
			menuState = MenuState.GameMode;
			_gameModes.Activate();
			menuBack.SetEnabled(true);
		}
		
		/// <summary>
		/// Time of the last skip press, recorded even for presses that were ignored.
		/// </summary>
		private float timeLastSkip;

		/// <summary>
		/// The game starts only if more than 0.5 s have passed since the previous press. The
		/// timestamp updates on every press, so tapping every 0.4 s keeps it blocked. For example,
		/// after a press at 10.3, a press at 10.6 is ignored (0.3), but the next press at 11.2
		/// starts the game (0.6 &gt; 0.5).
		/// </summary>
		private void OnBtnSkip(ButtonAdvanced btn)
		{
			if (Time.time - timeLastSkip > .5f)
			{
				Boot.NetGame.StartGame();
			}
			timeLastSkip = Time.time;
		}

		/// <summary>
		/// Sets each panel from the current values only, not from transitions. The leaderboard
		/// Initialize, the quality update and the map view switch run again on every call.
		/// </summary>
		private void UpdateState()
		{
			// Rotation and stick input work only in an unpaused match.
			rotate.SetEnabled(mainState == MainState.Game && !paused);
			stick.SetEnabled(mainState == MainState.Game && !paused);
			// && binds tighter than ||, so the main panel shows for Menu with Main, or for Scene
			// under any main state.
			main.SetEnabled(mainState == MainState.Menu && menuState == MenuState.Main || menuState == MenuState.Scene);
			main.SetSkip(mainState == MainState.Menu && menuState == MenuState.Scene);
			// The shop tab shows for the Shop page in Menu, and for its four sub-pages regardless
			// of main state.
			shopTab.SetEnabled((mainState == MainState.Menu && menuState == MenuState.Shop) || (menuState == MenuState.Skins || menuState == MenuState.WeaponSkins || menuState == MenuState.CashShop || menuState == MenuState.Emodji));
			skins.SetEnabled(mainState == MainState.Menu && menuState == MenuState.Skins);
			weaponSkins.SetEnabled(mainState == MainState.Menu && menuState == MenuState.WeaponSkins);
			emodjis.SetEnabled(mainState == MainState.Menu && menuState == MenuState.Emodji);
			menuMoney.SetEnabled(mainState == MainState.Menu && menuState != MenuState.Scene);
			// The back button is hidden on Main and Scene and shown on every other menu page.
			menuBack.SetEnabled(mainState == MainState.Menu && menuState != MenuState.Main && menuState != MenuState.Scene);
			indicators.SetEnabled(mainState == MainState.Game);
			match.SetEnabled(mainState == MainState.Game);
			player.SetEnabled(mainState == MainState.Game && gameState != GameState.Observer);
			hangarRotator.SetEnabled(mainState == MainState.Menu && (menuState == MenuState.Main || menuState == MenuState.Emodji || menuState == MenuState.Skins || menuState == MenuState.Shop || menuState == MenuState.WeaponSkins));
			// Equipment shows by default and is hidden only when a local character exists and is a
			// zombie. With no network game or character it stays visible.
			var isShowEquipment = true;
			if (Boot.NetGame != null && Boot.NetGame.SelfPlayer != null && Boot.NetGame.SelfPlayer.Character != null)
			    isShowEquipment = !Boot.NetGame.SelfPlayer.Character.IsZombi;
			equipment.SetEnabled(mainState == MainState.Game && gameState == GameState.Battle 
				&& isShowEquipment);
			damageDirection.SetEnabled(gameState == GameState.Battle);
			battle.SetEnabled(mainState == MainState.Game);
			battle.SetBattle(gameState == GameState.Battle);
			battle.SetParachute(gameState == GameState.Parachute);
			battle.SetCar(gameState == GameState.Car);
			// The emoji control is available while waiting and in battle.
			battle.SetEmodji(gameState == GameState.Wait || (gameState == GameState.Battle));
			// In a vehicle the vehicle decides. On foot the reticle shows only in Battle with the
			// scope closed. With no character it stays false. The two tests are opposite on
			// ActiveVehicle, so at most one assignment runs.
			var showReticle = false;
			if (Boot.NetGame != null && Boot.NetGame.SelfPlayer != null && Boot.NetGame.SelfPlayer.Character != null &&
			    Boot.NetGame.SelfPlayer.Character.ActiveVehicle != null)
			    showReticle = Boot.NetGame.SelfPlayer.Character.ActiveVehicle.IsShowReticle;
			
			if (Boot.NetGame != null && Boot.NetGame.SelfPlayer != null && Boot.NetGame.SelfPlayer.Character != null &&
			    Boot.NetGame.SelfPlayer.Character.ActiveVehicle == null)
			    showReticle = gameState == UIRoot.GameState.Battle
			              && !_sniperAim.gameObject.activeSelf;
			
			battle.ShowReticle(showReticle);
			pause.SetEnabled(mainState == MainState.Game);
			pause.SetPaused(paused);
			cashShop.SetEnabled(mainState == MainState.Menu && menuState == MenuState.CashShop);
			black.SetEnabled(mainState == MainState.Black);
			settings.SetEnabled(mainState == MainState.Menu && menuState == MenuState.Settings);
			radioShop.SetEnabled(mainState == MainState.Menu && menuState == MenuState.Radio);
			upgradeWeapons.SetEnabled(mainState == MainState.Menu && menuState == MenuState.UpgardeWeapons);
			// While the leaderboard page is open, Initialize runs on every refresh, not just when
			// the page is entered.
			var enabled = mainState == MainState.Menu && menuState == MenuState.Leadeboard;
			leaderBoard.SetEnabled(enabled);
			achievements.SetEnabled(mainState == MainState.Menu && menuState == MenuState.Achievements);
			if (enabled)
			{
				leaderBoard.Initialize();
			}
			if (Boot.QualityManager != null)
			{
				Boot.QualityManager.UpdateQuality();
			}
			// In any Menu state Boot.Map is cast to MapLobby, and the cast throws if another map
			// type is loaded. The weapon skins page gets the weapon view and other menu pages the
			// character view; Game and Black leave the view alone.
			if (mainState == MainState.Menu && menuState == MenuState.WeaponSkins)
				((MapLobby)Boot.Map).SetWeaponView();
			else if (mainState == MainState.Menu)
				((MapLobby)Boot.Map).SetCharacterView();
		}

		private void Update()
		{
			// On the main menu or in an unpaused match, Escape asks to quit the application. On
			// Scene it acts as skip, with the same 0.5 s guard. With no menu page (a paused match
			// or the black screen) it unpauses and refreshes. On any other page it goes back.
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if (menuState == MenuState.Main || (!paused && mainState == MainState.Game))
				{
					messageBox.ShowQuestion(Boot.Localization.Get("backBtnDlgCaption"), Boot.Localization.Get("backBtnDlgMessage"), delegate
					{
						Application.Quit();
					}, delegate
					{
					});
				}
				else if (menuState == MenuState.Scene)
				{
					OnBtnSkip(null);
				}
				else if (menuState == MenuState.Unknown)
				{
					// The pause flag is cleared before UpdateState, so rotate and stick input come
					// back in the same refresh.
					paused = false;
					UpdateBack();
					UpdateState();
					pause.SetEnabled(mainState == MainState.Game);
					pause.SetPaused(false);
				}
				else
				{
					UpdateBack();
					UpdateState();
				}
			}
		}
	}
}
