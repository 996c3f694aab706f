/*
 * Holds the data for one wearable item: its body slot, id, display name, prices in three
 * currencies, description, sprite name and whether the player owns it. The two constructors set
 * the same fields, except that the shorter one always starts the item as not owned.
 */
using Mitaza.Utils;
using UnityEngine;

public class Cloth
{
	/// <summary>
	/// Body position an item is worn on; the item store keeps one equipped item per slot.
	/// </summary>
	public enum Slot
	{
		HEAD,
		BACK,
		UPPER,
		HANDS,
		LOWER,
		FOOT
	}
	
	public Slot slot;
	public string id, name;
	public int normalCoinPrice, premiumCoinPrice, playPhoneCoinPrice;
	public string description, sprite;
	public bool owned;
	
	public Cloth(Slot pSlot, string pID, string pName, int pNormalPrice, int pPremiumPrice, int pPlayPhonePrice, string pDescription, string pSprite, bool pOwned)
	{
		slot = pSlot;
		id = pID;
		name = pName;
		normalCoinPrice = pNormalPrice;
		premiumCoinPrice = pPremiumPrice;
		playPhoneCoinPrice = pPlayPhonePrice;
		description = pDescription;
		sprite = pSprite;
		owned = pOwned;
	}
	
	/// <summary>
	/// Same as the full constructor, but owned is always false.
	/// </summary>
	public Cloth(Slot pSlot, string pID, string pName, int pNormalPrice, int pPremiumPrice, int pPlayPhonePrice, string pDescription, string pSprite)
	{
		slot = pSlot;
		id = pID;
		name = pName;
		normalCoinPrice = pNormalPrice;
		premiumCoinPrice = pPremiumPrice;
		playPhoneCoinPrice = pPlayPhonePrice;
		description = pDescription;
		sprite = pSprite;
		owned = false;
	}
}
