/*
 * Drives whole matches through the Play command runner and checks the game after each step: mode
 * buttons and the intro, HUD states, pausing and quitting, input, map spawners, the radio and map
 * data. Each test starts a fresh game with Play.Start or StartMatch, then sends more commands with
 * Play.Do. It then checks the printed text, the objects found by path and the static state on
 * Boot. Later steps depend on earlier ones, and tests never run in parallel because they share
 * Boot's static state and the current directory.
 */
using System.Linq;
using Battle_Royale;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MatchTests
    {
        /// <summary>
        /// Command lines that add two pickups under Map_Island/WeaponsPickups, each with a
        /// SphereCollider and a MapItem whose JSON gives the item's type and name; each entry
        /// starts with a newline so it can be joined with further commands into one script.
        /// </summary>
        const string WeaponsPickups = "\nnew Map_Island/WeaponsPickups/P1 SphereCollider MapItem={\"item\":{\"type\":0,\"name\":\"AssaultRifle_ak47\"}}"
            + "\nnew Map_Island/WeaponsPickups/P2 SphereCollider MapItem={\"item\":{\"type\":1,\"name\":\"Medkit\"}}";

        /// <summary>
        /// Common match start: six frames for the menu, then Play, the BattleGround mode and Skip
        /// past the intro; it returns the printed output so a caller can scan it for errors.
        /// </summary>
        internal static string StartMatch() => Play.Start("frames 6\nclick btnPlay\nclick btnBattleGround\nclick btnSkip");

        /// <summary>
        /// Back must close the mode panel before Zombies is chosen, so the test also checks that
        /// the panel can be dismissed.
        /// </summary>
        [Fact]
        public void GameModeButtonPlaysTheIntroThenStartsTheMatchOnTheDefaultMap()
        {
            Play.Start("frames 3\nclick btnPlay");
            Assert.NotNull(Play.Find("UIGameModes"));
            Play.Do("click btnBack");
            Assert.Null(Play.Find("UIGameModes"));
            // Ten frames after choosing Zombies the intro is still up and no room has been joined.
            var shown = Play.Do("click btnPlay\nclick btnZombies\nframes 10");
            Assert.Equal(GameMode.Zombies, Boot.Mode);
            Assert.NotNull(Play.Find("btnSkip"));
            Assert.DoesNotContain("joined room", shown);
            // Only after 25 more frames is the room joined as master, the island loaded in place
            // of the lobby and the character spawned in the Wait HUD state.
            shown = Play.Do("frames 25\nshow");
            Assert.Contains("Photon: joined room Zombies as master client", shown);
            Assert.Contains("\nMap_Island(Clone)\n", shown);
            Assert.DoesNotContain("Map_Lobby", shown);
            Assert.Contains("\nCharacter\n", shown);
            Assert.Equal(UIRoot.GameState.Wait, Boot.UIRoot.GetGameState);
            Assert.NotNull(Play.Find("UIBattle/emodji"));
        }

        /// <summary>
        /// Skip joins the room within the same command, and the 40 frames after it must print no
        /// second join.
        /// </summary>
        [Fact]
        public void SkipAndEscapeStartTheMatchAtOnceAndOnlyOnce()
        {
            Play.Start("frames 6\nclick btnPlay\nclick btnSquad");
            var shown = Play.Do("click btnSkip");
            Assert.Contains("joined room Group", shown);
            shown = Play.Do("frames 40");
            Assert.DoesNotContain("joined room", shown);
            Play.Start("frames 6\nclick btnPlay\nclick btnSquad");
            Assert.Contains("joined room Group", Play.Do("key Escape"));
            // Escape during the intro starts the match instead of opening the quit box it opens in
            // a running match.
            Assert.Null(Play.Find("UIMessageBox"));
        }

        /// <summary>
        /// Each row names a UIRoot state method, a panel path it must show and one it must hide;
        /// for example SetChopper shows UIPlayer and hides UIEquipment.
        /// </summary>
        [Theory]
        [InlineData("SetChopper", "UIPlayer", "UIEquipment")]
        [InlineData("SetBattle", "UIEquipment", "UIBattle/car")]
        [InlineData("SetCar", "UIBattle/car", "UIEquipment")]
        [InlineData("SetParachute", "UIBattle/parachute", "UIBattle/battle")]
        [InlineData("SetObserver", "UIMatch", "UIPlayer")]
        [InlineData("SetDrop", "UIIndicators", "UIBattle/emodji")]
        [InlineData("SetWait", "UIBattle/emodji", "UIBattle/reticle")]
        public void HudStateShowsItsPanels(string state, string shown, string hidden)
        {
            StartMatch();
            Play.Do("call UIRoot " + state);
            Assert.NotNull(Play.Find(shown));
            Assert.Null(Play.Find(hidden));
        }

        [Fact]
        public void PauseThenQuitLeavesToTheLobbyMainMenuWithTheMapItemsGone()
        {
            StartMatch();
            Play.Do("key I");
            Assert.NotNull(Play.Find("Pistol_glock"));
            Play.Do("click btnPause");
            Assert.NotNull(Play.Find("btnUnpause"));
            // Pause is undone and redone once before quitting, so unpausing must leave the pause
            // menu usable again.
            Play.Do("click btnUnpause\nclick btnPause\nclick btnQuit\nclick UIMessageBox/btnYes");
            Assert.NotNull(Play.Find("UIBlack"));
            // The island is still loaded nine frames after the black overlay appears, and one
            // frame more brings back the main menu and lobby character.
            Play.Do("frames 9");
            Assert.NotNull(Play.Find("Map_Island"));
            Play.Do("frames 1");
            Assert.NotNull(Play.Find("UIMain"));
            Assert.NotNull(Play.Find("Map_Lobby/charSlot/CharSkin"));
            Assert.Null(Play.Find("Pistol_glock"));
            Assert.Null(Play.Find("Character"));
            Assert.False(Boot.UIRoot.Paused);
        }

        [Fact]
        public void EscapeInAnUnpausedMatchAsksToQuit()
        {
            StartMatch();
            Play.Do("key Escape");
            Assert.Contains("caption \"Quit\"", Play.Do("show UIMessageBox"));
        }

        /// <summary>
        /// ShowShiperAim is called after SetBattle; it puts the self player in first person with
        /// the sniper panel, and HideShiperAim restores third person and the reticle.
        /// </summary>
        [Fact]
        public void SniperAimSwitchesToFirstPersonAndBack()
        {
            StartMatch();
            Play.Do("call UIRoot SetBattle\ncall UIRoot ShowShiperAim");
            Assert.True(Boot.NetGame.SelfPlayer.IsFirstPersonMode);
            Assert.NotNull(Play.Find("UIBattle/sniper"));
            Play.Do("call UIRoot HideShiperAim");
            Assert.False(Boot.NetGame.SelfPlayer.IsFirstPersonMode);
            Assert.Null(Play.Find("UISniperAim"));
            Assert.NotNull(Play.Find("UIBattle/reticle"));
        }

        /// <summary>
        /// Dragging the stick 150 units right moves the character 0.5 on x, and holding W for two
        /// frames adds 1 on z.
        /// </summary>
        [Fact]
        public void StickAndKeysMoveTheCharacterUntilTheDragEndsOrTheGameDisconnects()
        {
            StartMatch();
            Play.Do("drag UIStick 0 0 150 0");
            Assert.Equal(new Vector3(0.5f, 0, 0), Boot.NetGame.SelfPlayer.Character.Pos);
            Play.Do("hold W\nframes 2\nrelease W\nframes 2");
            Assert.Equal(new Vector3(0.5f, 0, 1), Boot.NetGame.SelfPlayer.Character.Pos);
            // A drag straight to (0, 25) gives a stick value of 0.5.
            Boot.UIRoot.Stick.OnBeginDrag(new UnityEngine.EventSystems.PointerEventData());
            Boot.UIRoot.Stick.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(0, 25) });
            Assert.Equal(0.5f, Boot.UIRoot.Stick.Val);
            // Leaving the network game and running one frame is enough to zero the stick input.
            Boot.NetGame.Leave();
            Play.Do("frames 1");
            Assert.Equal(Vector2.zero, Boot.UIRoot.Stick.Input);
        }

        /// <summary>
        /// The island spawner has 14 points; entering the first one with the character spawns
        /// exactly one copy of its item at the point's position and deactivates the point.
        /// </summary>
        [Fact]
        public void MapSpawnerFillsItsPointsSpawnsAPointsItemOnceThereAndTellsThePickup()
        {
            var shown = StartMatch();
            Assert.DoesNotContain("ERROR", shown);
            Assert.True(Boot.Instance.IsInizializedPool("Jacket"));
            Assert.Equal(14, Engine.FindAll("Map_Island/Spawner/SpawnPoint", false).Count());
            var point = Play.Find("SpawnPoint").GetComponent<MapItemSpawnPoint>();
            string item = point.mapItemName;
            Play.Do("enter SpawnPoint Character");
            Engine.Send(point, "OnTriggerEnter", Boot.NetGame.SelfPlayer.Character.GetComponent<Collider>());
            var spawned = Assert.Single(Engine.FindAll(item, false));
            Assert.Equal(point.transform.position, spawned.transform.position);
            Assert.False(point.gameObject.activeSelf);
            // The pickup prints its name in reach on enter and an empty reach line on exit.
            shown = Play.Do("enter " + item + " Character\nexit " + item + " Character");
            Assert.Contains("In reach: " + item + "\nIn reach: \n", shown);
            var mapItem = spawned.GetComponent<MapItem>();
            // The array is a count followed by type, id and amount per item, so {1, 0, 3, 30}
            // leaves one item with id 3 and {0} empties the pickup and hides it.
            mapItem.NetWorldItemData(new[] { 1, 0, 3, 30 });
            Assert.Equal(3, mapItem.Data[0].id);
            mapItem.NetWorldItemData(new[] { 0 });
            Assert.False(spawned.activeSelf);
            Play.Do("key I");
            Assert.Equal(new Vector3(25, 0, 0), Play.Find("Pistol_glock").transform.position);
            Assert.NotNull(Play.Find("Melee_Pan"));
        }

        /// <summary>
        /// With the two designer pickups added, RemapSpawnPoints rebuilds the spawner with one
        /// point per pickup and prints a count for each item name.
        /// </summary>
        [Fact]
        public void RemapSpawnPointsPutsOnePointAtEachDesignersItem()
        {
            StartMatch();
            var shown = Play.Do(WeaponsPickups + "\ncall Spawner RemapSpawnPoints");
            Assert.Contains("Cached 2 spawn points\nAssaultRifle_ak47:1\nMedkit:1\n", shown);
            Assert.Equal(2, Engine.FindAll("Spawner/SpawnPoint", false).Count());
        }

        /// <summary>
        /// Without a radio the button spawns nothing; after TakeRadio a click uses it up, leaving
        /// zero, and an active map item appears at (0, 0, 2).
        /// </summary>
        [Fact]
        public void RadioButtonSpawnsARandomItemBesideTheCharacterWhenARadioIsHeld()
        {
            StartMatch();
            Play.Do("call UIRoot SetBattle\nclick btnRadio");
            Assert.DoesNotContain(Engine.Roots, go => go.activeSelf && go.GetComponent<MapItem>() != null);
            Boot.Game.TakeRadio();
            Play.Do("click btnRadio");
            Assert.Equal(0, (int)Boot.Data.Profile.radios);
            Assert.Contains(Engine.Roots, go => go.activeSelf && go.GetComponent<MapItem>() != null && go.transform.position == new Vector3(0, 0, 2));
        }

        /// <summary>
        /// FillDefaultMap gives the island with zone radius 900; FillMap with index 1 gives the
        /// desert with radius 700 and heli height 100.
        /// </summary>
        [Fact]
        public void MapsConfigFillsTheStartDescFromTheData()
        {
            Play.Start();
            var desc = new Boot.StartDesc();
            Boot.MapsConfig.FillDefaultMap(desc);
            Assert.Equal(("Map_Island", 900), (desc.mapBattleName, desc.zoneRadius));
            Boot.MapsConfig.FillMap(desc, 1);
            Assert.Equal(("Map_Desert", 700, 100), (desc.mapBattleName, desc.zoneRadius, desc.heliHeight));
        }
    }
}
