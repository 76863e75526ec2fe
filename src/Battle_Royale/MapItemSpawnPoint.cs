/*
 * Trigger zone that spawns its assigned map item once, when a user that allows it enters. The
 * first accepted entry sets isSpawned and hides the point. It then casts a ray up to 10 units
 * downward and asks the spawner to place the item at the hit point, or at the point's own position
 * if nothing was hit.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
    public class MapItemSpawnPoint : MonoBehaviour
    {
        List<ItemType> spawnTypes;

        public bool isSpawned = false;
        public string mapItemName;
        private bool _allTypesAvailable = true;
        public int id = 0;
        private void Start()
        {
            isSpawned = false;
        }

        private void OnTriggerEnter(Collider col)
        {
            var ch = col.GetComponent<IMapItemSpawnPointUser>();
            // When the collider itself lacks the interface and sits on layer 18, the user is
            // looked up on its parents instead.
            if (ch == null && col.gameObject.layer == 18)
            {
                ch = col.GetComponentInParent<IMapItemSpawnPointUser>();
            }
            if (ch == null) return;
            if (!ch.IsCanTriggerSpawnPoint()) return;
            if (isSpawned) return;
            isSpawned = true;
		gameObject.SetActive(false);
            RaycastHit hit;
            Physics.Raycast(transform.position,Vector3.down,out hit,10);
            Vector3 finalPosition= Vector3.zero;
            if (hit.collider == null)
            {
                finalPosition = transform.position;
            }
            else
            {
                finalPosition = hit.point;
            }
            MapItemSpawner.Instance.SpawnMapItem(mapItemName, finalPosition);
        }
    }
}
