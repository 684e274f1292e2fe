/*
 * Keeps per-id ad settings in a static table. The constructor registers each instance under its id
 * and fills open, maxTimes, cdSeconds and ttl from the JSON string TJAvidly.GetAbtConfig returns.
 * Get hands back the stored instance, or builds a new Banner one if none is stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ADData
{
	private string _id;
	public static Hashtable ADDatas = new Hashtable();//id,ADdata;
	public enum ADType
    {
        Banner = 0,
		Interstitial = 1,
    }
    //设置模式
    private ADType adType;
	//是否打开
	public int open;
	//最大次数
	public int maxTimes;
	//隔离时间
	public int cdSeconds;
	//展示间隔时间
	public int ttl;

	private int _showTime = 0;
	private int showTime
	{
		get{
			return _showTime;
		}
		set{
			_showTime = value;
            Debug.Log("set show time :" + value);
		}
	}

    public ADData(string id, ADType type)
    {
        _id = id;
		adType = type;
		// Registered before parsing, so a later Get finds this instance even when no config comes
		// back; constructing again with the same id replaces the earlier entry.
		ADDatas[id] = this;
		string abt = TJAvidly.GetAbtConfig(id);
		Debug.Log(id + " = " + abt);
		if(!string.IsNullOrEmpty(abt)){
			Dictionary<string, object> configs = MiniJSON.Json.Deserialize(abt) as Dictionary<string, object>;
			if(configs.ContainsKey("open"))
				int.TryParse(configs["open"].ToString(), out open);
			if(configs.ContainsKey("maxTimes"))
				int.TryParse(configs["maxTimes"].ToString(), out maxTimes);
			if(configs.ContainsKey("cdSeconds"))
				int.TryParse(configs["cdSeconds"].ToString(),out cdSeconds);
			if(configs.ContainsKey("ttl"))
				int.TryParse(configs["ttl"].ToString(),out ttl);
		}
    }

	public static ADData Get(string id)
	{
		if(ADDatas.ContainsKey(id))
			return (ADData)ADDatas[id];
		// An unknown id gets a fresh Banner entry, which the constructor stores in ADDatas under
		// that id.
		return new ADData(id, ADData.ADType.Banner);
	}
}
