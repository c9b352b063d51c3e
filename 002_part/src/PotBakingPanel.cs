/*
 * Sets up the pot-firing screen from state left by the pot-making screen. If GameConstants says no
 * pot has been made, it shows NoPotPopUp. If GameManager reports no free gallery slot, it pushes
 * the no-space popup. Otherwise it loads the four firing-stage textures for
 * GameConstants.Instance.Selected_Pot_ID. The button handlers log an analytics event, play a sound
 * and move through MenuManager, either pushing the store or painting panel on top or popping back
 * to the map or to this panel.
 */
using UnityEngine;

public class PotBakingPanel : BaseMenu {

	public UITexture rawPot;
	public UITexture bakedPot;
	public UITexture crackedPot;
	public UITexture brokenPot;
	public GameObject NoPotPopUp;

	// Use this for initialization
	void Start () {
		UniversalAnalytics.LogScreenView("Pot Firing");

		UILabel label = GameObject.FindGameObjectWithTag("ScoreLabel").GetComponent<UILabel>();
		if(label != null)
		{
			label.text = "" + GameManager.Instance.player.score;
		}

		if(!GameConstants.Instance.Pot_Already_Made)
		{
			if (NoPotPopUp != null)
			{
				SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
				NoPotPopUp.SetActive(true);
			}
		}
		else
		{
			if(!GameManager.Instance.CheckForAvailableSlot())
			{
				SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
				MenuManager.Instance.PushMenu(GameManager.GameState.NoSpaceInGalleryPopUp);
			}
			else
			{
				// The pot id is spliced into four differently named resource paths; for id 3 they
				// are RawPots/Pot3, BakedPots/Pot-3, BurntCrackedPots/Cracked-Pot-3 and
				// BurntCrackedPots/Broken-Pot-3.
				int potId = GameConstants.Instance.Selected_Pot_ID;
				rawPot.mainTexture = Resources.Load<Texture>("RawPots/Pot" + potId);
				bakedPot.mainTexture = Resources.Load<Texture>("BakedPots/Pot-" + potId);
				crackedPot.mainTexture = Resources.Load<Texture>("BurntCrackedPots/Cracked-Pot-" + potId);
				brokenPot.mainTexture = Resources.Load<Texture>("BurntCrackedPots/Broken-Pot-" + potId);

				// MakePixelPerfect resizes each widget to the texture it now holds, so these calls
				// have to follow the loads above.
				rawPot.MakePixelPerfect();
				bakedPot.MakePixelPerfect();
				crackedPot.MakePixelPerfect();
				brokenPot.MakePixelPerfect();
			}
		}
	}

	public void OnCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
		MenuManager.Instance.PushMenu(GameManager.GameState.StorePanel);
	}

	public void OnDiscardButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Pot Firing Restart", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Loose);
		// Popping to this panel's own state takes the menu stack back to the firing screen for the
		// restart logged above.
		MenuManager.Instance.PopMenuToState(GameManager.GameState.PotBakingPanel);
	}
	public void OnMapButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Level Selection", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Loose);
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}
	public void OnProceedPaintingButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Pot Painting", 0);
	
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		MenuManager.Instance.PushMenu(GameManager.GameState.PotPaintingPanel);
	}

}
