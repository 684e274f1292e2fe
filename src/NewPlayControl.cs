/*
 * Shows a two-step first-shot tutorial overlay through static methods on one Instance. GameView2
 * opens or destroys it; the shot hooks switch panels, then destroy it and record that the tutorial
 * is done.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NewPlayControl : MonoBehaviour
{

    public static NewPlayControl Instance;

    public GameObject Course1;
    public GameObject Course2;
    public Transform hand;

    public Text courseText1;
    public Text courseText2;

    void Awake()
    {
        // The first Awake stores NewPlayer as true. It turns false when a tutorial shot finishes,
        // and later launches keep that.
        if (!PlayerPrefs.HasKey("NewPlayer"))
            NewPlayer = true;
        Instance = this;
        // Starts hidden; Open shows it, and Start runs on that first activation.
        gameObject.SetActive(false);
    }

    void Start()
    {
        Course1.SetActive(true);
        Course2.SetActive(false);
        // The hand slides 200 units right over 1.5 seconds, looping forever.
        hand.DOLocalMoveX(hand.localPosition.x + 200, 1.5f).SetLoops(-1);
        Localization();
    }

    void Localization()
    {
        courseText1.text = ZHLocalization.GetString("key_034");
        courseText2.text = ZHLocalization.GetString("key_033");
    }

    public static void Open()
    {
        Instance.gameObject.SetActive(true);
    }

    public static void Close()
    {
        // After Destroy, Unity treats Instance as null, so the shot hooks do nothing.
        Destroy(Instance.gameObject);
    }

    public static void OnOneShotStart()
    {
        if (Instance != null)
        {
            Instance.Course1.SetActive(false);
            Instance.Course2.SetActive(true);
        }
    }

    public static void OnOneShotEnd()
    {
        if (Instance != null)
        {
            Instance.Course1.SetActive(false);
            Instance.Course2.SetActive(false);
            Destroy(Instance.gameObject);
            NewPlayer = false;
        }
    }

    public static bool NewPlayer
    {
        get
        {
            // A missing key reads as 0, so it counts as a new player; true stores 0 and false
            // stores 1.
            if (PlayerPrefs.GetInt("NewPlayer") < 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("NewPlayer", 0);
            }
            else
            {
                PlayerPrefs.SetInt("NewPlayer", 1);
            }
        }
    }
}
