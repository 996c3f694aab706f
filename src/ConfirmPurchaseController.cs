/*
 * Confirmation dialog for buying either a powerup or a piece of cloth with normal or premium
 * coins. A Show overload stores the item and the currency, shows the matching price and icon, and
 * makes only the matching coin sprite visible. On Yes, the stored item is sent to
 * ConnectionController for purchase and the dialog closes.
 */
using UnityEngine;

public class ConfirmPurchaseController : BaseMenu
{
	public UISprite sprIcon;
	public UISprite sprPremiumCoin;
	public UISprite sprNormalCoin;
	public UILabel fntPrice;
	
	/// <summary>
	/// At most one of puInfo and cloth is non-null at a time, because each Show overload clears the
	/// other. OnClickYes relies on this to make a single purchase.
	/// </summary>
	private PowerupInfo puInfo;
	private Cloth cloth;
	private CoinsController.Currency currency;
	
	/// <summary>
	/// This overload opens the dialog at once without running the base tweens.
	/// </summary>
	public void Show (PowerupInfo pPuInfo, CoinsController.Currency pCurrency) 
	{
		gameObject.SetActive(true);
		bShowing = true;
		cloth = null;
		
		puInfo 	 = pPuInfo;
		currency = pCurrency;
		
		// The currency picks which price field is shown. For example, NormalCoins shows
		// normalCoinPrice next to the normal coin sprite.
		switch (pCurrency) {
		case CoinsController.Currency.NormalCoins: 
			fntPrice.text = puInfo.normalCoinPrice.ToString();
			sprIcon.spriteName = puInfo.sprite;
			sprPremiumCoin.gameObject.SetActive(false);
			sprNormalCoin.gameObject.SetActive(true);
			
			break;
			
			case CoinsController.Currency.PremiunCoins: 
			fntPrice.text = puInfo.premiumCoinPrice.ToString();
			sprIcon.spriteName = puInfo.sprite;
			sprPremiumCoin.gameObject.SetActive(true);
			sprNormalCoin.gameObject.SetActive(false);
			
			break;
		}	
	}
	
	public void Show (Cloth pCloth, CoinsController.Currency pCurrency) 
	{
		gameObject.SetActive(true);
		bShowing = true;
		cloth 	 = pCloth;
		puInfo   = null;
		currency = pCurrency;
		
		switch (pCurrency) {
		case CoinsController.Currency.NormalCoins: 
			fntPrice.text = pCloth.normalCoinPrice.ToString();
			sprIcon.spriteName = pCloth.sprite;
			sprPremiumCoin.gameObject.SetActive(false);
			sprNormalCoin.gameObject.SetActive(true);
			
			break;
			
			case CoinsController.Currency.PremiunCoins: 
			fntPrice.text = pCloth.premiumCoinPrice.ToString();
			sprIcon.spriteName = pCloth.sprite;
			sprPremiumCoin.gameObject.SetActive(true);
			sprNormalCoin.gameObject.SetActive(false);
			
			break;
		}
	}
	
	/// <summary>
	/// Replaces the animated base Hide with an instant deactivation and drops the stored item, so a
	/// later Yes cannot buy a stale item.
	/// </summary>
	public override void Hide () {
		cloth   = null;
		puInfo  = null;
		bShowing = false;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Both checks run, but only one field can be set. If neither is set, the dialog just closes.
	/// </summary>
	public void OnClickYes () {
		if (cloth != null) {
			ConnectionController.instance.BuyItem(cloth, currency);
		}
			
		if (puInfo != null) {
			ConnectionController.instance.BuyPowerup(puInfo, currency);
		}
		
		Hide();
	}
	
	public void OnClickNo () {
		Hide();
	}
}
