/*
 * A lobby button for the weapon set by the serialized weaponID. A click equips the weapon and its
 * saved skin on the lobby map, points the skins panel at it, raises the weapon-tap event,
 * refreshes the skin list and hides the panel's buttons. Every weapon button deselects itself on
 * that event.
 */
using Battle_Royale;
using UnityEngine;

public class UIWeaponButton : UIShopTabButton
{
    [SerializeField] private int weaponID;

    protected override void Start()
    {
        base.Start();
        OnClick += delegate (ButtonAdvanced button)
        {
            ((MapLobby)Boot.Map).SetWeapon(weaponID);
            ((MapLobby)Boot.Map).SetWeaponSkin(Boot.Data.Profile.GetWeaponSkin(weaponID));
            Boot.UIRoot.WeaponSkins.currentWeaponID = weaponID;
            Boot.UIRoot.WeaponSkins.WeaponButtonTapEvent();
            Boot.UIRoot.WeaponSkins.UpdateWeaponSkinsPanel(weaponID);
            Boot.UIRoot.WeaponSkins.buttons.SetActive(false);
        };
        Boot.UIRoot.WeaponSkins.OnWeaponButtonTap += delegate
        {
            SetSelected(false);
        };
        icon.sprite = Boot.Data.Weapons.GetWeaponById(weaponID).View.icon;
    }

    /// <summary>
    /// Lets other code run this button's click handling without a pointer event.
    /// </summary>
    public void TriggerOnClick()
    {
        TriggerOnClickBase();
    }
}
