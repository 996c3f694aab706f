/*
 * Lets the player browse owned clothing and put it on. Show equips the saved outfit on the preview
 * character. After the open animation, ApplyFilters rebuilds arrShowingItens from Globals.arrCloth
 * using the slot checkboxes and ownership, and the scroller fills each row through
 * UpdateRowCallback from that list. Equip dresses both the preview and the running character and
 * keeps one equipped row per slot, so picking a new item switches off the previous row in that
 * slot. Closing cancels any pending filter pass, empties the scroller and saves the equipped
 * clothing through ConnectionController.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryController : BaseMenu
{
    public ClothController clothController;
    public ClothController runningClothController;
    public MidBasedScroller midBasedScroller;
    /// <summary>
    /// The row last equipped in each slot, or null; Equip reads it to switch off the old row when a
    /// new item takes the slot.
    /// </summary>
    MenuItemInventory equippedHead, equippedHands, equippedBack, equippedLower, equippedUpper, equippedFoot;
    /// <summary>
    /// Read by index in ApplyFilters: 0 back, 1 foot, 2 hands, 3 head, 4 lower, 5 upper, so it
    /// needs at least six entries in that order.
    /// </summary>
    public List<UICheckbox> arrFilters = new List<UICheckbox>();
    /// <summary>
    /// Filtered owned clothing in display order; scroller row index N shows element N of this list.
    /// </summary>
    private List<Cloth> arrShowingItens = new List<Cloth>();

    void Start()
    {
        // Gives the cloth preview the same menu hub this panel uses.
        clothController.mainMenuController = this.mainMenuController;
        midBasedScroller.UpdateRowCallback += UpdateRowCallback;
    }

    public override void Show()
    {
        base.Show();
        //Equip all previews itens
        clothController.SetAll();
        mainMenuController.moneyController.Show();
        // The list is built only after the open animation has had time to run.
        this.Invoke("ApplyFilters", ANIM_DURATION);
    }

    public void OnClickClose()
    {
        // Without this cancel, closing inside the animation window would still run ApplyFilters on
        // a hidden panel.
        if (this.IsInvoking("ApplyFilters"))
        {
            this.CancelInvoke("ApplyFilters");
        }

        Hide();
        mainMenuController.moneyController.Hide();
        // Zero rows so a closed inventory holds no stale list; the next Show refills it through
        // ApplyFilters.
        midBasedScroller.totalItens = 0;
        mainMenuController.menuController.Invoke("Show", ANIM_DURATION);

        ConnectionController.instance.SaveEquippedCloth();
    }

    public void UpdateRowCallback(GameObject pRow, int pIndex)
    {
        MenuItemInventory menuItemInventory = pRow.GetComponent<MenuItemInventory>();
        menuItemInventory.inventoryController = this;
        // pIndex must stay below arrShowingItens.Count, which ApplyFilters keeps equal to
        // totalItens.
        menuItemInventory.SetCloth(arrShowingItens[pIndex]);
    }

    public void Equip(Cloth pCloth, MenuItemInventory pClothItem)
    {
        //Equip item in the example character
        clothController.SetCloth(pCloth.slot, pCloth.id);
        //Equip item in runner character
        runningClothController.SetCloth(pCloth.slot, pCloth.id);

        //Unequip previous item in slot
        switch (pCloth.slot)
        {
            // Each case unequips the recorded row only when one exists; a slot outside these six
            // cases changes only the two characters.
            case Cloth.Slot.BACK:
                if (equippedBack != null) { equippedBack.UnEquipe(); }
                equippedBack = pClothItem;
                break;
            case Cloth.Slot.FOOT:
                if (equippedFoot != null) { equippedFoot.UnEquipe(); }
                equippedFoot = pClothItem;
                break;
            case Cloth.Slot.HANDS:
                if (equippedHands != null) { equippedHands.UnEquipe(); }
                equippedHands = pClothItem;
                break;
            case Cloth.Slot.HEAD:
                if (equippedHead != null) { equippedHead.UnEquipe(); }
                equippedHead = pClothItem;
                break;
            case Cloth.Slot.LOWER:
                if (equippedLower != null) { equippedLower.UnEquipe(); }
                equippedLower = pClothItem;
                break;
            case Cloth.Slot.UPPER:
                if (equippedUpper != null) { equippedUpper.UnEquipe(); }
                equippedUpper = pClothItem;
                break;
        }
    }

    public void UnEquip(Cloth pCloth)
    {
        //UnEquip from character
        clothController.SetCloth(pCloth.slot, null);
        // The running character is cleared as well, so both characters keep the same outfit.
        runningClothController.SetCloth(pCloth.slot, null);
    }

    public void OnClickFilter()
    {
        // Filter clicks while hidden are ignored; Show runs ApplyFilters anyway once the panel is
        // open.
        if(bShowing)
            ApplyFilters();
    }

    /// <summary>
    /// If any filters are checked filter out itens not owned and with the filter out
    /// if no filters are checked return all owned itens
    /// </summary>
    public void ApplyFilters()
    {
        bool bFilterBack = arrFilters[0].isChecked;
        bool bFilterFoot = arrFilters[1].isChecked;
        bool bFilterHands = arrFilters[2].isChecked;
        bool bFilterHead = arrFilters[3].isChecked;
        bool bFilterLower = arrFilters[4].isChecked;
        bool bFilterUpper = arrFilters[5].isChecked;
        // With no box checked, every slot counts as checked, so the list shows all owned items
        // instead of nothing.
        if(!bFilterBack && !bFilterFoot && !bFilterHead && !bFilterLower && !bFilterHands && !bFilterUpper)
        {
            bFilterBack = bFilterFoot = bFilterHead = bFilterLower = bFilterHands = bFilterUpper = true;
        }

        arrShowingItens.Clear();
        // Example: with only the head box checked, owned HEAD items are kept and every other item
        // is dropped, including unowned head items.
        foreach(Cloth cloth in Globals.arrCloth)
        {
            if(cloth.slot == Cloth.Slot.BACK)
            {
                if(bFilterBack)
                {
                    if(cloth.owned)
                        arrShowingItens.Add(cloth);
                }
            }
            else if(cloth.slot == Cloth.Slot.FOOT)
            {
                if(bFilterFoot)
                {
                    if(cloth.owned)
                        arrShowingItens.Add(cloth);
                }
            }
            else if(cloth.slot == Cloth.Slot.HANDS)
            {
                if(bFilterHands)
                {
                    if(cloth.owned)
                        arrShowingItens.Add(cloth);
                }
            }
            else if(cloth.slot == Cloth.Slot.HEAD)
            {
                if(bFilterHead)
                {
                    if(cloth.owned)
                        arrShowingItens.Add(cloth);
                }
            }
            else if(cloth.slot == Cloth.Slot.LOWER)
            {
                if(bFilterLower)
                {
                    if(cloth.owned)
                        arrShowingItens.Add(cloth);
                }
            }
            else if(cloth.slot == Cloth.Slot.UPPER)
            {
                if(bFilterUpper)
                {
                    if(cloth.owned)
                        arrShowingItens.Add(cloth);
                }
            }
        }

        // The scroller's row count must match the list, because UpdateRowCallback indexes it
        // directly.
        midBasedScroller.totalItens = arrShowingItens.Count;
    }
}
