/*
 * Holds an inspector-set app key; Start does nothing with it.
 */
using UnityEngine;

public class TJTDAnalytics : MonoBehaviour
{
	public string appKey;

	void Start ()
	{
	}
}
