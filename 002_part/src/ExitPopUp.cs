/*
 * Quit confirmation: Yes logs an analytics event and quits the application, and No pops this menu
 * off the stack.
 */
using UnityEngine;

public class ExitPopUp : BaseMenu
{
	public void OnYesButtonClicked()
	{
        UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "App X_Quit", 0);
		Application.Quit ();
	}
	
	public void OnNoButtonClicked()
	{
		Singleton<MenuManager>.Instance.PopMenu ();
	}
}
