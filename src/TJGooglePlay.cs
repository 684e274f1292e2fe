/*
 * Bridges to a Java class for Google Play sign-in and leaderboards. Connect registers its
 * CallBackInfo with CallBackManager, keeps the returned key in ConnectCBK and asks Java to
 * connect. The answer arrives in TJGooglePlay_OnConnectResult as a 'key|event' string. Only one
 * connect is tracked at a time, because each Connect overwrites ConnectCBK.
 */
using UnityEngine;

public class TJGooglePlay : MonoBehaviour
{
	#region Inner Function

	/// <summary>
	/// Created only on Android, so every static method here is for Android only.
	/// </summary>
	static AndroidJavaClass AJC = null;

	static string ConnectCBK;

	#endregion

	#region Init

	void Awake()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.Android:
			AJC = new AndroidJavaClass ("com.tj.sdk.TJGooglePlay");
			break;
		}
	}

	void Start()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.Android:
			AJC.CallStatic("Init");
			break;
		}
	}

	#endregion

	#region Function

	public static bool IsConnected
	{
		get { return AJC.CallStatic<bool>("IsConnected"); }
	}

	public static void Connect(CallBackInfo cbi)
	{
		if (cbi == null) 
		{
			cbi = new CallBackInfo();
		}
		ConnectCBK = CallBackManager.Set(cbi);
		AJC.CallStatic ("Connect");
	}

	public static void SubmitScore(string id, long score)
	{
		AJC.CallStatic ("SubmitScore", id, score);
	}

	public static void ShowLeaderboards(string id)
	{
		AJC.CallStatic ("ShowLeaderboards", id);
	}

	/// <summary>
	/// 连接回调
	/// </summary>
	public void TJGooglePlay_OnConnectResult(string param)
	{
		Debug.Log ("TJGooglePlay_OnConnectResult = " + param);
		// The first field is not used, and ConnectCBK picks the callback. Suspended and failed
		// connections both map to 失败.
		string[] array = param.Split ('|');
		string key = array [0];
		switch (array [1]) 
		{
			case "onConnected":
			CallBackManager.Get(ConnectCBK, true).Run(CallBackManager.ConnectResult.成功);
			break;

			case "onConnectionSuspended":
			CallBackManager.Get(ConnectCBK, true).Run(CallBackManager.ConnectResult.失败);
			break;

			case "onConnectionFailed":
			CallBackManager.Get(ConnectCBK, true).Run(CallBackManager.ConnectResult.失败);
			break;
		}
	}

	#endregion
}
