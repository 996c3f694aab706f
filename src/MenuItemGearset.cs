/*
 * Shop entry for one piece of clothing. SetButtons compares the player's coin balances with the
 * item's prices, tints each buy button and records whether it is affordable. The click handlers
 * send a logged-out player to the login prompt, and otherwise open the purchase confirmation only
 * for an affordable currency. SetOwned swaps the buy buttons for an owned marker.
 */
using UnityEngine;

public class MenuItemGearset : MonoBehaviour
{
	public Cloth cloth;

	public UILabel fntName;
	public UILabel fntDescription;
	public UILabel fntPriceNormal;
	public UILabel fntPricePremium;
	public UISprite sprIcon;
	public GameObject btnBuyPremium;
	public GameObject btnBuyCoin;
	public GameObject goOwned;
	public UISprite sprPremium;
	public UISprite sprNormal;
	public UIButtonScale btnScalePremium;
	public UIButtonScale btnScaleNormal;

	/// <summary>
	/// Set by SetButtons; until it runs both stay false, so the clicks open no confirmation.
	/// </summary>
	private bool bHasNormal = false;
	private bool bHasPremium = false;

	public MainMenuController mainMenuController;

	public void OnClickBuyNormalCoin()
	{
		// A null myInfo is treated as not logged in.
		if(FacebookController.instance.myInfo == null)
		{
			mainMenuController.mustLoginController.Show();
		}
		else
		{
			if(bHasNormal)
			{
				mainMenuController.confirmPurchaseController.Show(cloth, CoinsController.Currency.NormalCoins);
			}
		}
	}
	
	public void OnClickBuyPremiumCoin()
	{
		if(FacebookController.instance.myInfo == null)
		{
			mainMenuController.mustLoginController.Show();
		}
		else
		{
			if(bHasPremium)
			{
				mainMenuController.confirmPurchaseController.Show(cloth, CoinsController.Currency.PremiunCoins);
			}
		}
	}
	
	public void OnClickBuyPlayPhoneCoin()
	{

	}

	public void SetOwned()
	{
		if(cloth.owned)
		{
			btnBuyPremium.SetActive(false);
			btnBuyCoin.SetActive(false);
			goOwned.SetActive(true);
		}
		else
		{
			btnBuyPremium.SetActive(true);
			btnBuyCoin.SetActive(true);
			goOwned.SetActive(false);
		}
	}

	public void SetButtons()
	{
		// A balance equal to or above the price counts as affordable; 10 coins buys a 10-coin
		// item.
		if(CoinsController.instance.premiumCoins >= cloth.premiumCoinPrice)
		{
			sprPremium.color = new Color(0.23137255f, 0.9098039f, 0.20784314f);
			bHasPremium = true;
			btnScalePremium.enabled = true;
			btnScalePremium.transform.localScale = Vector3.one;
		}
		else
		{
			// Unaffordable buttons are greyed and their scale effect turned off. Scale is reset to
			// one in both branches, so a button disabled while scaled returns to normal size.
			sprPremium.color = new Color(0.61960787f, 0.61960787f, 0.61960787f);
			bHasPremium = false;
			btnScalePremium.enabled = false;
			btnScalePremium.transform.localScale = Vector3.one;
		}

		if(CoinsController.instance.normalCoins >= cloth.normalCoinPrice)
		{
			sprNormal.color = new Color(0.19607843f, 0.56078434f, 0.9843137f);
			bHasNormal = true;
			btnScaleNormal.enabled = true;
			btnScaleNormal.transform.localScale = Vector3.one;
		}
		else
		{
			sprNormal.color = new Color(0.61960787f, 0.61960787f, 0.61960787f);
			bHasNormal = false;
			btnScaleNormal.enabled = false;
			btnScaleNormal.transform.localScale = Vector3.one;
		}
	}
}
