/// <summary>
/// Store ids for Android.
/// </summary>
public class AdNetworkID_Android {
	// The store's public key for in-app billing; it is not part of the scripts, so it stays empty.
	public const string INAPP_ID = "";
	public const string IAP_REMOVE_ADS = "bps3d_remove_ads";
}
