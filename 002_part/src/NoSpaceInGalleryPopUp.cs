/// <summary>
/// Its single OK button pops the menu stack back to the map screen.
/// </summary>
public class NoSpaceInGalleryPopUp : BaseMenu
{
	public void OnOkButtonClicked()
	{
		Singleton<MenuManager>.Instance.PopMenuToState (GameManager.GameState.MapScreenPanel);
	}
}
