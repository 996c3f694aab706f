/*
 * Shop entry for one power-up, working the same way as the clothing entry. SetButtons checks the
 * coin balances against the power-up's prices and records whether each currency is affordable. The
 * buy handlers require that before opening the purchase confirmation for a logged-in player, and
 * send logged-out players to the login prompt instead.
 */
using UnityEngine;

public class MenuItemPowerUp : MonoBehaviour
{
	public PowerupInfo powerupInfo;

	public UILabel fntName;
	public UILabel fntDescription;
	public UILabel fntPriceNormal;
	public UILabel fntPricePremium;
	public UILabel fntAmount;
	public UISprite sprIcon;

	public UISprite sprPremium;
	public UISprite sprNormal;
	public UIButtonScale btnScalePremium;
	public UIButtonScale btnScaleNormal;

	public MainMenuController mainMenuController;

	/// <summary>
	/// Only SetButtons sets these; before it runs, no purchase can be confirmed.
	/// </summary>
	private bool bHasNormal = false;
	private bool bHasPremium = false;

	public void OnClickBuyNormalCoin()
	{
		if(FacebookController.instance.myInfo == null)
		{
			mainMenuController.mustLoginController.Show();
		}
		else
		{
			if(bHasNormal)
			{
				mainMenuController.confirmPurchaseController.Show(powerupInfo, CoinsController.Currency.NormalCoins);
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
				mainMenuController.confirmPurchaseController.Show(powerupInfo, CoinsController.Currency.PremiunCoins);
			}
		}
	}

	public void OnClickBuyPlayPhoneCoin()
	{
		
	}

	public void SetButtons()
	{
		// A balance equal to the price counts as affordable, so 5 premium coins buys an item
		// priced at 5.
		if(CoinsController.instance.premiumCoins >= powerupInfo.premiumCoinPrice)
		{
			sprPremium.color = new Color(0.23137255f, 0.9098039f, 0.20784314f);
			bHasPremium = true;
			btnScalePremium.enabled = true;
			btnScalePremium.transform.localScale = Vector3.one;
		}
		else
		{
			// The grey tint and disabled scale effect mark this option as unavailable. The scale
			// is reset in either case.
			sprPremium.color = new Color(0.61960787f, 0.61960787f, 0.61960787f);
			bHasPremium = false;
			btnScalePremium.enabled = false;
			btnScalePremium.transform.localScale = Vector3.one;
		}
		
		// The two currencies are judged separately, so one button can be active while the other is
		// grey.
		if(CoinsController.instance.normalCoins >= powerupInfo.normalCoinPrice)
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
