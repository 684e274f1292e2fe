/*
 * Shows a floating number label: Set parents, places and fills it, then Start raises it 100 units
 * while fading it out over two seconds and destroys it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AddBallTag : MonoBehaviour
{
    public CanvasGroup cg;
    public Text tagText;

    void Start()
    {
        transform.DOLocalMoveY(transform.localPosition.y + 100, 2);
        cg.DOFade(0, 2).OnComplete(() => Destroy(gameObject));
    }

    /// <summary>
    /// Call this right after creating the label, before Start runs, because Start reads
    /// localPosition as the point the rise starts from.
    /// </summary>
    public void Set(Transform par, Vector3 pos, string num)
    {
        transform.SetParent(par, false);
        transform.localPosition = pos;
        tagText.text = num;
    }
}
