/*
 * Sends analytics to a native library: on iOS through functions linked into the app with
 * DllImport("__Internal"), and on Android through static calls on a Java class. On other platforms
 * only the two-argument Log does anything, and it just writes to the console. Start initializes
 * the library with per-platform product and channel ids, sets the player to the device id and logs
 * OPEN_APP, so other calls belong after this component has started. The component also tracks
 * session time and logs it as DURATION whenever the app pauses.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class TJNormetiaAnalysis : MonoBehaviour 
{
	#region Inner Function

	static AndroidJavaClass AJC = null;

	#endregion

	#region Init

	public string productId_android;

	public string productId_ios;

	public string channelId_android;

	public string channelId_ios;

	[DllImport("__Internal")] static extern void TJNormetiaAnalysis_Init(string productId, string channelId, string appId);
	[DllImport("__Internal")] static extern void TJNormetiaAnalysis_SetPlayer(string playerId);
	[DllImport("__Internal")] static extern void TJNormetiaAnalysis_GuestLogin();
	[DllImport("__Internal")] static extern void TJNormetiaAnalysis_FacebookLogin(string openId, string openToken);
	[DllImport("__Internal")] static extern void TJNormetiaAnalysis_LogPayment();
	[DllImport("__Internal")] static extern void TJNormetiaAnalysis_GAPLog();
	[DllImport("__Internal")] static extern void TJNormetiaAnalysis_Log(string key, string value);
	[DllImport("__Internal")] static extern void TJNormetiaAnalysis_Count(string key);

	void Awake()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.Android:
			// Created only on Android, and the static methods touch AJC only in their Android
			// branches.
			AJC = new AndroidJavaClass ("com.tj.sdk.TJNormetiaAnalysis");
			break;
		}
	}

	void Start()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			// The iOS init takes a third app id argument that the Android call does not.
			TJNormetiaAnalysis_Init(productId_ios, channelId_ios, "YOUR_APP_ID");
			break;
			case RuntimePlatform.Android:
			AJC.CallStatic("Init", productId_android, channelId_android);
			break;
		}

		SetPlayer(SystemInfo.deviceUniqueIdentifier);
		Debug.Log ("deviceUniqueIdentifier = " + SystemInfo.deviceUniqueIdentifier);
		Log (TJNormetiaConstants.OPEN_APP);
	}

	#endregion

	#region Duration

	/// <summary>
	/// Counted in fixed steps, so it stops growing while Time.timeScale is 0.
	/// </summary>
	float time;

	void FixedUpdate()
	{
		time += Time.fixedDeltaTime;
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// Rounded to whole seconds by the "0" format, so 12.6 becomes "13". The counter is
			// reset only on resume, not here.
			Log (TJNormetiaConstants.DURATION, time.ToString("0")); 
		}
		else
		{
			time = 0;
		}
	}
		
	#endregion

	#region Function

	public static void SetPlayer(string playerId)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJNormetiaAnalysis_SetPlayer (playerId);
			break;
			case RuntimePlatform.Android:
			AJC.CallStatic("SetPlayer", playerId);
			break;
		}
	}

	public static void GuestLogin()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJNormetiaAnalysis_GuestLogin ();
			break;
			case RuntimePlatform.Android:
			AJC.CallStatic("GuestLogin");
			break;
		}

	}

	public static void FacebookLogin(string openId, string openToken)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJNormetiaAnalysis_FacebookLogin(openId, openToken);
			break;
			case RuntimePlatform.Android:
			AJC.CallStatic("FacebookLogin", openId, openToken);
			break;
		}
	}

	public static void LogPayment(string iabPurchaseOriginalJson = null, string iabPurchaseSignature = null)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJNormetiaAnalysis_LogPayment ();
			break;
			
			case RuntimePlatform.Android:
			AJC.CallStatic("LogPayment", iabPurchaseOriginalJson, iabPurchaseSignature);
			break;
		}
	}

	public static void GAPLog()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJNormetiaAnalysis_GAPLog ();
			break;
			case RuntimePlatform.Android:
			break;
		}
	}

	public static void Log(string key)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			// Passes a null value on iOS but calls the one-argument Java Log on Android. Unlike
			// the two-argument overload, it logs nothing on other platforms.
			TJNormetiaAnalysis_Log(key, null);
			break;

			case RuntimePlatform.Android:
			AJC.CallStatic("Log", key);
			break;
		}
	}

	public static void Log(string key, string value)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJNormetiaAnalysis_Log(key, value);
			break;

			case RuntimePlatform.Android:
			AJC.CallStatic("Log", key, value);
			break;

			default:
			Debug.Log(key + " = " + value);
			break;
		}
	}

	public static void Log(string key, Dictionary<string, object> dic)
	{
		if (dic != null)
		{
			string param = null;
			foreach(KeyValuePair<string, object> kvp in dic)
			{
				// Each pair becomes key:value with a backtick in front, and Substring(1) drops the
				// first one, so {a:1, b:2} gives "a:1`b:2". An empty dictionary leaves param null,
				// and that null is passed on as the value.
				param += "`" + kvp.Key + ":" + kvp.Value;
			}
			Log (key, string.IsNullOrEmpty(param) ? param : param.Substring(1));
		}
	}

	public static void Count(string key)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJNormetiaAnalysis_Count(key);
			break;

			case RuntimePlatform.Android:
			AJC.CallStatic("Count", key);
			break;
		}
	}
		
	#endregion
}
