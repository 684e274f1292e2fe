using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The aim line at the shot position; GameView2 turns it toward the aim.
/// </summary>
public class ShotPointer : MonoBehaviour
{
    public Image line;

    /// <summary>
    /// power 0 to 1 sets the line's length (its y scale) and makes it more opaque.
    /// </summary>
    public void Set(float power)
    {
        power = Mathf.Clamp01(power);
        line.transform.localScale = new Vector3(1, power, 1);
        line.color = new Color(line.color.r, line.color.g, line.color.b, 0.4f + 0.6f * power);
    }
}
