using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On ChanllengeView: lists the 50 challenges as copies of itemTemplate (number, and a check mark
/// when done) and opens the pop-up of the one tapped.
/// </summary>
public class ChallengePopUpManager : MonoBehaviour
{
    public static ChallengePopUpManager Instance;

    public ChallengePopUp popUp;
    public Text itemTemplate;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        for (int i = 0; i < ChallengeManager.ChallengeCount; i++)
        {
            Text item = Instantiate(itemTemplate, itemTemplate.transform.parent);
            item.name = (i + 1).ToString();
            item.text = (i + 1) + (ChallengeCompletionSave.GetChallengeCompleted(i) ? " ✓" : "");
            item.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The list button of challenge index (0 to 49).
    /// </summary>
    public void OpenChallenge(int index)
    {
        popUp.Open(index);
    }
}
