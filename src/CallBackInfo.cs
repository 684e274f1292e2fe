/*
 * Holds one Action per key; Add chains a new handler onto any existing one, and Run invokes the
 * chain, doing nothing for a key with no handler.
 */
using System;
using System.Collections;

/// <summary>
/// callback info
/// </summary>
public class CallBackInfo {
	Hashtable callbacks = new Hashtable();

	public CallBackInfo(){}
	
	public void Set(object key, Action value){
		callbacks[key] = value;
	}
	public Action Get(object key){
		return (Action)callbacks[key];
	}
	
	public void Add(object key, Action value){
		Set(key, Get(key) + value);
	}
	
	public void Run(object key){
		Action value = (Action)callbacks[key];
		if(value != null)
			value();
	}
}
