/*
 * Kneading step screen. Start requests an ad and logs the screen view. It then copies the player's
 * score into the label tagged ScoreLabel and, if dough was already made, plays a pop-up sound and
 * shows the discard-dough prompt. The handlers move to the map, the pot-making step or the store,
 * or restart kneading. OnDisable stops the shared sound-effect source, so a clip started here does
 * not keep playing on the next screen.
 */
using UnityEngine;

public class KneadingScreenPanel : BaseMenu
{
	public GameObject DiscardDoughPopUp;

	void Start()
	{
        ConsoliAds.Instance.ShowAd(1);
        Debug.Log("AdMob Called");
		UniversalAnalytics.LogScreenView ("Pot Kneading");
		UILabel scoreLabel = GameObject.FindGameObjectWithTag ("ScoreLabel").GetComponent<UILabel> ();
		if(scoreLabel != null)
		{
			scoreLabel.text = "" + Singleton<GameManager> .Instance.player.score;
		}

		// The prompt appears only when the flag is set and a popup object is assigned.
		if (GameConstants.Instance.Dough_Already_Made && DiscardDoughPopUp != null) {
			SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.PopUp, false);
			DiscardDoughPopUp.SetActive(true);
		}
	}

	void OnDisable()
	{
		SoundManager.Instance.StopAudioSource (SoundManager.Instance.sfxAudioSource);
	}

	public void  MapButtonHandler ()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Level Selection", 0);
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Tap, false);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.MapScreenPanel);
	}
	
	public void ReplayButtonHandler ()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Kneading Scene Replay", 0);
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Tap, false);
		// Cleared before returning to this state, so the discard prompt stays hidden on the
		// restarted screen.
		GameConstants.Instance.Dough_Already_Made = false;
		Singleton<MenuManager>.Instance.PopMenuToState (GameManager.GameState.KneadingScreenPanel);
	}
	
	public void OnDoughDoneButtonClicked ()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Pot Making", 0);
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Tap, false);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.PotMakingPanel);
	}

	public void OnHandsButtonClicked(GameObject handsPanel, GameObject handsButton)
	{
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Tap, false);
		handsPanel.SetActive(true);
		// Stopping the tween and disabling the collider leave the button still and unclickable
		// once the hands panel is open.
		handsButton.GetComponent<TweenScale>().enabled = false;
        handsButton.collider.enabled = false;
	}

	public void OnCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.PopUp, false);

		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.StorePanel);
	}
}
