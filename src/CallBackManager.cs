/*
 * Declares result enums and keeps CallBackInfo objects under string ids for later, by default
 * one-time, lookup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CallBackManager : MonoBehaviour
{

    public enum ConnectResult
    {
        成功,
        失败
    }

    public enum ShareResult
    {
        成功,
        失败
    }

    public enum RestoreResult
    {
        成功,
        失败
    }
    //谷歌，苹果，支付宝支付结果
    public enum PayResult
    {
        成功,
        失败,
        错误,
        统计
    }

    public enum ADResult
    {
        点击, 
        关闭, 
        开始展示, 
        展示结束, 
        没有广告, 
        发放奖励, 
        不发奖励
    }

    private static Hashtable CallBacks = new Hashtable();//id委托
    
    public static string Set(CallBackInfo cbi) {
        if (cbi == null)
        {
            cbi = new CallBackInfo();
        }
        // The id comes from the object's hash code, so storing the same object twice yields one id
        // and one entry.
        string id = "id" + cbi.GetHashCode();
        CallBacks[id] = cbi;
        return id;
    }

    public static CallBackInfo Get(string key, bool clear = true){
        CallBackInfo cbi = (CallBackInfo)CallBacks[key];
		if(clear)
			CallBacks.Remove(key);
		// An empty CallBackInfo stands in for an unknown or already taken id, so callers can Run
		// it without a null check.
		if(cbi == null)
			cbi = new CallBackInfo();
		return cbi;
	}
}
