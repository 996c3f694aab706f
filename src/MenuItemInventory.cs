/*
 * Inventory entry for one piece of clothing that toggles whether it is equipped. SetCloth fills
 * the labels, and if the item's id matches the one ClothController records for its slot, it marks
 * the item equipped and registers it with the inventory controller. OnClickEquip switches between
 * equipping and unequipping through the inventory controller. UnEquipe clears only the local state
 * and label.
 */
using UnityEngine;

public class MenuItemInventory : MonoBehaviour
{
	public Cloth cloth;

	public InventoryController inventoryController;

	public UILabel fntName;
	public UILabel fntDescription;
	public UILabel fntEquip;
	public UISprite sprIcon;

	/// <summary>
	/// Decides which action the button performs, so it must stay in step with the fntEquip label.
	/// </summary>
	public bool bEquiped = false;

	public void OnClickEquip()
	{
		if(bEquiped)
		{
			inventoryController.UnEquip(cloth);
			bEquiped = false;
			fntEquip.text = Localization.instance.Get("btn_equip");
		}
		else
		{
			inventoryController.Equip(cloth, this);
			bEquiped = true;
			fntEquip.text = Localization.instance.Get("btn_unequip");
		}
	}

	public void UnEquipe()
	{
		// Unlike OnClickEquip, this does not call inventoryController, so it only mirrors a change
		// made elsewhere.
		bEquiped = false;
		fntEquip.text = Localization.instance.Get("btn_equip");
	}

	public void SetCloth(Cloth pCloth)
	{
		cloth = pCloth;
		fntName.text = cloth.name;
		fntDescription.text = cloth.description;
		// Starts with the equip label; the slot check below replaces it for an item that is
		// already worn.
		fntEquip.text = Localization.instance.Get("btn_equip");
		sprIcon.spriteName = cloth.sprite;
		// Each slot compares against its own equipped id, and a slot not listed leaves the item
		// unequipped.
		switch(cloth.slot)
		{
			case Cloth.Slot.BACK:
				if(ClothController.equippedBack == cloth.id)
				{
					fntEquip.text = Localization.instance.Get("btn_unequip");
					// Equip is called here too, so the controller learns which items are already
					// worn when the list is built.
					inventoryController.Equip(cloth, this);
					bEquiped = true;
				}
				break;
			case Cloth.Slot.FOOT:
				if(ClothController.equippedFoot == cloth.id)
				{
					fntEquip.text = Localization.instance.Get("btn_unequip");
					inventoryController.Equip(cloth, this);
					bEquiped = true;
				}
				break;
			case Cloth.Slot.HANDS:
				if(ClothController.equippedHands == cloth.id)
				{
					fntEquip.text = Localization.instance.Get("btn_unequip");
					inventoryController.Equip(cloth, this);
					bEquiped = true;
				}
				break;
			case Cloth.Slot.HEAD:
				if(ClothController.equippedHead == cloth.id)
				{
					fntEquip.text = Localization.instance.Get("btn_unequip");
					inventoryController.Equip(cloth, this);
					bEquiped = true;
				}
				break;
			case Cloth.Slot.LOWER:
				if(ClothController.equippedLower == cloth.id)
				{
					fntEquip.text = Localization.instance.Get("btn_unequip");
					inventoryController.Equip(cloth, this);
					bEquiped = true;
				}
				break;
			case Cloth.Slot.UPPER:
				if(ClothController.equippedUpper == cloth.id)
				{
					fntEquip.text = Localization.instance.Get("btn_unequip");
					inventoryController.Equip(cloth, this);
					bEquiped = true;
				}
				break;
		}
	}
}
