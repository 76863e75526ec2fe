/*
 * Lobby scene built on the menu map. On load it ties the soundtrack to the music setting, shows
 * one randomly chosen lobby object from the serialized list and hides the rest, and wires the
 * hangar rotator and several UI buttons to the character and weapon slots. The random index also
 * drives the skin animator, so the character's pose matches the shown object. SetWeapon,
 * SetWeaponSkin and the view switches let the UI preview a weapon in the weapon slot, and OnUnload
 * drops the subscriptions made on load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
    public class MapLobby : MapMenu
    {
        [SerializeField] AudioSource soundTrack;
        [SerializeField] private List<GameObject> _objects = new List<GameObject>();
        private LobbyObjectEventController _lb_object;
        private int _random;
        private Animator _am_skin;
        [SerializeField] private string NameIntLobbyObjectAnimator = "Lobby_choice";

        public AudioSource SoundTrack => soundTrack;

        private WeaponPrefab currentWeapon;
        
        protected override void OnLoad()
        {
            soundTrack.enabled = Settings.Inst.MusicActive.Bool;
            Settings.Inst.MusicActive.OnChanged += OnMusicChanged;

            // The list must hold at least one object; the same index is later written to the
            // animator.
            _random = UnityEngine.Random.Range(0, _objects.Count);

            _lb_object = _objects[_random].GetComponent<LobbyObjectEventController>();
            for (int i = 0; i < _objects.Count; i++)
                _objects[i].SetActive(false);
            _lb_object.gameObject.SetActive(true);

            // _lb_object has to be set before this call, because the base load applies the profile
            // skin, which reaches InitSkin through OnUpdateSkin.
            base.OnLoad();
            // Shadows reach 50 units while the lobby is loaded and are switched off again on
            // unload.
            QualitySettings.shadowDistance = 50f;
            
            // Both slots turn with the rotator, and whichever of them is active is the one seen.
            Boot.UIRoot.HangarRotator.OnRotatorActive += RotateSkinCharacterSlot;
            Boot.UIRoot.HangarRotator.OnRotatorActive += RotateWeaponCharacterSlot;

            InitCharSlotRotationEvents();
        }

        private void OnMusicChanged() => soundTrack.enabled = Settings.Inst.MusicActive.Bool;

        public void SetWeapon(int weaponID)
        {
            DespawnCurrentWeapon();
            // The previous weapon is returned to the pool first; the new one sits at the slot
            // origin, and the slot's own rotation is reset.
            currentWeapon = Boot.Spawn(weaponSlot.transform,
                    Boot.Data.Weapons.GetWeaponById(weaponID).View.prefab).GetComponent<WeaponPrefab>();
            currentWeapon.transform.localPosition = Vector3.zero;
            currentWeapon.transform.localRotation = Quaternion.identity;
            weaponSlot.localRotation = Quaternion.identity;
        }

        public void DespawnCurrentWeapon()
        {
            if (currentWeapon != null)
            {
                Boot.Despawn(currentWeapon.gameObject);
                currentWeapon = null;
            }
        }

        public void SetWeaponSkin(int skinId)
        {
            // Without a spawned weapon the call only logs an error.
            if (currentWeapon == null)
            {
                Debug.LogError("WeaponPrefab Not found");
                return;
            }
            currentWeapon.SetSkinWeapon(skinId);
        }
        public void SetCharacterView()
        {
            charSlot.gameObject.SetActive(true);
            weaponSlot.gameObject.SetActive(false);
        }

        public void SetWeaponView()
        {
            charSlot.gameObject.SetActive(false);
            weaponSlot.gameObject.SetActive(true);
        }

        private void RotateSkinCharacterSlot(Vector2 direction)
        {
            // Horizontal drag turns the slot around the vertical axis with the sign inverted, so x
            // = 2 rotates it by -2 degrees.
            charSlot.transform.Rotate(new Vector3(0, direction.x * -1, 0));
        }


        private void RotateWeaponCharacterSlot(Vector2 direction)
        {
            weaponSlot.transform.Rotate(new Vector3(0, direction.x * -1, 0));
        }


        private void InitCharSlotRotationEvents()
        {
            // Menu changes and these buttons put the character back to its default rotation;
            // DeinitCharSlotRotationEvents must remove exactly the same set.
            Boot.UIRoot.OnMenuStateChanged += SetCharSlotRotationIdentity;
            Boot.UIRoot.Skins.BtnNext.OnClick += SetCharSlotRotationIdentity;
            Boot.UIRoot.Skins.BtnPrev.OnClick += SetCharSlotRotationIdentity;
            Boot.UIRoot.Emodji.BtnNext.OnClick += SetCharSlotRotationIdentity;
            Boot.UIRoot.Emodji.BtnPrev.OnClick += SetCharSlotRotationIdentity;
            Boot.UIRoot.Main.BtnDaily.OnClick += SetCharSlotRotationIdentity;
        }

        private void DeinitCharSlotRotationEvents()
        {
            Boot.UIRoot.OnMenuStateChanged -= SetCharSlotRotationIdentity;
            Boot.UIRoot.Skins.BtnNext.OnClick -= SetCharSlotRotationIdentity;
            Boot.UIRoot.Skins.BtnPrev.OnClick -= SetCharSlotRotationIdentity;
            Boot.UIRoot.Emodji.BtnNext.OnClick -= SetCharSlotRotationIdentity;
            Boot.UIRoot.Emodji.BtnPrev.OnClick -= SetCharSlotRotationIdentity;
            Boot.UIRoot.Main.BtnDaily.OnClick -= SetCharSlotRotationIdentity;
        }

        /// <summary>
        /// Button adapter; the states it passes on are ignored by the overload below.
        /// </summary>
        private void SetCharSlotRotationIdentity(ButtonAdvanced button)
        {
            SetCharSlotRotationIdentity(UIRoot.MenuState.Unknown, UIRoot.MenuState.Unknown);
        }

        private void SetCharSlotRotationIdentity(UIRoot.MenuState prevState, UIRoot.MenuState currentState)
        {
            charSlot.localRotation = Quaternion.identity;
        }


        protected override void OnUpdateSkin()
        {
            InitSkin();
        }

        private void InitSkin()
        {
            // Skipped when no lobby object is chosen, as is the case after unload.
            if (_lb_object == null) return;
            _am_skin = skin.Animator;
                    
            _am_skin.SetBool("InGame", false);
            // Set to the chosen index so the animator plays the pose that belongs to the shown
            // object.
            _am_skin.SetInteger(NameIntLobbyObjectAnimator, _random);
        
            _lb_object.SetMain_Person(skin.View);
            _lb_object.Init();
        }

        protected override void OnUnload()
        {
            _am_skin = null;
            _random = 0;
            _lb_object = null;
            base.OnUnload();
            QualitySettings.shadowDistance = 0f;
            DeinitCharSlotRotationEvents();
            Settings.Inst.MusicActive.OnChanged -= OnMusicChanged;
            
            Boot.UIRoot.HangarRotator.OnRotatorActive -= RotateSkinCharacterSlot;
            Boot.UIRoot.HangarRotator.OnRotatorActive -= RotateWeaponCharacterSlot;
            
        }

        public void StartRandomScene(Action callback)
        {
            _lb_object.LobbyAnimatorAction(callback);
        }

        public void SkipScene()
        {
            
        }
    }
}
