/*
 * Drives in-app billing through a Java class on Android. Purchase registers its CallBackInfo with
 * CallBackManager and passes the returned key to Java. Results come back to
 * TJGooglePurchase_OnPayResult as '|'-separated strings: the first field is that key and the
 * second names the kind of event. All restore events use the single CallBackInfo kept in
 * RestoreCBI.
 */
using UnityEngine;
using System.Collections.Generic;

public class TJGooglePurchase : MonoBehaviour
{	
	#region Inner Function

	static AndroidJavaClass AJC = null;

	static CallBackInfo RestoreCBI = null;

	/// <summary>
	/// Keeps the callbacks of successful purchases by key, so a later LogPayment message can still
	/// reach them.
	/// </summary>
	static Dictionary<string, CallBackInfo> Payment = new Dictionary<string, CallBackInfo> ();

	public static string PurchaseData = null;

	public static string DataSignature = null;

	#endregion

	#region Init

	public string base64PublicKey;

	public string[] restoreList;

	void Awake()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.Android:
			AJC = new AndroidJavaClass ("com.tj.sdk.TJGooglePurchase");
			break;
		}
	}

	void Start()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.Android:
			AJC.CallStatic("Init", base64PublicKey);
			AJC.CallStatic("SetRestoreList", 0, restoreList);
			break;
		}
	}

	void Destroy()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.Android:
			AJC.CallStatic("Dispose");
			break;
		}
	}

	#endregion

	#region Function

	public static void Purchase(string pid, CallBackInfo cbi)
	{
		AJC.CallStatic ("Purchase", pid, CallBackManager.Set(cbi));
	}

	public static void Restore(CallBackInfo cbi)
	{
		RestoreCBI = cbi;
		AJC.CallStatic ("Restore");
	}

	public void TJGooglePurchase_OnPayResult(string param)
	{
		Debug.Log ("TJGooglePurchase_OnPayResult = " + param);
		string[] array = param.Split ('|');
		string key = array [0];
		switch (array [1]) 
		{
			case "Purchase":
			switch (array [2]) 
			{
				case "Purchased":
				// Stored before it runs so that LogPayment for the same key can find it. For
				// example, 'k|Purchase|Purchased' runs 成功, then 'k|LogPayment|…' stores fields 3
				// and 4 and runs 統计.
				Payment[key] = CallBackManager.Get(key, true);
				Payment[key].Run(CallBackManager.PayResult.成功);
				break;

				case "Failed":
				CallBackManager.Get(key, true).Run(CallBackManager.PayResult.失败);
				break;

				case "Restored":
				// For a restored item, the first field is passed to RestoreCBI as the restored
				// value rather than used as a callback key.
				RestoreCBI.Run(key);
				break;

				case "Error":
				CallBackManager.Get(key, true).Run(CallBackManager.PayResult.错误);
				break;
			}
			break;

			case "Restore":
			switch (array [2]) 
			{
				case "Completed":
				RestoreCBI.Run(CallBackManager.RestoreResult.成功);
				break;

				case "Failed":
				RestoreCBI.Run(CallBackManager.RestoreResult.失败);
				break;
			}
			break;

			case "LogPayment":
			if (Payment.ContainsKey(key))
			{
				PurchaseData = array[3];
				DataSignature = array [4];
				Payment[key].Run(CallBackManager.PayResult.统计);
			}
			break;
		}
	}

	#endregion
}
