/*
 * Runs the pot-making screen, where the player picks a pot shape once dough exists. Start shows
 * one popup chosen from the GameConstants flags Dough_Already_Made and Pot_Already_Made. Tapping
 * an unlocked pot, or pressing Go for the pot at currentPotNumber, stores its id in
 * GameConstants.Instance.Selected_Pot_ID and reveals the matching entry of pots. Tapping a locked
 * pot keeps it in selectedPot and opens a purchase confirmation whose Yes handler buys it through
 * GameManager. Proceed marks the pot made, clears the dough flag and pushes the firing panel,
 * which reads both the flag and the stored id.
 */
using UnityEngine;

public class PotMakingPanel : BaseMenu {

	public GameObject[] pots;
	public GameObject MakeDoughFirstPopUp;
	public GameObject PotAlreadyMadePopUp;
	public GameObject PurchaseConfirmationPopUp;
	public GameObject NotEnoughCoinsPopUp;
	public GameObject SelectPotPopUp;
	/// <summary>
	/// One-based position into scrollViewPots used by OnGoButtonClicked; the default 1 selects
	/// scrollViewPots[0].
	/// </summary>
	public static int currentPotNumber = 1;
	/// <summary>
	/// Locked pot awaiting the purchase confirmation; set when the popup opens and cleared by No.
	/// </summary>
	public LockUnlockItem selectedPot;
	public LockUnlockItem[] scrollViewPots;

	public UILabel purchasePotLabel;
	
	// Use this for initialization
	void Start () {
		UniversalAnalytics.LogScreenView("Pot Making");

		UILabel label = GameObject.FindGameObjectWithTag("ScoreLabel").GetComponent<UILabel>();
		if(label != null)
		{
			label.text = "" + GameManager.Instance.player.score; 
		}
		
		// If dough is missing, MakeDoughFirstPopUp is shown. If dough exists and a pot is already
		// made, PotAlreadyMadePopUp is shown. Otherwise the pot selection popup opens.
		if(GameConstants.Instance.Dough_Already_Made)
		{
			if(GameConstants.Instance.Pot_Already_Made)
			{
				if (PotAlreadyMadePopUp != null)
				{
					SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
					PotAlreadyMadePopUp.SetActive(true);
				}
			}
			else
			{
				if(SelectPotPopUp != null)
				{
					SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
					SelectPotPopUp.SetActive(true);
				}
			}
			
		}
		else
		{
			if (MakeDoughFirstPopUp != null)
			{
				SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
				MakeDoughFirstPopUp.SetActive(true);
			}
		}
	}

	public void OnMakeDoughOkButtonClicked()
	{
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}

	public void OnDiscardButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		// Clearing the flag means the already-made branch in Start is no longer taken the next
		// time this panel starts.
		GameConstants.Instance.Pot_Already_Made = false;
		
		PlayerPrefs.Save();
		MenuManager.Instance.PopMenuToState(GameManager.GameState.PotMakingPanel);
	}

	public void OnMapButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Level Selection", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}

	public void OnSelectedPotClicked(LockUnlockItem selectedPot)
	{
		if (selectedPot.isLocked)
		{
			this.selectedPot = selectedPot;
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
			PurchaseConfirmationPopUp.SetActive(true);

			purchasePotLabel.text = "Do You Want To Purchae This Pots For " + selectedPot.coin_price + " Coins ?";
		}
		else
		{
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
			SelectPotPopUp.SetActive(false);
			// The item id is a string: "2" becomes Selected_Pot_ID 2 and reveals pots[1]. Ids must
			// therefore parse as integers from 1 to pots.Length, or int.Parse or the array index
			// throws.
			GameConstants.Instance.Selected_Pot_ID = int.Parse(selectedPot.id);
			
			PlayerPrefs.Save();
			pots[(int.Parse(selectedPot.id)) - 1].SetActive(true);
		}
	}


	
	public void OnConfirmPurchaseYesButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		// The pot is selected only when PurchaseItem reports success. Otherwise the
		// not-enough-coins popup replaces the confirmation, and selectedPot stays set.
		bool _isPurchased = GameManager.Instance.PurchaseItem(selectedPot);
		if(_isPurchased)
		{
			SelectPotPopUp.SetActive(false);
			PurchaseConfirmationPopUp.SetActive(false);
			GameConstants.Instance.Selected_Pot_ID = int.Parse(selectedPot.id);
			
			PlayerPrefs.Save();
			pots[(int.Parse(selectedPot.id)) - 1].SetActive(true);
		}
		else
		{
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
			NotEnoughCoinsPopUp.SetActive(true);
			PurchaseConfirmationPopUp.SetActive(false);
		}
	}
	
	public void OnConfirmPurchaseNoButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		selectedPot = null;
		PurchaseConfirmationPopUp.SetActive(false);
	}

	public void OnGetCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		NotEnoughCoinsPopUp.SetActive(false);
		MenuManager.Instance.PushMenu(GameManager.GameState.StorePanel);
	}
	
	public void OnProceedButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Pot Firing", 0);
		
		EmitParticles.Instance.EmitStarParticles(transform.position);
		// Pot_Already_Made is set before the push because the firing panel's Start checks it to
		// decide whether to show its no-pot popup.
		GameConstants.Instance.Pot_Already_Made = true;
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.GoFrying);
		GameConstants.Instance.Dough_Already_Made = false;
		MenuManager.Instance.PushMenu(GameManager.GameState.PotBakingPanel);
	}

	public void OnGoButtonClicked()
	{
		// With currentPotNumber 1 this reads scrollViewPots[0]; both branches then behave as in
		// OnSelectedPotClicked.
		LockUnlockItem _lockUnlockItem = scrollViewPots[currentPotNumber - 1].GetComponent<LockUnlockItem>();
		if (_lockUnlockItem.isLocked)
		{
			selectedPot = _lockUnlockItem;
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
			PurchaseConfirmationPopUp.SetActive(true);
			
			purchasePotLabel.text = "Do You Want To Purchae This Pots For " + _lockUnlockItem.coin_price + " Coins ?";
		}
		else
		{
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
			SelectPotPopUp.SetActive(false);
			GameConstants.Instance.Selected_Pot_ID = int.Parse(_lockUnlockItem.id);
			
			PlayerPrefs.Save();
			pots[(int.Parse(_lockUnlockItem.id)) - 1].SetActive(true);
		}
	}

	public void OnCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
		MenuManager.Instance.PushMenu(GameManager.GameState.StorePanel);
	}
}
