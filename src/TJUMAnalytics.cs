/*
 * On iOS or Android, starts Umeng analytics with that platform's key and TJGA.ChannelId; other
 * platforms skip it.
 */
using UnityEngine;

public class TJUMAnalytics : MonoBehaviour
{
	public string androidAppKey;
	public string iosAppKey;

	void Start ()
	{
		switch (Application.platform) {
		case RuntimePlatform.IPhonePlayer:
			Umeng.Analytics.StartWithAppKeyAndChannelId (iosAppKey, TJGA.ChannelId);
			break;
		case RuntimePlatform.Android:
			Umeng.Analytics.StartWithAppKeyAndChannelId (androidAppKey, TJGA.ChannelId);
			break;
		default:
			break;
		}
	}
}
