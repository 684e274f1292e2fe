using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pop-up of one challenge on ChanllengeView: its mission, whether it is done, and a play button.
/// </summary>
public class ChallengePopUp : MonoBehaviour
{
    public Text titleText;
    public Text missionText;
    public Text stateText;

    private int index;

    public void Open(int index)
    {
        this.index = index;
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        titleText.text = "第" + (index + 1) + "关";
        missionText.text = ChallengeManager.GetGoal(index).GetMissionText();
        stateText.text = ChallengeCompletionSave.GetChallengeCompleted(index) ? "已完成" : "未完成";
    }

    public void Play()
    {
        ChallengeManager.Instance.EnterChallenge(index);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
