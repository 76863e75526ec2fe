/*
 * Represents a pickable item lying on the map, networked through its PhotonView. Awake turns the
 * collider into a trigger and seeds the item list with the single serialized item. Trigger enter
 * and exit tell a character's pickup component that it is standing on this item or has left it.
 * NetWorldItemData broadcasts either new contents or a disable call as buffered RPCs, so players
 * who join later replay the same state. Update hides the object once its list has become empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
    public class MapItem : Photon.PunBehaviour, IWorldItem
    {
        [SerializeField]
        ItemData item;
        public ItemData prefabItemSettings => item;
        Collider coll;

        public PhotonView PhotonView => photonView;

        List<ItemData> data;
        void Awake()
        {
            coll = GetComponent<Collider>();
            coll.isTrigger = true;
            // Only these three item types are accepted; any other type stops initialization with
            // an exception before the list is created.
            switch (item.type)
            {
                case ItemType.Weapon:
                case ItemType.Medkit:
                case ItemType.Jacket:
                    break;
                default:
                    throw new Exception("Unsupported Item Type "+item.type);
            }
            data = new List<ItemData>() { item };
        }
        public List<ItemData> Data => data;

        void Update()
        {
            if (data.Count == 0)
            {
                gameObject.SetActive(false);
            }
        }
        public void NetWorldItemData(int[] raw)
        {
            // An empty array, or one the base parser reports as empty, disables the item
            // everywhere instead of sending contents.
            bool empty = raw.Length == 0;
            if (!empty)
                BaseDrop.NetWorldItemDataBase(raw, out empty);
            if (empty)
                photonView.RPC("RpcDisableMapItem", PhotonTargets.AllBufferedViaServer);
            else
                photonView.RPC("RpcWorldItemData", PhotonTargets.AllBufferedViaServer, new object[] { raw });
        }

        [PunRPC]
        public void RpcDisableMapItem()
        {
            gameObject.SetActive(false);
        }

        [PunRPC]
        public void RpcWorldItemData(int[] raw)
        {
            DataUtils.ParseRawItemsData(raw, data);
        }
        private void OnTriggerEnter(Collider other)
        {
            var ch = other.GetComponent<Character>();
            if (ch == null) return;
            ch.Pickup.StepOnWorldItem(this);
            ch.Pickup.UpdatePickup();
        }

        private void OnTriggerExit(Collider other)
        {
            var ch = other.GetComponent<Character>();
            if (ch == null) return;
            ch.Pickup.StepOutWorldItem(this);
            ch.Pickup.UpdatePickup();
        }

        /// <summary>
        /// Both ids fall back to -1 when no PhotonView is attached.
        /// </summary>
        public int OwnerId => photonView == null ? -1 : photonView.ownerId;
        public int ViewId => photonView == null ? -1 : photonView.viewID;
    }
}
