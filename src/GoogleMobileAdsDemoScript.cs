using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows and hides the ads. ShowAdmob shows the banner and, when one is loaded, the interstitial,
/// then loads the next interstitial. The last awakened instance is ref_GoogleMobileAd.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public static GoogleMobileAdsDemoScript ref_GoogleMobileAd;

	public string bannerAdUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public string interstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	BannerView bannerView;
	InterstitialAd interstitial;

	void Awake()
	{
		ref_GoogleMobileAd = this;
		bannerView = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
		interstitial = new InterstitialAd(interstitialAdUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowAdmob()
	{
		bannerView.Show();
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void HideAdmobBanner()
	{
		bannerView.Hide();
	}
}
