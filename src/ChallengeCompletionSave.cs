using UnityEngine;

/// <summary>
/// Completed challenges, saved in PlayerPrefs as "ChallengeCompleted_<index>" = 1.
/// </summary>
public static class ChallengeCompletionSave
{
    public static bool GetChallengeCompleted(int index)
    {
        return PlayerPrefs.GetInt("ChallengeCompleted_" + index, 0) == 1;
    }

    public static void SetChallengeCompleted(int index, bool completed)
    {
        PlayerPrefs.SetInt("ChallengeCompleted_" + index, completed ? 1 : 0);
    }
}
