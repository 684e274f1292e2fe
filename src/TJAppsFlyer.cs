/*
 * Sends AppsFlyer setup and purchase reports to the running platform's native plug-in: linked iOS
 * functions on the iPhone player, the Java class com.tj.sdk.TJAppsFlyer on Android, and nothing
 * elsewhere. Awake builds the Java handle that Start and PurchaseEvent then use.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class TJAppsFlyer : MonoBehaviour
{
	#region Inner Function

	static AndroidJavaClass AJC = null;

	#endregion

	#region Init

	public string devKey;

	public string appleId;

	[DllImport("__Internal")] static extern void TJAppsFlyer_Init(string devKey, string appId);
	[DllImport("__Internal")] static extern void TJAppsFlyer_PurchaseEvent(string pid, float price);

	void Awake()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.Android:
			AJC = new AndroidJavaClass ("com.tj.sdk.TJAppsFlyer");
			break;
		}
	}

	void Start()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJAppsFlyer_Init(devKey, appleId);
			break;
			case RuntimePlatform.Android:
			// Android takes only the dev key; appleId serves iOS alone.
			AJC.CallStatic("Init", devKey);
			break;
		}
	}

	#endregion

	#region Function

	/// <summary>
	/// Reports a completed purchase with its price in US dollars.
	/// </summary>
	public static void PurchaseEvent(string pid, float price)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJAppsFlyer_PurchaseEvent(pid, price);
			break;
			case RuntimePlatform.Android:
			// AJC stays null until Awake has run, so this needs the component to be awake first.
			AJC.CallStatic("PurchaseEvent", pid, price);
			break;
		}
	}

	#endregion
}
