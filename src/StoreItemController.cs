/*
 * Lists clothing items in a scrolling store view and tracks which row item is equipped in each
 * body slot. Show refreshes the clothes, shows the money panel and applies the slot filters after
 * the menu animation. ApplyFilters rebuilds arrShowingItens from Globals.arrCloth and gives the
 * scroller its count; the scroller then calls UpdateRowCallback with indexes into that list. Equip
 * tells the cloth controller what to wear and unequips the row that held that slot before.
 */
using System.Collections.Generic;
using System;
using Mitaza.Utils;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class StoreItemController : BaseMenu
{
    public ClothController clothController;
    public MidBasedScroller midBasedScroller;

    /// <summary>
    /// The row item currently marked as equipped in each slot; Equip uses these to unequip the
    /// previous item.
    /// </summary>
    private MenuItemInventory equippedHead, equippedHands, equippedBack, equippedLower, equippedUpper, equippedFoot;

    public List<UICheckbox> arrFilters = new List<UICheckbox>();

    /// <summary>
    /// Items that pass the current filters, in Globals.arrCloth order; row indexes from the
    /// scroller refer to this list.
    /// </summary>
    List<Cloth> arrShowingItens = new List<Cloth>();

    void Start()
    {
        clothController.mainMenuController = mainMenuController;

        // The scroller calls this to fill each visible row; it is registered once, at Start.
        midBasedScroller.UpdateRowCallback += new Action<GameObject, int>(UpdateRowCallback);
    }

    public override void Show()
    {
        base.Show();

        clothController.SetAll();

        mainMenuController.moneyController.Show();

        Invoke("ApplyFilters", ANIM_DURATION);
    }

    public void OnClickClose()
    {
        GA.API.Design.NewEvent("store:CloseItens");

        // Cancelling a pending ApplyFilters stops the list from refilling after the store has
        // closed within the animation delay.
        if(IsInvoking("ApplyFilters"))
        {
            CancelInvoke("ApplyFilters");
        }

        Hide();
        mainMenuController.moneyController.Hide();
        // Zero items clears the scroller while the menu is closed.
        midBasedScroller.totalItens = 0;
        mainMenuController.storeController.Invoke("Show", ANIM_DURATION);
    }

    public void UpdateRowCallback(GameObject pRow, int pIndex)
    {
        MenuItemGearset item = pRow.GetComponent<MenuItemGearset>();
        // pIndex must be below arrShowingItens.Count, which holds because ApplyFilters sets the
        // scroller's total from that count.
        item.cloth = arrShowingItens[pIndex];
        item.mainMenuController = mainMenuController;

        item.fntDescription.text = item.cloth.description;
        item.fntName.text = item.cloth.name;
        item.fntPriceNormal.text = item.cloth.normalCoinPrice.ToString();
        item.fntPricePremium.text = item.cloth.premiumCoinPrice.ToString();
        item.sprIcon.spriteName = item.cloth.sprite;

        item.SetOwned();
        item.SetButtons();
    }

    public void Equip(Cloth pCloth, MenuItemInventory pClothItem)
    {
        // The cloth controller is updated first, then the per-slot tracking is swapped.
        clothController.SetCloth(pCloth.slot, pCloth.id);

        switch (pCloth.slot)
        {
            case Cloth.Slot.BACK:
                if (equippedBack != null)
                {
                    equippedBack.UnEquipe();
                }
                equippedBack = pClothItem;
                break;
            case Cloth.Slot.FOOT:
                if (equippedFoot != null)
                {
                    equippedFoot.UnEquipe();
                }
                equippedFoot = pClothItem;
                break;
            case Cloth.Slot.HANDS:
                if (equippedHands != null)
                {
                    equippedHands.UnEquipe();
                }
                equippedHands = pClothItem;
                break;
            case Cloth.Slot.HEAD:
                if (equippedHead != null)
                {
                    equippedHead.UnEquipe();
                }
                equippedHead = pClothItem;
                break;
            case Cloth.Slot.LOWER:
                if (equippedLower != null)
                {
                    equippedLower.UnEquipe();
                }
                equippedLower = pClothItem;
                break;
            case Cloth.Slot.UPPER:
                if (equippedUpper != null)
                {
                    equippedUpper.UnEquipe();
                }
                equippedUpper = pClothItem;
                break;
        }
    }

    public void UnEquip(Cloth pCloth)
    {
        // A null id clears the slot on the cloth controller.
        clothController.SetCloth(pCloth.slot, null);
    }

    public void OnClickFilter()
    {
        // Checkbox changes while the menu is hidden don't rebuild the list; Show applies the
        // filters when it opens.
        if (bShowing)
        {
            ApplyFilters();
        }
    }

    public void ApplyFilters()
    {
        // arrFilters needs at least six checkboxes, in the order back, foot, hands, head, lower,
        // upper.
        bool BACK = arrFilters[0].isChecked;
        bool FOOT = arrFilters[1].isChecked;
        bool HANDS = arrFilters[2].isChecked;
        bool HEAD = arrFilters[3].isChecked;
        bool LOWER = arrFilters[4].isChecked;
        bool UPPER = arrFilters[5].isChecked;

        // No filter checked means no filtering: every slot is shown.
        if (!BACK && !FOOT && !HEAD && !LOWER && !HANDS && !UPPER)
        {
            BACK = FOOT = HEAD = LOWER = HANDS = UPPER = true;
        }

        arrShowingItens.Clear();

        foreach (Cloth item in Globals.arrCloth)
        {
            if (item.slot == Cloth.Slot.BACK)
            {
                if (BACK)
                {
                    arrShowingItens.Add(item);
                }
                continue;
            }
            else if (item.slot == Cloth.Slot.FOOT)
            {
                if (FOOT)
                {
                    arrShowingItens.Add(item);
                }
                continue;
            }
            else if (item.slot == Cloth.Slot.HANDS)
            {
                if (HANDS)
                {
                    arrShowingItens.Add(item);
                }
                continue;
            }
            else if (item.slot == Cloth.Slot.HEAD)
            {
                if (HEAD)
                {
                    arrShowingItens.Add(item);
                }
                continue;
            }
            else if (item.slot == Cloth.Slot.LOWER)
            {
                if (LOWER)
                {
                    arrShowingItens.Add(item);
                }
                continue;
            }
            else if (item.slot == Cloth.Slot.UPPER)
            {
                if (UPPER)
                {
                    arrShowingItens.Add(item);
                }
                continue;
            }
        }

        // Setting the total makes the scroller request rows again through UpdateRowCallback.
        midBasedScroller.totalItens = arrShowingItens.Count;
    }
}
