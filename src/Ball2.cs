/*
 * Drives the player ball. It recolours itself from the game view's theme index, and on hitting a
 * box it may build berserk damage and nudges its direction toward horizontal. On hitting anything
 * else it keeps its speed at Speed and lets the game view check for extra balls. It can also carry
 * a one-shot power marker that Box2 consumes. Create relies on Awake setting Instance during
 * instantiation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Ball2 : MonoBehaviour
{
    public const float Speed = 9;
    public static Ball2 Instance = null;

    public Rigidbody2D rb2D;
    public Vector2 lastVelocity = Vector2.zero;
    public float maxSpeed = 0.09f;
    public bool popUp = false;
    public bool isFaker = false;

    public Image ballImage;
    public bool isPower = false;
    GameObject burningGO = null;
    ParticleSystem berserkParticle = null;

    public int hitCount;

    /// <summary>
    /// Damage grows with consecutive berserk hits and is capped: hitCount 0 gives 1, and 3 or more
    /// gives 4.
    /// </summary>
    public int DamageValue
    {
        get
        {
            return 1 + Mathf.Min(hitCount, 3);
        }
    }

    void Awake()
    {
        Instance = this;
        Refresh();
    }

    public void Refresh()
    {
        int i = GameView2.Instance.ballThemeIndex;
        // Theme indices 6 to 17 use a skin sprite numbered one higher, so index 6 loads
        // "Ballz/skin/7". Every other index clears the override sprite and tints the image with
        // the theme colour.
        switch (i)
        {
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
                ballImage.overrideSprite = SpriteManager.Load("Ballz/skin/" + (i + 1));
                ballImage.color = Color.white;
                break;
            default:
                ballImage.overrideSprite = null;
                ballImage.color = GameData.GetThemeColor(i);
                break;
        }
    }

    void FixedUpdate()
    {
        // FixedUpdate runs before the physics step, so collision callbacks in the same step can
        // read this as the pre-bounce velocity.
        lastVelocity = rb2D.velocity;
    }

    public void ToPower()
    {
        // The guard keeps repeated calls from stacking several "boom" children.
        if (isPower)
        {
            return;
        }
        isPower = true;
        burningGO = new GameObject("boom");
        burningGO.transform.SetParent(ballImage.transform, false);
        var image = burningGO.AddComponent<Image>();
        image.sprite = SpriteManager.Load("Ball/0_0010_图层-12");
        image.SetNativeSize();
        burningGO.transform.localScale = Vector3.one * 0.4f;
        burningGO.transform.localPosition = Vector3.up * 6.5f;
        // Moves the ball image after its siblings so it draws on top of them.
        ballImage.transform.SetAsLastSibling();
    }

    public void EndPower()
    {
        if (!isPower)
        {
            return;
        }
        isPower = false;
        Destroy(burningGO);
    }

    public void Berserk()
    {
        if (berserkParticle == null)
        {
            // The particle is created only once and then reused, so repeated berserk hits only
            // change its alpha.
            berserkParticle = PrefabManager.New("burning").GetComponent<ParticleSystem>();
            berserkParticle.transform.SetParent(transform, false);
            berserkParticle.transform.localPosition = Vector3.back;
        }
        float a = 1;
        // Alpha rises with the hit streak: 1 gives 0.4, 2 gives 0.7, and 3 or more keeps 1.
        switch (hitCount)
        {
            case 1:
                a = 0.4f;
                break;
            case 2:
                a = 0.7f;
                break;
            case 3:
                break;
        }
        var m = berserkParticle.main;
        m.startColor = new Color(m.startColor.color.r, m.startColor.color.g, m.startColor.color.b, a);
    }

    public void Calm()
    {
        if (berserkParticle != null)
        {
            Destroy(berserkParticle.gameObject);
            berserkParticle = null;
        }
        hitCount = 0;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<Box2>() != null)
        {
            #region 狂暴模式
            if (GameView2.Instance.berserker)
            {
                hitCount++;
                Berserk();
            }
            #endregion

            // Past 3 degrees off horizontal, the velocity is turned 1 degree toward horizontal and
            // set to Speed. For example, a 45 degree up-right velocity becomes 44 degrees at
            // magnitude 9. Within 3 degrees it is left unchanged.
            if (rb2D.velocity.x > 0)
            {
                float angle = Vector2.Angle(rb2D.velocity, Vector2.right);
                if (angle > 3)
                {
                    angle = Mathf.Min(1, angle);
                    rb2D.velocity = Quaternion.Euler(0, 0, rb2D.velocity.y > 0 ? -angle : angle) * rb2D.velocity.normalized * Speed;
                }
            }
            else
            {
                float angle = Vector2.Angle(rb2D.velocity, Vector2.left);
                if (angle > 3)
                {
                    angle = Mathf.Min(1, angle);
                    rb2D.velocity = Quaternion.Euler(0, 0, rb2D.velocity.y > 0 ? angle : -angle) * rb2D.velocity.normalized * Speed;
                }
            }
        }
        else
        {
            // Non-box hits reset the speed to Speed and add a small downward component on each
            // bounce.
            rb2D.velocity = rb2D.velocity.normalized * Speed + Vector2.down * 0.04f;
            GameView2.Instance.CheckAddScatter(this);
        }
    }

    public static Ball2 Create()
    {
        // Instantiating an active prefab runs Awake at once, which sets Instance to the new ball
        // returned here.
        PrefabManager.New("Ball2");
        return Instance;
    }

    public void RandomizeDirectionSpeed()
    {
        rb2D.velocity = Vector2.zero;
        // The y component is always 1, so the launch always points upward, with x picked from -2.5
        // to 2.5 before normalising.
        Vector3 v = new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), 1, 0);
        Vector2 initialDirection = v.normalized * maxSpeed;
        rb2D.AddForce(initialDirection);
    }

    public void FadeOut()
    {
        // Disabling the component makes any later call return early, so the fade and destroy are
        // started only once.
        if (!enabled)
        {
            return;
        }
        this.enabled = false;
        rb2D.velocity = Vector2.zero;
        GetComponent<CircleCollider2D>().enabled = false;
        var cg = gameObject.AddComponent<CanvasGroup>();
        cg.DOFade(0, 1.2f).OnComplete(() => Destroy(gameObject));
    }
}
