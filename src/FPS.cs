/*
 * Shows frames per second on this object's Text. It counts frames until a scaled-time countdown
 * runs out, then prints and resets the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{

    Text fpsShow;
    int fps = 0;
    float t = 1;

    void Awake()
    {
        fpsShow = GetComponent<Text>();
    }
    // Update is called once per frame  
    void Update()
    {
        // Moving to the last sibling every frame keeps the counter drawn on top of other UI under
        // the same parent.
        transform.SetAsLastSibling();

        if (((t -= Time.deltaTime) > 0))
        {
            fps++;
        }
        else
        {
            fpsShow.text = fps + " fps";
            fps = 0;
            // deltaTime is scaled, so resetting to timeScale makes each window last about one real
            // second. At timeScale 0.5 the countdown starts at 0.5 and drains half as fast.
            t = Time.timeScale;
        }
    }
}
