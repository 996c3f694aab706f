using UnityEngine;

public class ClothController : MonoBehaviour
{
	public static string equippedHead, equippedBack, equippedUpper, equippedHands, equippedLower, equippedFoot;

	public GameController gameController;
	public MainMenuController mainMenuController;

	/// <summary>
	/// Reads the equipped ids saved by ConnectionController.SaveEquippedCloth; the three default
	/// items until something is saved.
	/// </summary>
	public static void Load() {
		equippedHead = Read("EquippedHead", null);
		equippedBack = Read("EquippedBack", null);
		equippedUpper = Read("EquippedUpper", "000_upper");
		equippedHands = Read("EquippedHands", null);
		equippedLower = Read("EquippedLower", "000_lower");
		equippedFoot = Read("EquippedFoot", "000_foot");
	}

	// A saved empty string is a slot left empty.
	static string Read(string pKey, string pDefault) {
		if(!PlayerPrefs.HasKey(pKey))
			return pDefault;
		string id = PlayerPrefs.GetString(pKey);
		return id == string.Empty ? null : id;
	}

	public void SetAll() {
		SetCloth(Cloth.Slot.HEAD, equippedHead);
		SetCloth(Cloth.Slot.BACK, equippedBack);
		SetCloth(Cloth.Slot.UPPER, equippedUpper);
		SetCloth(Cloth.Slot.HANDS, equippedHands);
		SetCloth(Cloth.Slot.LOWER, equippedLower);
		SetCloth(Cloth.Slot.FOOT, equippedFoot);
	}

	/// <summary>
	/// Shows the child named pID, hides the slot's other items and records pID as the slot's
	/// equipped item; null clears the slot.
	/// </summary>
	public void SetCloth(Cloth.Slot pSlot, string pID) {
		foreach(Cloth cloth in Globals.arrCloth)
			if(cloth.slot == pSlot)
				transform.FindChild(cloth.id).gameObject.SetActive(cloth.id == pID);
		
		switch(pSlot) {
			case Cloth.Slot.HEAD: equippedHead = pID; break;
			case Cloth.Slot.BACK: equippedBack = pID; break;
			case Cloth.Slot.UPPER: equippedUpper = pID; break;
			case Cloth.Slot.HANDS: equippedHands = pID; break;
			case Cloth.Slot.LOWER: equippedLower = pID; break;
			case Cloth.Slot.FOOT: equippedFoot = pID; break;
		}
	}
}
