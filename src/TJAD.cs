/// <summary>
/// Ad entry points for the game. Once ads are removed (PrefData.IsNoAD), banners and
/// interstitials no longer show; rewarded videos still do.
/// </summary>
public static class TJAD
{
	#region Function

	public static void RewardAD(CallBackInfo cbi, string id)
	{
		TJAvidly.ShowRewardVideo(cbi, id);
	}

	public static void InsertAD(CallBackInfo cbi, string id)
	{
		if (PrefData.IsNoAD())
		{
			if (cbi != null)
			{
				cbi.Run(CallBackManager.ADResult.没有广告);
			}
			return;
		}
		TJAvidly.ShowInterstitial(cbi, id);
	}

	/// <summary>
	/// Goes through the placement's BannerAbt config, which may hide and show the banner again. A
	/// show request after ads are removed hides it instead.
	/// </summary>
	public static void BannerAD(bool show, string id)
	{
		NormetiaAbtConfig<BannerAbt>.Get(id).CheckAndShow(show && !PrefData.IsNoAD());
	}

	#endregion
}
