/*
 * A weapon group header that collapses and expands. A click raises OnClick and then toggles the
 * tab: rootRect takes the size of openRect or closeRect, the select and arrow visuals swap, and
 * the group content shows or hides. After each change the skins panel lays out its groups again.
 */
using System;
using Battle_Royale;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ButtonAdvanced))]
public class UIWeaponGroupTab : BaseObj
{
    [SerializeField] private RectTransform groupsRectTransform;
    [SerializeField] private ButtonAdvanced button;
    [SerializeField] private RectTransform rootRect;
    [SerializeField] private RectTransform openRect;
    [SerializeField] private RectTransform closeRect;
    [SerializeField] private GameObject group;
    [SerializeField] private GameObject select;
    [SerializeField] private GameObject nonSelect;
    [SerializeField] private GameObject downArrow;
    [SerializeField] private GameObject upArrow;
    private bool _isSelected;

    public event Action<UIWeaponGroupTab> OnClick;

    protected void Start()
    {
        this.button.OnClick += delegate
        {
            // Read before raising OnClick because a listener may call SetSelected on this tab, for
            // example to close every tab. Example: an open tab whose listener closes it still ends
            // closed, since wasSelected was true.
            bool wasSelected = this._isSelected;
            if (this.OnClick != null)
            {
                this.OnClick(this);
            }
            this.SetSelected(!wasSelected);
        };
    }

    public void SetSelected(bool isSelected)
    {
        this._isSelected = isSelected;
        if (isSelected)
        {
            this.rootRect.sizeDelta = this.openRect.sizeDelta;
        }
        else
        {
            this.rootRect.sizeDelta = this.closeRect.sizeDelta;
        }
        this.select.SetActive(isSelected);
        this.nonSelect.SetActive(!isSelected);
        this.downArrow.SetActive(!isSelected);
        this.upArrow.SetActive(isSelected);
        this.group.SetActive(isSelected);
        // Runs after sizeDelta changes so the panel lays out using the new open or closed height.
        Boot.UIRoot.WeaponSkins.ResizeWeaponGroup();
    }
}
