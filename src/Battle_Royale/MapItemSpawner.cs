/*
 * Chooses which spawn points get which item and creates the items over the network. Start
 * registers the static Instance, indexes item prefab names from Resources/MapItems by type,
 * pre-fills pools for prefabs not yet pooled, then activates a random subset of spawn points. When
 * a point is triggered, SpawnMapItem runs on the master client only and sends a buffered RPC, so
 * every client spawns the pooled prefab with the same view id. Those instances are tracked until
 * DespawnMapItems returns them to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
    public class MapItemSpawner : MonoBehaviour
    {
        [SerializeField] private MapItemSpawnerSettings spawnerSettings;
        private PhotonView photonView;

        /// <summary>
        /// Set in Start; spawn points and DespawnMapItems reach the spawner through it.
        /// </summary>
        public static MapItemSpawner Instance;

        private List<MapItem> spawnedMapItems = new List<MapItem>();
        public List<MapItemSpawnPoint> spawnPoints = new List<MapItemSpawnPoint>();

        private Dictionary<ItemType, List<string>> mapItemNamesByItemTypes = new Dictionary<ItemType, List<string>>();

        private List<ItemType> availableItemTypes = new List<ItemType>
            {ItemType.Weapon, ItemType.Jacket, ItemType.Medkit};

        private void Start()
        {
            photonView = GetComponent<PhotonView>();
            Instance = this;
            foreach (var itemType in availableItemTypes)
            {
                mapItemNamesByItemTypes.Add(itemType, new List<string>());
            }
            var mapItems = Resources.LoadAll<MapItem>("MapItems");

            // Prefabs whose type has no list are still pre-spawned below, only not indexed by
            // type.
            foreach (var mapItem in mapItems)
            {
                if (mapItemNamesByItemTypes.ContainsKey(mapItem.prefabItemSettings.type))
                {
                    mapItemNamesByItemTypes[mapItem.prefabItemSettings.type].Add(mapItem.name);
                }

                if (!Boot.Instance.IsInizializedPool(mapItem.name))
                {
                    GameObject prefab = (GameObject)Resources.Load("MapItems/" + mapItem.name);
                    Boot.PreSpawn(prefab);
                }
            }

            InitializeSpawner();
        }
        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.I))
            {
                SpawnMapItem("AssaultRifle_ak47", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 3);
                SpawnMapItem("AssaultRifle_m16", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 5);
                SpawnMapItem("Rifle_awp", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 7);
                SpawnMapItem("Rifle_SVD", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 9);
                SpawnMapItem("Heavy_Minigun", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 11);
                SpawnMapItem("Heavy_RPK", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 13);
                SpawnMapItem("Shotgun_emington", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 15);
                SpawnMapItem("Shotgun_Doublebarrel", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 17);
                SpawnMapItem("Melee_Machete", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 19);
                SpawnMapItem("Pistol_kolt", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 21);
                SpawnMapItem("Melee_Pan", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 23);
                SpawnMapItem("Pistol_glock", Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(1, 0, 0) * 25);
            }
        }

        public static void DespawnMapItems()
        {
            if (Instance == null) return; // Компонент не заспавнен в ММ

            for (int i = 0; i < Instance.spawnedMapItems.Count; i++)
            {
                // Each view is cleaned locally and its id released and zeroed before the object
                // goes back to the pool, so a reused instance does not keep an old id.
                PhotonNetwork.networkingPeer.LocalCleanPhotonView(Instance.spawnedMapItems[i].photonView);
                PhotonNetwork.UnAllocateViewID(Instance.spawnedMapItems[i].photonView.viewID);
                Instance.spawnedMapItems[i].photonView.viewID = 0;
                Boot.Despawn(Instance.spawnedMapItems[i].gameObject);
            }
            Instance.spawnedMapItems.Clear();
            Debug.Log("DespawnMapItemSpawner");
        }

        /// <summary>
        /// Every point is first deactivated and reset, then each configured name receives as many
        /// random points as its count, and each point is used at most once. Example: 10 points with
        /// counts summing to 12 activate all 10, skip the last 2 requests and log an error.
        /// </summary>
        void InitializeSpawner()
        {
            List<MapItemSpawnPoint> points = new List<MapItemSpawnPoint>();
            foreach (var spawnPoint in spawnPoints)
            {
                points.Add(spawnPoint);
                spawnPoint.gameObject.SetActive(false);
                spawnPoint.isSpawned = false;
            }
            int spavnPointCount = points.Count;
            int usedPointsCount = 0;
            foreach (var pair in spawnerSettings.GetMapItemCounts())
            {
                for (int i = 0; i < pair.Value; i++)
                {
                    // The counter grows even when no point is left, so the final check compares
                    // against the full demand.
                    usedPointsCount++;
                    if (points.Count == 0) continue;
                    MapItemSpawnPoint point = points[UnityEngine.Random.Range(0, points.Count)];
                    point.mapItemName = pair.Key;
                    point.gameObject.SetActive(true);
                    points.Remove(point);
                }
            }

            if (spavnPointCount < usedPointsCount)
            {
                Debug.LogError("Спавн точек меньше чем итемов!");
            }
        }

        public void SpawnMapItem(string itemName, Vector3 position)
        {
            if (!PhotonNetwork.isMasterClient) return;

            // The id is allocated on the master and sent with the RPC so all clients bind the
            // spawned item to the same view.
            var id = PhotonNetwork.AllocateSceneViewID();

            photonView.RPC("InstantiateMapItem", PhotonTargets.AllBufferedViaServer, position, itemName, id);
        }

        [PunRPC]
        public void InstantiateMapItem(Vector3 position, string mapItemName, int photonViewId)
        {
            // Runs on every client, including later joiners through the RPC buffer.
            GameObject spawned = Boot.Spawn(mapItemName);
            var mapItem = spawned.GetComponent<MapItem>();
            spawnedMapItems.Add(mapItem);
            mapItem.photonView.viewID = photonViewId;
            mapItem.transform.position = position;
        }

        /// <summary>
        /// Picks uniformly among the configured names; counts are ignored, so a name with count 0
        /// is as likely as any other.
        /// </summary>
        public string GetRandomMapItemPrefabName()
        {
            List<string> names = new List<string>();
            foreach (var itemsPair in spawnerSettings.GetMapItemCounts())
            {
                names.Add(itemsPair.Key);
            }
            if (names.Count == 0) return string.Empty;
            return names[UnityEngine.Random.Range(0, names.Count)];
        }
    }
}
