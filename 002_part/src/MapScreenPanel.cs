/*
 * Level selection screen. Start logs the view and shows the player's score. Two seconds later it
 * plays a random level animation, and each play schedules the next one two seconds on until
 * OnDisable cancels the chain. Level buttons pass a name string and push the matching step panel,
 * from kneading through selling, after logging which step was chosen. The other buttons reload the
 * map or open the store.
 */
using UnityEngine;

public class MapScreenPanel : BaseMenu
{
    public Animation[] levelAnimations;

    void Start()
	{
		UniversalAnalytics.LogScreenView("Level Selection");
		UILabel scoreLabel = GameObject.FindGameObjectWithTag ("ScoreLabel").GetComponent<UILabel> ();
		if(scoreLabel != null)
		{
			scoreLabel.text = "" + Singleton<GameManager> .Instance.player.score;
		}
        this.Invoke("PlayRandomAnimation", 2.0f);
    }

    void PlayRandomAnimation()
    {
        // The integer overload of Random.Range excludes the upper bound, so with 5 animations the
        // index runs from 0 to 4.
        int randomIndex = Random.Range(0, this.levelAnimations.Length);
        this.levelAnimations[randomIndex].Play();

        // Rescheduling itself makes a repeating two-second loop that only CancelInvoke stops.
        this.Invoke("PlayRandomAnimation", 2.0f);
    }

    void OnDisable()
    {
        this.CancelInvoke("PlayRandomAnimation");
    }

	public void  LevelButtonClicked (string LevelNumber)
	{
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Tap, false);
		// Checks run in order and the first substring match wins: "Level03" pushes PotBakingPanel.
		// A name that matches none only plays the tap sound.
		if (LevelNumber.Contains ("Level01")) {
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Pot Kneading", 0);
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.KneadingScreenPanel);
		}
		else if (LevelNumber.Contains ("Level02")) {
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Pot Making", 0);
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.PotMakingPanel);
		}	
		else if (LevelNumber.Contains ("Level03")) {
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Pot Firing", 0);
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.PotBakingPanel);
		}	
		else if (LevelNumber.Contains ("Level04")) {
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Pot Painting", 0);
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.PotPaintingPanel);
		}	
		else if (LevelNumber.Contains ("Level05")) {
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Pot Selling", 0);
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.PotSellingPanel);
		}
	}

	public void ReplayButtonClicked ()
	{
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Tap, false);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.MapScreenPanel);
	}

	public void OnCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.PopUp, false);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.StorePanel);
	}
}
