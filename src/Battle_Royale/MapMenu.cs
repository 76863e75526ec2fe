/*
 * Base map for menu scenes. On load it spawns a character skin under the character slot,
 * subscribes to skin and emoji changes from the UI, and applies the profile's skin. Each change
 * calls OnUpdateSkin so subclasses can react, and OnUnload unsubscribes and despawns the skin,
 * leaving skin null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Battle_Royale
{
    public class MapMenu : BaseMap
    {
        [SerializeField] protected Transform charSlot;
        /// <summary>
        /// Declared for subclasses; MapLobby spawns its weapon preview under it.
        /// </summary>
        [SerializeField] protected Transform weaponSlot;
        protected CharSkin skin;
        public Transform CharSlot => charSlot;
        protected override void OnLoad()
        {
            skin = Boot.Spawn<CharSkin>(CharSlot);
            Boot.UIRoot.Skins.OnSkinChanged += UpdateSkin;
            Boot.UIRoot.Emodji.OnEmodjiChanged += UpdateEmodji;
            Boot.UIRoot.Emodji.OnEmodjiSelected += SelectedEmodji;
            UpdateSkin(Boot.Data.Profile.skin);
        }
        public void UpdateSkin(string newSkin)
        {
            skin.SetSkin(Boot.Data.Game.GetSkin(newSkin));
            OnUpdateSkin();
        }
        public void UpdateEmodji(int id)
        {
            skin.SetEmodji(Boot.Data.Game.GetEmodji(id));
            OnUpdateSkin();
        }

        public void SelectedEmodji()
        {
            skin.Animator.SetTrigger("Cancel_Emodji");
        }

        protected virtual void OnUpdateSkin() { }
        protected override void OnUnload()
        {
            Boot.UIRoot.Skins.OnSkinChanged -= UpdateSkin;
            Boot.UIRoot.Emodji.OnEmodjiChanged -= UpdateEmodji;
            Boot.UIRoot.Emodji.OnEmodjiSelected -= SelectedEmodji;
            skin.Despawn();
            skin = null;
        }
    }
}
