/*
 * Maps each PurchaseType to a store product id and a price, then sends purchases and restores to
 * TJApplePurchase on iOS or TJGooglePurchase on Android. Before buying, it adds a PayResult.统计
 * callback that reports the product and price to TJAppsFlyer and logs the payment to
 * TJNormetiaAnalysis. On Android that log carries the receipt data TJGooglePurchase stores just
 * before it runs 统计.
 */
using UnityEngine;

public class TJIAP : MonoBehaviour
{
	public enum PurchaseType
	{
		_200金币, _500金币, _900金币, 全部解锁, 移除广告, 道具x3
	}

	public static string GetPID(PurchaseType pt)
	{
		switch (pt) 
		{
			case PurchaseType._200金币:
			return "600085.com.snakedash.casual.tomato.coins200.99";
			case PurchaseType._500金币:
			return "600085.com.snakedash.casual.tomato.coins500.199";
			case PurchaseType._900金币:
			return "600085.com.snakedash.casual.tomato.coins900.299";
			case PurchaseType.全部解锁:
			return "600085.com.snakedash.casual.tomato.unlockall.999";
			case PurchaseType.移除广告:
			return "600085.com.snakedash.casual.tomato.noads.299";
			case PurchaseType.道具x3:
			return "600085.com.snakedash.casucal.tomato.items.99";
		}
		// Not reached for a declared enum member. An integer cast to PurchaseType outside the enum
		// gives an empty id here and 0 in GetPrice.
		return string.Empty;
	}

	public static float GetPrice(PurchaseType pt)
	{
		switch (pt) 
		{
			case PurchaseType._200金币:
			return 0.99f;
			case PurchaseType._500金币:
			return 1.99f;
			case PurchaseType._900金币:
			return 2.99f;
			case PurchaseType.全部解锁:
			return 9.99f;
			case PurchaseType.移除广告:
			return 2.99f;
			case PurchaseType.道具x3:
			return 0.99f;
		}
		return 0;
	}

	public static void Purchase(PurchaseType pt, CallBackInfo cbi)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			cbi.Add(CallBackManager.PayResult.统计, delegate() 
			{
				TJAppsFlyer.PurchaseEvent(GetPID(pt), GetPrice(pt));
				TJNormetiaAnalysis.LogPayment();
			});
			TJApplePurchase.Purchase(GetPID(pt), cbi);
			break;

			case RuntimePlatform.Android:
			cbi.Add(CallBackManager.PayResult.统计, delegate() 
			{
				TJAppsFlyer.PurchaseEvent(GetPID(pt), GetPrice(pt));
				TJNormetiaAnalysis.LogPayment(TJGooglePurchase.PurchaseData, TJGooglePurchase.DataSignature);
			});
			TJGooglePurchase.Purchase(GetPID(pt), cbi);
			break;

			default:
			// On other platforms, such as the editor, the purchase reports 成功 at once without
			// charging, and the 统计 callback is never added.
			cbi.Run(CallBackManager.PayResult.成功);
			break;
		}
	}

	public static void Restore(CallBackInfo cbi)
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJApplePurchase.Restore(cbi);
			break;
			case RuntimePlatform.Android:
			TJGooglePurchase.Restore(cbi);
			break;
		}
	}
}
