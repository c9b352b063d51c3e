/*
 * Home menu: Start logs the screen view. Each button handler logs an analytics event and plays a
 * sound effect. It then opens the map, opens the store, opens the store listing for rating, or
 * only writes a debug line.
 */
using UnityEngine;

public class HomeScreenPanel : BaseMenu
{
	void  Start ()
	{
        UniversalAnalytics.LogScreenView("HomeScreen");
	}
	
	public void  PlayButtonHandler ()
	{
        UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Play", 0);
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Shimmer, false);
		// Star particles are emitted at the panel's position just before the map screen is pushed.
		Singleton<EmitParticles>.Instance.EmitStarParticles (transform.position);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.MapScreenPanel);
	}

	public void  StoreButtonHandler ()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Tap, false);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.StorePanel);
	}
	
	public void  RateUsButtonYesHandler ()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_NETWORKING, Constants.GA_ACTION_TYPE_SHARE, "Rate", 0);
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Tap, false);
		// Opens the game's store listing through a market URI so the user can rate it.
		Application.OpenURL ("market://details?id=com.example.potterygame");
	}

	public void  MoreFunButtonHandler ()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_NETWORKING, Constants.GA_ACTION_TYPE_SHARE, "MoreFun", 0);
		SoundManager.Instance.PlaySFXClip (SoundManager.SoundClipName.Tap, false);
		Debug.Log ("MoreFun Clicked");
	}	
}
