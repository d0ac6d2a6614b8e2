/// <summary>
/// Keys that several scenes share.
/// </summary>
public class GameConstants {
	// The PlayerPrefs key of the remove-ads flag: 1 once ads are removed.
	public const string remove_Ads_Preference_Tag = "remove_ads";
}
