/*
 * Defines the GameState values and a static helper that runs actions after a delay on coroutines,
 * plus conversion between Unix seconds and DateTime. DelayToDo creates a Timer object on first use
 * to host its coroutines.
 */
using UnityEngine;
using System.Collections;
using System;

public enum GameState
{
    Pause = 0,
    Playing = 1,
    OnStart = 2,
    OnEnd = 3,
    OnStore = 4,
    OnStoreSecond = 5
}

public class Timer : MonoBehaviour {
	private static Timer Instance = null;
    public static readonly DateTime dateStart = new DateTime(1970, 1, 1,0, 0, 0, DateTimeKind.Utc);
    static IEnumerator delayToDo(Action todo, float t) {
		if (t > 0)
			yield return new WaitForSeconds(t);
		if (todo != null)
			todo();
	}

	public static void DelayToDo(Action todo, float t = 0) {
		if (Instance == null) {
            Instance = new GameObject("Timer").AddComponent<Timer>();
        }
        Instance.StartCoroutine(delayToDo(todo, t));
	}

	/// <summary>
	/// Runs on mb so the delay ends with mb's lifetime; a null mb falls back to the shared Timer.
	/// </summary>
	public static void DelayToDo(MonoBehaviour mb, Action todo, float t = 0) {
		if (mb != null) {
			mb.StartCoroutine(delayToDo(todo, t));
			return;
		}
		DelayToDo(todo, t);
	}
    /// <summary>
    /// Treats _time as seconds after the UTC epoch, e.g. 60 gives one minute past it, shown in
    /// local time.
    /// </summary>
    public static DateTime GetTimer(long _time)
    {
        return Timer.dateStart.AddSeconds(_time).ToLocalTime();
    }
    /// <summary>
    /// DateTime subtraction ignores Kind, so local values are read as if UTC; Convert.ToInt32
    /// rounds fractional seconds and throws beyond int range.
    /// </summary>
    public static int GetTimestamp(DateTime dateTime)
    {
        return Convert.ToInt32((dateTime - dateStart).TotalSeconds);
    }
}
