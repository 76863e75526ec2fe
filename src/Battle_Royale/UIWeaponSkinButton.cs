/*
 * A skin entry in the weapon-skins shop that tracks whether its skin is bought and selected. It
 * shows one of nonSelected, or boughtNonSelected with boughtIcon, or nothing extra when selected.
 * Start subscribes to the WeaponSkins panel: any skin tap deselects it, a weapon change reselects
 * it if it is that weapon's equipped skin, and buying this skin marks it bought. A click puts the
 * skin on the lobby map, then updates the panel's skin data and buy buttons before raising the
 * skin-tap event.
 */
using UnityEngine;

namespace Battle_Royale
{
    public class UIWeaponSkinButton : UIShopTabButton
    {
        private bool isBought;
        [SerializeField] private GameObject boughtNonSelected;
        [SerializeField] private GameObject boughtIcon;
        private bool _isSelected;
        private int weaponSkinID;

        protected override void Start()
        {
            base.Start();
            Boot.UIRoot.WeaponSkins.OnWeaponSkinButtonTap += delegate
            {
                this.SetSelected(false);
            };
            Boot.UIRoot.WeaponSkins.OnWeaponChanged += delegate (int weaponID)
            {
                if (Boot.Data.Profile.GetWeaponSkin(weaponID) == this.weaponSkinID)
                {
                    this.SetSelected(true);
                }
            };
            Boot.UIRoot.WeaponSkins.OnSkinBought += delegate (int skinID)
            {
                if (skinID == this.weaponSkinID)
                {
                    this.isBought = true;
                    // Reapplies the current selection state so the bought overlays update without
                    // changing what is selected.
                    this.SetSelected(this._isSelected);
                }
            };
            base.OnClick += delegate (ButtonAdvanced button)
            {
                ((MapLobby)Boot.Map).SetWeaponSkin(this.weaponSkinID);
                Boot.UIRoot.WeaponSkins.SetWeaponSkinData(this.weaponSkinID);
                Boot.UIRoot.WeaponSkins.UpdateBuyButtons();
                Boot.UIRoot.WeaponSkins.WeaponSkinButtonTapEvent();
            };
        }

        public void Init(WeaponSkinData weaponSkin)
        {
            this.weaponSkinID = weaponSkin.SkinID;
            this.icon.sprite = weaponSkin.Icon;
            // Ownership is checked against the panel's currentWeaponID, so Init has to run after
            // that ID is set for the weapon on show.
            this.isBought = Boot.Data.Profile.HasWeaponSkin(Boot.UIRoot.WeaponSkins.currentWeaponID, this.weaponSkinID);
            this.SetSelected(false);
        }

        public override void SetSelected(bool isSelected)
        {
            base.SetSelected(isSelected);
            this._isSelected = isSelected;
            // When selected, all three overlays are hidden. When not selected, exactly one of
            // nonSelected or the bought pair shows, depending on isBought.
            this.nonSelected.gameObject.SetActive(!isSelected && !this.isBought);
            this.boughtNonSelected.gameObject.SetActive(!isSelected && this.isBought);
            this.boughtIcon.gameObject.SetActive(!isSelected && this.isBought);
        }
    }
}
