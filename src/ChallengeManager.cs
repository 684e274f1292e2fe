using System.Collections.Generic;
using GameFramework;
using GameFramework.SimpleGame;
using UnityEngine;

/// <summary>
/// One challenge: its mission text with XXX, YYY and ZZZ standing for data[0], data[1] and data[2].
/// A challenge is completed by a run whose score reaches data[0].
/// </summary>
public class ChallengeGoalData
{
    public string mission;
    public int[] data;

    public string GetMissionText()
    {
        return mission.Replace("XXX", data[0].ToString()).Replace("YYY", data[1].ToString()).Replace("ZZZ", data[2].ToString());
    }
}

/// <summary>
/// Challenge mode. The 50 challenges come from Resources/ChallengeConfig.txt, one a line:
/// mission, tab, then three numbers separated by tabs.
/// </summary>
public class ChallengeManager : GameBehaviour
{
    public const int ChallengeCount = 50;

    public static ChallengeManager Instance;
    public static bool CustomChallengeModel;
    public static int curChallengeIndex;
    public static ChallengeGoalData curChallengeGoalData;
    public static bool CompletedChallenge;

    private static List<ChallengeGoalData> goals;

    public static ChallengeGoalData GetGoal(int index)
    {
        if (goals == null)
        {
            goals = new List<ChallengeGoalData>();
            foreach (string line in Resources.Load<TextAsset>("ChallengeConfig").text.Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split('\t');
                if (parts.Length < 4)
                {
                    continue;
                }
                goals.Add(new ChallengeGoalData
                {
                    mission = parts[0],
                    data = new[] { int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]) }
                });
            }
        }
        return goals[index];
    }

    protected override void OnAwake()
    {
        Instance = this;
    }

    /// <summary>
    /// Sets the mode, the index and the goal, then reloads the scene, which opens ChanllengeStartView.
    /// </summary>
    public void EnterChallenge(int index)
    {
        CustomChallengeModel = true;
        curChallengeIndex = index;
        curChallengeGoalData = GetGoal(index);
        CompletedChallenge = false;
        Game.Instance.Restart();
    }

    public void LeaveChallenges()
    {
        CustomChallengeModel = false;
        CompletedChallenge = false;
    }

    protected override void OnGameStart()
    {
        CompletedChallenge = false;
    }

    void Update()
    {
        if (CustomChallengeModel && !CompletedChallenge && Game.Instance.State == EGameState.Play
            && ScoreManager.Instance.Score >= curChallengeGoalData.data[0])
        {
            CompletedChallenge = true;
        }
    }

    protected override void OnGameOver()
    {
        if (CustomChallengeModel && CompletedChallenge)
        {
            ChallengeCompletionSave.SetChallengeCompleted(curChallengeIndex, true);
        }
    }
}
