// Stand-ins for the analytics service (AGameUtils) and the ad service (MoPubAds): they only log
// what they were asked. Ads count as not removed unless the preference under _RemoveAdPrefs says so.
using UnityEngine;

public class AGameUtils {
	public static void initAnalytics() { Debug.Log("AGameUtils.initAnalytics"); }
}

public class MoPubAds {
	public const string _RemoveAdPrefs = "RemoveAds";

	public static void hideBanner() { Debug.Log("MoPubAds.hideBanner"); }
}
