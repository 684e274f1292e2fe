using UnityEngine;

/// <summary>
/// Overlay shown while a purchase waits for the store's answer.
/// </summary>
public class ShowLoading : MonoBehaviour
{
    public static ShowLoading Instance;

    public GameObject overlay;

    void Awake()
    {
        Instance = this;
    }

    public void ShowLoad(bool show)
    {
        overlay.SetActive(show);
    }
}
