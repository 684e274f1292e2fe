/*
 * Builds a five-image snake preview of one skin and sets it wobbling. Init copies the skin's
 * config values, then LoadSprite loads sprites from Resources under "Skin/Sprite/<index>/". It
 * chooses which images share a sprite from skinKind and BodyElementCount, and places each image
 * from the layout arrays. DoShake then starts a coroutine that gives each image a looping sideways
 * path tween. The tweens are kept in T so StopShakeAnim can pause them.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NiuDanSkin : MonoBehaviour
{
    /// <summary>
    /// Body[0] is always the head. LoadSprite writes Body[1] to Body[4] directly, and T has five
    /// slots, so this array is expected to hold five images.
    /// </summary>
    public Image[] Body;
    [Header("头比身体大的皮肤")]
    public Vector2[] BigHeadDelta;
    /// <summary>
    /// Positions for the big-head kinds, one per Body index, since image i is placed at
    /// HBdyPosition[i].
    /// </summary>
    public Vector3[] HBdyPosition;
    [Header("头跟身体一样大的皮肤")]
    public Vector2[] NormalHeadDelta;
    public Vector3[] NBdyPosition;
    [Header("简单皮肤")]
    public Vector2 NormalSizeDelta;
    /// <summary>
    /// Used by the Same kind, where image i sits BodySpacing * i below FirstPosition. For example,
    /// with a spacing of 30, image 2 is 60 units lower.
    /// </summary>
    public Vector3 FirstPosition;
    public float BodySpacing;
    public int SkinIndex;
    public string SkinDes;
    public bool IsLocked;
    public SkinGetWay skinGetWay;
    /// <summary>
    /// One looping tween per Body image, filled in by ShakeAnim.
    /// </summary>
    public Tween[] T = new Tween[5];
    public SkinKind skinKind;
    public int BodyElementCount;
    public SkinType skinType;
    public void Init(int SkinIndex, int SkinPrice, string SkinDes, SkinGetWay skinGetWay, SkinKind SkinKind, int ElementCount, SkinType skinType)
    {
        this.SkinIndex = SkinIndex;
        this.SkinDes = SkinDes;
        this.skinGetWay = skinGetWay;
        this.skinKind = SkinKind;
        this.BodyElementCount = ElementCount;
        this.skinType = skinType;
        LoadSprite();
        DoShake();
    }
    public void LoadSprite()//先不设置尺寸以及位置
    {
        // The head sprite is loaded for every kind before the switch; each case then fills and
        // places the rest.
        Body[0].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/head");
        switch (skinKind)
        {
            // With an element count other than 3, every image shows the head sprite. With 3, the
            // head is followed by copies of sprite "0". Either way the images stack vertically.
            case SkinKind.Same://理论上一个皮肤只有5个Image
                for (int i = 0; i < Body.Length; i++)
                {
                    if (BodyElementCount != 3)
                    {
                        Body[i].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/head");
                        UpdateElement(Body[i], NormalSizeDelta, FirstPosition - new Vector3(0, BodySpacing * i, 0));
                    }
                    if (BodyElementCount == 3)
                    {
                        if (i == 0)
                        {
                            Body[i].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/head");
                        }
                        else
                        {
                            Body[i].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                        }
                        UpdateElement(Body[i], NormalSizeDelta, FirstPosition - new Vector3(0, BodySpacing * i, 0));
                    }
                }
                break;
            // Sprite count 1 fills Body[1] to Body[4] with "0". Count 2 alternates them as 0, 1,
            // 0, 1. Count 3 gives "0" followed by three copies of "1". For any other count these
            // images keep their previous sprites.
            case SkinKind.HeadBigger:
                if (BodyElementCount == 1)
                {
                    Body[1].sprite = Body[2].sprite = Body[3].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                }
                if (BodyElementCount == 2)
                {
                    Body[1].sprite = Body[3].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[2].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                    UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                }
                if (BodyElementCount == 3)
                {
                    Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[2].sprite = Body[3].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                    Vector2 HeadSizeDelta = new Vector2(NormalHeadDelta[0].y / Body[0].sprite.rect.height * Body[0].sprite.rect.width, NormalHeadDelta[0].y);
                    UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                }
                // Each body piece keeps its sprite's aspect at a height of NormalHeadDelta[1].y.
                // For example, a 40x20 sprite at a height of 30 gets a width of 60.
                for (int i = 1; i < Body.Length; i++)
                {
                    Vector2 BodySizeDelta = new Vector2(NormalHeadDelta[1].y / Body[i].sprite.rect.height * Body[i].sprite.rect.width, NormalHeadDelta[1].y);
                    UpdateElement(Body[i], BodySizeDelta, HBdyPosition[i]);
                }
                break;
            // Uses the same sprite patterns as HeadBigger for counts 1 and 2. Count 3 uses "0" on
            // all four body images, and placement comes from NBdyPosition.
            case SkinKind.HeadBodySame:
                if (BodyElementCount == 1)
                {
                    Body[1].sprite = Body[2].sprite = Body[3].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    UpdateElement(Body[0], NormalHeadDelta[0], NBdyPosition[0]);
                }
                if (BodyElementCount == 2)
                {
                    Body[1].sprite = Body[3].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[2].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                    UpdateElement(Body[0], NormalHeadDelta[0], NBdyPosition[0]);
                }
                if (BodyElementCount == 3)
                {
                    Body[1].sprite = Body[2].sprite = Body[3].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    // YYT2 heads with 3 elements pass 85x85, others 78x78; UpdateElement ignores the size.
                    if (skinType == SkinType.YYT2)
                    {
                        UpdateElement(Body[0], new Vector2(85, 85), NBdyPosition[0]);
                    }
                    else
                    {
                        UpdateElement(Body[0], new Vector2(78, 78), NBdyPosition[0]);
                    }
                }

                for (int i = 1; i < Body.Length; i++)
                {
                    UpdateElement(Body[i], NormalHeadDelta[1], NBdyPosition[i]);
                }
                break;
            // Body[4] always gets the "end" tail sprite. Count 1 fills Body[1] to Body[3] with
            // "0", and count 2 alternates them as 0, 1, 0.
            case SkinKind.HeadBiggerAndTail:
                Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/end");
                if (BodyElementCount == 1)
                {
                    Body[1].sprite = Body[2].sprite = Body[3].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                }
                if (BodyElementCount == 2)
                {
                    Body[1].sprite = Body[3].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[2].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                }
                UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                for (int i = 1; i < Body.Length; i++)
                {
                    UpdateElement(Body[i], BigHeadDelta[1], HBdyPosition[i]);
                }
                break;
        }
    }
    /// <summary>
    /// SetNativeSize sizes the image to its sprite's own pixel dimensions before the local position
    /// is set.
    /// </summary>
    public void UpdateElement(Image img, Vector2 sizeDelta, Vector3 position)
    {
        img.SetNativeSize();
        img.transform.localPosition = position;
    }
    public void DoShake()
    {
        StartCoroutine("Shake");
    }
    /// <summary>
    /// Waiting 0.1 seconds before each start means image i begins at 0.1 * (i + 1) seconds, which
    /// staggers the wobble into a wave from head to tail.
    /// </summary>
    IEnumerator Shake()
    {
        for (int i = 0; i < Body.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            ShakeAnim(i);
        }
    }
    void ShakeAnim(int index)
    {
        // The path points are absolute local x values of 10, -10 and 0, with the current y and z
        // kept. Each image therefore swings around x 0 whatever x it was placed at, taking 0.8
        // seconds per loop forever.
        T[index] = Body[index].transform.DOLocalPath(new Vector3[] {
        new Vector3(10, Body[index].transform.localPosition.y, Body[index].transform.localPosition.z),
        new Vector3(-10, Body[index].transform.localPosition.y, Body[index].transform.localPosition.z),
        new Vector3(0, Body[index].transform.localPosition.y, Body[index].transform.localPosition.z)
        }, 0.8f, PathType.Linear).SetEase(Ease.Linear).SetLoops(-1);
        T[index].Play();
    }
    /// <summary>
    /// The coroutine was started by name, so this string-based stop can end it. The paused tweens
    /// are then followed by a 0.01-second move back to x 0.
    /// </summary>
    public void StopShakeAnim()
    {
        StopCoroutine("Shake");
        for (int i = 0; i < Body.Length; i++)
        {
            T[i].Pause();
        }
        for (int i = 0; i < Body.Length; i++)
        {
            Body[i].transform.DOLocalMoveX(0, 0.01f);
        }
    }
}
