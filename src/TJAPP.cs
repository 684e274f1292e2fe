using UnityEngine;

public class TJAPP : MonoBehaviour
{
	#region Inner Function

	static AndroidJavaClass AJC = null;

	static TJAPP Instance = null;

	#endregion

	#region Init

	/// <summary>
	/// App Store id, for the store link and the review on iOS.
	/// </summary>
	public string appleId;

	void Awake()
	{
		Instance = this;
		switch (Application.platform) 
		{
			case RuntimePlatform.Android:
			AJC = new AndroidJavaClass ("com.tj.sdk.TJAPP");
			break;
		}
	}

	#endregion

	#region Function

	/// <summary>
	/// The store page of this app.
	/// </summary>
	public static string AppUrl
	{
		get
		{
			switch (Application.platform) 
			{
				case RuntimePlatform.IPhonePlayer:
				return "https://itunes.apple.com/app/id" + Instance.appleId;
				default:
				return "https://play.google.com/store/apps/details?id=" + Application.identifier;
			}
		}
	}

	/// <summary>
	/// A short message over the game (an Android toast). Other platforms only log it.
	/// </summary>
	public static void ShowMessage(string msg)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJiOS.ShowMessage (msg);
			break;
			case RuntimePlatform.Android:
			AJC.CallStatic ("ShowMessage", msg);
			break;
			default:
			Debug.Log (msg);
			break;
		}
	}

	public static void ReviewApp()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJiOS.ReviewApp (Instance.appleId);
			break;
			case RuntimePlatform.Android:
			AJC.CallStatic ("ReviewApp");
			break;
		}
	}

	#endregion
}
