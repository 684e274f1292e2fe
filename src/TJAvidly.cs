using UnityEngine;
using System.Collections.Generic;

public class TJAvidly : MonoBehaviour
{
	#region Inner Function

	static AndroidJavaClass AJC = null;

	/// <summary>
	/// Keys of rewarded videos that have granted their reward. A video that closes without being
	/// listed here reports 不发奖励.
	/// </summary>
	static readonly HashSet<string> Rewarded = new HashSet<string> ();

	#endregion

	#region Init

	void Awake()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.Android:
			AJC = new AndroidJavaClass ("com.tj.sdk.TJAvidly");
			break;
		}
	}

	#endregion

	#region Function

	/// <summary>
	/// The A/B config of a placement as JSON text, empty when there is none.
	/// </summary>
	public static string GetAbtConfig(string id)
	{
		return AJC.CallStatic<string> ("GetAbtConfig", id);
	}

	public static void ShowBanner(bool show, string id, bool top)
	{
		AJC.CallStatic ("ShowBanner", show, id, top);
	}

	public static void ShowRewardVideo(CallBackInfo cbi, string id)
	{
		// The key from CallBackManager.Set comes back as the first field of each result.
		AJC.CallStatic ("ShowRewardVideo", id, CallBackManager.Set(cbi));
	}

	public static void ShowInterstitial(CallBackInfo cbi, string id)
	{
		AJC.CallStatic ("ShowInterstitial", id, CallBackManager.Set(cbi));
	}

	public void TJAvidly_OnRewardVideoResult(string param)
	{
		Debug.Log ("TJAvidly_OnRewardVideoResult = " + param);
		// Lines take the form "key|event". The callback set is kept until the video closes or
		// turns out to be missing, so the events before that read it without removing it.
		string[] array = param.Split ('|');
		string key = array [0];
		switch (array [1]) 
		{
			case "onStart":
			CallBackManager.Get(key, false).Run(CallBackManager.ADResult.开始展示);
			break;

			case "onClick":
			CallBackManager.Get(key, false).Run(CallBackManager.ADResult.点击);
			break;

			case "onComplete":
			CallBackManager.Get(key, false).Run(CallBackManager.ADResult.展示结束);
			break;

			case "onReward":
			Rewarded.Add(key);
			CallBackManager.Get(key, false).Run(CallBackManager.ADResult.发放奖励);
			break;

			case "onClose":
			CallBackInfo cbi = CallBackManager.Get(key, true);
			if (!Rewarded.Remove(key))
			{
				cbi.Run(CallBackManager.ADResult.不发奖励);
			}
			cbi.Run(CallBackManager.ADResult.关闭);
			break;

			case "onNoAd":
			CallBackManager.Get(key, true).Run(CallBackManager.ADResult.没有广告);
			break;
		}
	}

	public void TJAvidly_OnInterstitialResult(string param)
	{
		Debug.Log ("TJAvidly_OnInterstitialResult = " + param);
		// Same "key|event" form as the rewarded video.
		string[] array = param.Split ('|');
		string key = array [0];
		switch (array [1]) 
		{
			case "onShow":
			CallBackManager.Get(key, false).Run(CallBackManager.ADResult.开始展示);
			break;

			case "onClick":
			CallBackManager.Get(key, false).Run(CallBackManager.ADResult.点击);
			break;

			case "onClose":
			CallBackManager.Get(key, true).Run(CallBackManager.ADResult.关闭);
			break;

			case "onNoAd":
			CallBackManager.Get(key, true).Run(CallBackManager.ADResult.没有广告);
			break;
		}
	}

	#endregion
}
