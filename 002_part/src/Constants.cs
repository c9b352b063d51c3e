/// <summary>
/// Analytics categories and actions.
/// </summary>
public class Constants
{
    /// <summary>
    /// Category names; being const, each value is compiled into every caller, so a changed string
    /// reaches callers only once they are rebuilt.
    /// </summary>
    public const string GA_CATEGORY_TYPE_GAMEPLAY = "Gameplay";
    public const string GA_CATEGORY_TYPE_INAPP = "InApp";
    public const string GA_CATEGORY_TYPE_NETWORKING = "Networking";

    public const string GA_ACTION_TYPE_BUTTON = "Button";
    public const string GA_ACTION_TYPE_SELECTION = "Selection";
    public const string GA_ACTION_TYPE_INAPP_STORE = "Store";
    public const string GA_ACTION_TYPE_SHARE = "Share";
}
