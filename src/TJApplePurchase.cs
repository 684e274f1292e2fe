using UnityEngine;
using System.Runtime.InteropServices;

public class TJApplePurchase : MonoBehaviour
{
	#region Inner Function

	static CallBackInfo RestoreCBI = null;

	/// <summary>
	/// Native functions linked into the iOS build. They are called only on the iPhone player, and
	/// answer through TJApplePurchase_OnPayResult on the TJSDK object.
	/// </summary>
	[DllImport("__Internal")] static extern void TJApplePurchase_Init();
	[DllImport("__Internal")] static extern void TJApplePurchase_Purchase(string pid, string key);
	[DllImport("__Internal")] static extern void TJApplePurchase_Restore();

	#endregion

	#region Init

	void Start()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJApplePurchase_Init();
			break;
		}
	}

	#endregion

	#region Function

	public static void Purchase(string pid, CallBackInfo cbi)
	{
		TJApplePurchase_Purchase (pid, CallBackManager.Set(cbi));
	}

	public static void Restore(CallBackInfo cbi)
	{
		RestoreCBI = cbi;
		TJApplePurchase_Restore ();
	}

	public void TJApplePurchase_OnPayResult(string param)
	{
		Debug.Log ("TJApplePurchase_OnPayResult = " + param);
		// Lines take the form "key|kind|status", as for TJGooglePurchase. The App Store sends no
		// separate payment log, so 统计 runs right after 成功.
		string[] array = param.Split ('|');
		string key = array [0];
		switch (array [1]) 
		{
			case "Purchase":
			switch (array [2]) 
			{
				case "Purchased":
				CallBackInfo cbi = CallBackManager.Get(key, true);
				cbi.Run(CallBackManager.PayResult.成功);
				cbi.Run(CallBackManager.PayResult.统计);
				break;

				case "Failed":
				CallBackManager.Get(key, true).Run(CallBackManager.PayResult.失败);
				break;

				case "Restored":
				// The first field is the restored product id, passed to the restore callbacks.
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
		}
	}

	#endregion
}
