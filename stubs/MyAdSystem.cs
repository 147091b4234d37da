// Stand-in for the ad service: there is no ad network here, so a request is only logged.
public static class MyAdSystem
{
	public static void Request_Interstitial()
	{
		UnityEngine.Debug.Log("ad stand-in: interstitial requested, none shown");
	}
}
