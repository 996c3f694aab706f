using UnityEngine;

public class ClothController : MonoBehaviour
{
	public static string equippedHead, equippedBack, equippedUpper, equippedHands, equippedLower, equippedFoot;

	public GameController gameController;
	public MainMenuController mainMenuController;

	public static void Load() {
	}

	public void SetAll() {
	}

	public void SetCloth(Cloth.Slot pSlot, string pID) {
	}
}
