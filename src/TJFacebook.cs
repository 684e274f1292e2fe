/*
 * Wraps the Facebook SDK: it is initialized only on iOS when the component is enabled, Login asks
 * for read permissions and only logs the result, and Share posts a link and reports the outcome
 * through a CallBackInfo keyed by CallBackManager.ShareResult.
 */
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Facebook Docs
/// https://developers.facebook.com/docs/unity/ 
/// </summary>
public class TJFacebook : MonoBehaviour 
{
	#region Init

	void OnEnable()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
			FB.Init(null, null, null);
			break;
		}
	}

	#endregion

	#region Login

	public static void Login()
	{
		FB.LogInWithReadPermissions(null, delegate (ILoginResult result) 
		{
			Debug.Log ("Error = " + result.Error);
			Debug.Log ("RawResult = " + result.RawResult);
		});
	}

	#endregion

	#region Share

	public static void Share(string title, string text, string image, string url, CallBackInfo cbi)
	{
		// Empty url or image strings become null Uris instead of reaching the Uri constructor. A
		// share that is cancelled without an error is reported as 失败, the same as an error.
		FB.ShareLink
		(
			string.IsNullOrEmpty(url)? null : new System.Uri(url), 
			title, text, 
			string.IsNullOrEmpty(image)? null : new System.Uri(image), 
			delegate (IShareResult result) 
			{
				if (string.IsNullOrEmpty(result.Error))
				{
					if (result.Cancelled)
					{
						cbi.Run(CallBackManager.ShareResult.失败);
					}
					else
					{
						cbi.Run(CallBackManager.ShareResult.成功);
					}
				}
				else
				{
					Debug.Log("TJFacebook ShareError = " + result.Error);
					cbi.Run(CallBackManager.ShareResult.失败);
				}
			}
		);
	}

	#endregion
}
