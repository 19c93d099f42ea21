// Stand-in for the ConsoliAds ad service: a request is logged and no ad is shown.
public class ConsoliAds
{
	public static ConsoliAds Instance { get; } = new ConsoliAds();

	public void ShowInterstitial(int placement)
	{
		UnityEngine.Debug.Log("ConsoliAds: interstitial " + placement + " requested, none shown");
	}
}
