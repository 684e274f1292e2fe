/*
 * Base for per-id config objects. Each instance registers itself under its id in a static table
 * that is separate for each T. Get creates one through T's single-string constructor if needed,
 * then refetches its config on every call.
 */
using UnityEngine.UI;
using System.Collections;
using MiniJSON;
using System;


public class NormetiaAbtConfig<T> where T:NormetiaAbtConfig<T>{

	public bool open;
	protected string adid;
	private static Hashtable ABTs = new Hashtable();
	protected Hashtable configs = new Hashtable();
	
	public NormetiaAbtConfig(string id){
		adid = id;
		ABTs[id] = this;
	}
	
	protected virtual void GetConfig(){
		string abt = TJAvidly.GetAbtConfig(adid);
		UnityEngine.Debug.Log(adid + " = " + abt);
		if(!string.IsNullOrEmpty(abt)){
			IDictionary datas = Json.Deserialize(abt) as IDictionary;
			// Entries are merged, not replaced, so keys from an earlier fetch stay.
			foreach(DictionaryEntry de in datas){
				configs[de.Key] = "" + de.Value;
			}
		}
		int c;
		int.TryParse("" + configs["open"], out c);
		if(c>0)
			open = true;
		else
			open = false;
	}
	
	public static T Get(string id){
		if(!ABTs.ContainsKey(id)){
			Activator.CreateInstance(typeof(T), new object[]{id});
		}
		T config = (T)ABTs[id];
		config.GetConfig();
		return config;
	}
}
