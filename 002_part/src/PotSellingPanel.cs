/*
 * Runs the pot-selling screen. Start shows an ad, resets the GameManager selection (pot and
 * pattern to 50, colour to 0) and zeroes potValue; Done then shows the pot that was selected in
 * the gallery. The sell button prices that pot through GameManager.CalculatePotValue and opens a
 * confirmation. Yes pays potValue to the player, updates that gallery slot through
 * UpdateGallerySlot and returns to the map, so the sell button has to run before Yes. Slot
 * purchases use the same confirm-then-buy flow as the painting screen.
 */
using UnityEngine;

public class PotSellingPanel : BaseMenu {

	public GameObject potGalleryWindow;
	public GameObject potSellingConfirmationPopUp;
	public GameObject slotPurchasePopUp;
	public GameObject NotEnoughCoinsPopUp;
	public UILabel purchaseSlotLabel;

	public UITexture potTexture;
	public UITexture potPatternTexture;
	public UILabel potCostLabel;

	/// <summary>
	/// Price shown in the confirmation and paid by OnYesButtonClicked; it stays 0 until
	/// OnPotSellButtonClicked computes it.
	/// </summary>
	private int potValue;
	public CeramicPot selectedSlot;
	
	void Start () {
		ConsoliAds.Instance.ShowAd(1);
		Debug.Log("Chartboost Called");

		UniversalAnalytics.LogScreenView("Pot Selling");

		GameManager.Instance.selectedPotId = 50;
		GameManager.Instance.selectedPotPatternId = 50;
		GameManager.Instance.selectedPotColorId = 0;

		potValue = 0;
		
		UILabel label = GameObject.FindGameObjectWithTag("ScoreLabel").GetComponent<UILabel>();
		if(label != null)
		{
			label.text = "" + GameManager.Instance.player.score;
		}
	}
	
	public void PurchaseSlot(CeramicPot slot)
	{
		selectedSlot = slot;
		purchaseSlotLabel.text = "Do You Want To Purchae This Slot For " + slot.coin_price + " Coins ?";
		slotPurchasePopUp.SetActive(true);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
	}
	
	public void OnCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
		MenuManager.Instance.PushMenu(GameManager.GameState.StorePanel);
	}

	public void OnSlotPurchaseNoButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		selectedSlot = null;
		slotPurchasePopUp.SetActive(false);
	}

	public void OnSlotPurchaseYesButtonClicked()
	{
		if(selectedSlot != null)
		{
			// Buying goes through GameManager.PurchasePot. If it fails, the slot stays selected
			// and the not-enough-coins popup replaces the confirmation.
			bool _isPurchased = GameManager.Instance.PurchasePot(selectedSlot);
			if(_isPurchased)
			{
				slotPurchasePopUp.SetActive(false);
				selectedSlot = null;
			}
			else
			{
				SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
				NotEnoughCoinsPopUp.SetActive(true);
				slotPurchasePopUp.SetActive(false);
			}
		}
	}


	public void OnGetCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
		NotEnoughCoinsPopUp.SetActive(false);
		MenuManager.Instance.PushMenu(GameManager.GameState.StorePanel);
	}


	public void OnDoneButtonClicked()
	{
		if(GameManager.Instance.selectedPotId != 50)
		{
			potTexture.mainTexture = Resources.Load<Texture>("PaintedPots/Pot" + GameManager.Instance.selectedPotId);

			// With pattern 50 no pattern is loaded, and potPatternTexture keeps whatever texture
			// it already had.
			if(GameManager.Instance.selectedPotPatternId != 50)
			{
				potPatternTexture.mainTexture = Resources.Load<Texture>("PotPatterns/Pot" + GameManager.Instance.selectedPotId + "/Pattern-" + GameManager.Instance.selectedPotPatternId);
			}
			
			potTexture.MakePixelPerfect();
			potPatternTexture.MakePixelPerfect();
			
			// The tint comes straight from GameManager.Instance.selectedPotColor; this panel keeps
			// no colour of its own.
			potTexture.color = GameManager.Instance.selectedPotColor;
			potGalleryWindow.SetActive(false);
		}
		else
		{
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		}
	}
	
	public void OnMapButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Loose);
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}
	
	public void OnPotSellButtonClicked()
	{
		// Nothing happens while no pot is selected (id 50) or the cost label is missing.
		if(potCostLabel != null && GameManager.Instance.selectedPotId != 50)
		{
			potValue = GameManager.Instance.CalculatePotValue(GameManager.Instance.selectedPotId, GameManager.Instance.selectedPotPatternId, GameManager.Instance.selectedPotColorId);
			potCostLabel.text = potValue + " Coins";
			// Resetting the TweenScale before playing it forward restarts the popup's scale
			// animation from its first frame each time the popup opens.
			TweenScale _tweenScale = potSellingConfirmationPopUp.GetComponent<TweenScale>();
			_tweenScale.ResetToBeginning();
			_tweenScale.PlayForward();
			
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
			potSellingConfirmationPopUp.SetActive(true);
		}
	}
	
	public void OnYesButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Level Selection", 0);
		// Pays out the value computed when the sell popup opened; if Yes runs without that step,
		// potValue is still the 0 set in Start.
		GameManager.Instance.player.UpdatePlayerScore(potValue);
		
		// Update the Game Database for Gallery
		GameManager.Instance.UpdateGallerySlot( (int.Parse(GameManager.Instance.selectedPotObject.id)) - 1);

		// Play Effects
		potSellingConfirmationPopUp.SetActive(false);
		// The effects fire before popping to the map, and the stars are placed at the confirmation
		// popup's position even though it has just been hidden.
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Shimmer);
		EmitParticles.Instance.EmitStarParticles(potSellingConfirmationPopUp.transform.position);
		
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}
	
	public void OnNoButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Level Selection", 0);
		// Declining the sale also leaves this panel, returning to the map rather than to the
		// gallery.
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Loose);
		potSellingConfirmationPopUp.SetActive(false);
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}
	
	public void OnCrossButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Level Selection", 0);
		GameManager.Instance.selectedPotId = 50;
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Loose);
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}
}
