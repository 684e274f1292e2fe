/*
 * Android share bridge: Start creates the Java object, and Share stores the callback in
 * CallBackManager and passes the returned key with the share fields. TJShareSDK_OnShareResult maps
 * the reply back to that callback.
 */
using UnityEngine;

public class TJShareSDK : MonoBehaviour
{
	static AndroidJavaObject AJO;

	void Start ()
	{
		switch (Application.platform) {
		case RuntimePlatform.Android:
			AJO = new AndroidJavaObject ("com.tj.sdk.TJShareSDK");
			break;
		default:
			break;
		}
	}

	public static void Share (CallBackInfo cbi, string title, string text, string image, string url)
	{
		AJO.Call ("Share", CallBackManager.Set (cbi), title, text, image, url);
	}

	public void TJShareSDK_OnShareResult (string param)
	{
		Debug.Log ("TJShareSDK_OnShareResult = " + param);
		// Expected as event|key, e.g. onComplete|5 runs the callback stored under 5 with 成功;
		// cancel and error both map to 失败, and other events are ignored.
		string[] strs = param.Split ('|');

		switch (strs [0]) {
		case "onCancel": 
			CallBackManager.Get (strs [1], true).Run (CallBackManager.ShareResult.失败);
			break;
		case "onComplete": 
			CallBackManager.Get (strs [1], true).Run (CallBackManager.ShareResult.成功);
			break;
		case "onError": 
			CallBackManager.Get (strs [1], true).Run (CallBackManager.ShareResult.失败);
			break;
		}

	}
}
