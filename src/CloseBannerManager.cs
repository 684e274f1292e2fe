using UnityEngine;

/// <summary>
/// The button over the ad banner. It sits among the screens in SceneParent and is moved above
/// each new screen.
/// </summary>
public class CloseBannerManager : MonoBehaviour
{
    public static CloseBannerManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void SetAsLastSibling()
    {
        transform.SetAsLastSibling();
    }
}
