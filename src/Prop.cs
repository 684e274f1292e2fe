using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A prop in a row of the ball mode. A ball entering its trigger counts a hit and runs its action.
/// Ball and Coin are used up at once; the others stay until AddLineBox fades them. Each prop adds
/// itself to GameView2.Instance.props in Awake and leaves it when it fades, so a saved run no
/// longer has it.
/// </summary>
public class Prop : RowItem
{
    /// <summary>
    /// Explicit values: saved runs keep the numbers, and GetRewardProp makes 3 to 7, the five
    /// actions.
    /// </summary>
    public enum PropType
    {
        Ball = 0,
        Coin = 1,
        ClearRow = 3,
        ClearCol = 4,
        Scatter = 5,
        PopUp = 6,
        Split = 7
    }

    public int X;
    public int Y;
    public int hitCount;
    public PropType propType;
    public Image propImage;

    public static Prop Create(PropType pt)
    {
        Prop prop = PrefabManager.New("Prop").GetComponent<Prop>();
        prop.propType = pt;
        prop.propImage.color = TypeColor(pt);
        return prop;
    }

    static Color TypeColor(PropType pt)
    {
        switch (pt)
        {
            case PropType.Ball:
                return Color.white;
            case PropType.Coin:
                return new Color(1, 0.9f, 0);
            case PropType.ClearRow:
                return new Color(0, 1, 1);
            case PropType.ClearCol:
                return new Color(0.2f, 0.4f, 1);
            case PropType.Scatter:
                return new Color(1, 0, 1);
            case PropType.PopUp:
                return Color.green;
            default:
                return Color.red;
        }
    }

    void Awake()
    {
        GameView2.Instance.props.Add(this);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Ball2 ball = other.GetComponent<Ball2>();
        // A split copy starts inside its Split prop; it does not split again.
        if (!enabled || ball == null || (propType == PropType.Split && ball.isFaker))
        {
            return;
        }
        hitCount++;
        switch (propType)
        {
            case PropType.Ball:
            case PropType.Coin:
                GameView2.Instance.OnPropTrigger(propType, transform.localPosition);
                FadeOut();
                break;
            case PropType.ClearRow:
                GameView2.Instance.ClearRow(Y);
                break;
            case PropType.ClearCol:
                GameView2.Instance.ClearCol(X);
                break;
            case PropType.Scatter:
                GameView2.Instance.Scatter(ball);
                break;
            case PropType.PopUp:
                GameView2.Instance.PopUp(ball);
                break;
            case PropType.Split:
                GameView2.Instance.Split(ball, this);
                break;
        }
    }

    /// <summary>
    /// Stops the prop at once, takes it out of the props list and removes it after a short fade.
    /// The list is replaced, not changed: AddLineBox is walking the old one when it calls this.
    /// </summary>
    public void FadeOut()
    {
        if (!enabled)
        {
            return;
        }
        enabled = false;
        GameView2.Instance.props = GameView2.Instance.props.FindAll(p => p != this);
        GetComponent<CircleCollider2D>().enabled = false;
        var cg = gameObject.AddComponent<CanvasGroup>();
        cg.DOFade(0, 0.5f).OnComplete(() => Destroy(gameObject));
    }
}
