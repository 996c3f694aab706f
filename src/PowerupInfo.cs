/*
 * Plain data record for one purchasable power-up. A single constructor call fills its ids, prices
 * in each currency, display text, sprite name, amount and kind.
 */
using UnityEngine;

public class PowerupInfo
{
	public PowerupInfo(int pIntID, string pID, Type pType, string pName, int pNormalPrice, int pPremiumPrice, int pPlayPhonePrice, string pDescription, string pSprite, int pAmount)
	{
		intID = pIntID;
		id = pID;
		name = pName;
		normalCoinPrice = pNormalPrice;
		premiumCoinPrice = pPremiumPrice;
		playPhoneCoinPrice = pPlayPhonePrice;
		description = pDescription;
		sprite = pSprite;
		amount = pAmount;
		type = pType;
	}

	/// <summary>
	/// intID and id are separate identifiers, one numeric and one string, each stored as given.
	/// </summary>
	public int intID;
	public string id;
	public string name;
	public int normalCoinPrice;
	public int premiumCoinPrice;
	public int playPhoneCoinPrice;
	public string description;
	public string sprite;
	public int amount;
	public Type type;

	public enum Type {SHIELD, MAGNETIC, SLOW, LIFE}
}
