/*
 * Rebuilds the spawner's spawn points from item placements in the scene. RemapSpawnPoints reads
 * every MapItem under the object named WeaponsPickups, deletes child points previously generated
 * under the name SpawnPoint, and creates one static trigger point at each item's position.
 * RecacheSpawnPoints then refills the spawner's list and numbers the points.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Battle_Royale
{
    [RequireComponent(typeof(MapItemSpawner))]
    public class SpawnPointCreator : MonoBehaviour
    {
        public void RemapSpawnPoints()
        {
            var prefabName = "SpawnPoint";
            List<MapItem> mapItems = GameObject.Find("WeaponsPickups").GetComponentsInChildren<MapItem>().ToList();

            var spawner = gameObject;
            var mapItemSpawner = spawner.GetComponent<MapItemSpawner>();
            var mapItemSpawnPoints = spawner.GetComponentsInChildren<MapItemSpawnPoint>();

            for (int i = 0; i < mapItemSpawnPoints.Length; i++)
            {
                if (mapItemSpawnPoints[i].name != prefabName)
                    continue;
                // Immediate destruction removes the old points before RecacheSpawnPoints searches
                // the children again, so they are not cached alongside the new ones.
                DestroyImmediate(mapItemSpawnPoints[i].gameObject);
            }

            Dictionary<string, int> mapItemsCounter = new Dictionary<string, int>();
            foreach (var mapItem in mapItems)
            {
                // Tallies items per item-data name, used only for the log printed at the end.
                if (mapItemsCounter.ContainsKey(mapItem.prefabItemSettings.name))
                {
                    mapItemsCounter[mapItem.prefabItemSettings.name]++;
                }
                else mapItemsCounter.Add(mapItem.prefabItemSettings.name, 1);


                var go = new GameObject();
                go.isStatic = true;
                go.layer = LayerMask.NameToLayer("SpawnPoint");
                go.name = prefabName;
                go.transform.position = mapItem.transform.position;
                go.AddComponent<MapItemSpawnPoint>();
                go.transform.SetParent(spawner.transform);

                var spawnPoint = go.GetComponent<MapItemSpawnPoint>();
                go.AddComponent<SphereCollider>();
                var collider = go.GetComponent<SphereCollider>();
                // This sphere trigger of radius 50 is the area in which MapItemSpawnPoint reacts
                // to entering users.
                collider.radius = 50f;
                collider.isTrigger = true;
            }

            RecacheSpawnPoints();

            foreach (var mapItemsCount in mapItemsCounter)
            {
                Debug.Log(mapItemsCount.Key + ":" + mapItemsCount.Value);
            }
        }

        public void RecacheSpawnPoints()
        {
            var go = gameObject;
            var mapItemSpawner = go.GetComponent<MapItemSpawner>();
            mapItemSpawner.spawnPoints.Clear();
            var points = go.GetComponentsInChildren<MapItemSpawnPoint>();
            // Ids follow child order from zero: three points get 0, 1 and 2. Child points with
            // other names are kept and numbered too.
            int id = 0;
            foreach (var point in points)
            {
                
                mapItemSpawner.spawnPoints.Add(point);
                point.id = id;
                id++;
            }

            Debug.Log("Cached " + points.Length.ToString() + " spawn points");
        }
    }
}
