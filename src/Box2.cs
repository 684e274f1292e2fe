/*
 * A numbered box that registers itself in the game view's box list while it exists. SetHP fixes
 * its starting colour band from GradeThreshold. Each ball hit lowers hp through DoDamage.
 * RefreshUI then updates the text and shifts the colour toward lower bands as hp falls, and
 * destroys the box with a particle burst at zero. A powered ball removes the box in one hit and
 * spawns a separate explosion effect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Box2 : RowItem
{
    public BoxCollider2D boxCollider2D;
    public Collider2D[] collider2Ds;
    public bool Enable
    {
        get
        {
            return boxCollider2D.enabled;
        }
        set
        {
            boxCollider2D.enabled = value;
        }
    }

    public Text numText;
    public Image boxImage;

    public int hp;
    public int maxHP;
    public int X;
    public int Y;
    public GameObject showGO;
    float colorK;

    /// <summary>
    /// Pairs of colours. PickDefaultGradeColor chooses one pair at random for DefaultGradeColor.
    /// </summary>
    public static Color[][] GradeColorList = new Color[][]
    {
        new Color[]{new Color32(38,222,123,255) , new Color32(0,158,118,255) },
        new Color[]{new Color32(173,105,254,255) , new Color32(109,98,251,255) },
        new Color[]{new Color32(255,150,82,255), new Color32(255,95,86,255) },
    };

    public static Color[] GradeColor = new Color[]
    {
        new Color32(245,181,46,255),
        new Color32(129,197,64,255),
        new Color32(234,34,94,255),
        new Color32(194,34,134,255),
        new Color32(22,116,188,255),
        new Color32(0,153,139,255),
    };

    static Color[] DefaultGradeColor = null;

    public static void PickDefaultGradeColor()
    {
        DefaultGradeColor = GradeColorList[UnityEngine.Random.Range(0, GradeColorList.Length)];
    }

    /// <summary>
    /// A grade is the index of the first threshold that hp is below, and -1 means hp is 70 or more.
    /// </summary>
    public static int[] GradeThreshold = new int[]
    {
        1,
        6,
        13,
        33,
        50,
        70
    };

    int startGrade;

    public void SetHP(int hp)
    {
        // For example, maxHP 10 is first below 13, giving grade 2 and colour GradeColor[1]. maxHP
        // 80 matches no threshold, so startGrade becomes 6 and the colour is the last one.
        this.hp = maxHP = hp;
        int grade = -1;
        for (int i = 0; i < GradeThreshold.Length; i++)
        {
            if (maxHP < GradeThreshold[i])
            {
                grade = i;
                break;
            }
        }
        startGrade = grade;
        if (startGrade < 0)
        {
            startGrade = GradeColor.Length;
        }
        boxImage.color = GradeColor[startGrade - 1];
    }

    void OnDestroy()
    {
        GameView2.Instance.boxes.Remove(this);
    }

    /// <summary>
    /// Registration in Awake and removal in OnDestroy keep the shared boxes list matched to the
    /// live boxes.
    /// </summary>
    void Awake()
    {
        GameView2.Instance.boxes.Add(this);
    }

    // Use this for initialization
    void Start()
    {
        RefreshUI();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        var ball = collision.gameObject.GetComponent<Ball2>();
        if (ball != null)
        {
            if (ball.isPower)
            {
                ball.EndPower();
                // The huge value clamps hp to zero, so the box is destroyed whatever its hp.
                DoDamage(99999);

                var boomGO = PrefabManager.New("Boom");
                boomGO.transform.SetParent(GameView2.Instance.transform, false);
                // Sets the explosion halfway between box and ball, one unit back on z, and removes
                // it after one second.
                boomGO.transform.position = (transform.position + ball.transform.position) / 2 + Vector3.back;
                Destroy(boomGO, 1);

                SoundManager.Play(SoundManager.SoundType.bomb);
            }
            else
            {
                DoDamage(ball.DamageValue);
                SoundManager.Play(SoundManager.SoundType.Plop);
            }
        }
    }
    #region DestoryControl(摧毁管理)
    public void DoDamage(int value)
    {
        // The hp floor at zero ensures RefreshUI reaches Bomb. Killing earlier tweens and
        // resetting the scale keeps fast repeated hits from leaving the box shrunken.
        hp = Mathf.Max(0, hp - (value));
        showGO.transform.DOKill();
        showGO.transform.localScale = Vector3.one;
        showGO.transform.DOPunchScale(Vector3.one * -0.03f, 0.15f, 10).OnComplete(() =>
        {
            showGO.transform.localScale = Vector3.one;
        });
        RefreshUI();
    }

    public void RefreshUI()
    {
        numText.text = hp + "";
        if (hp > 0)
        {
            int grade = -1;
            for (int i = 0; i < GradeThreshold.Length; i++)
            {
                if (hp < GradeThreshold[i])
                {
                    grade = i;
                    break;
                }
            }
            // The colour changes only once hp has dropped below the starting band. Inside a band
            // it blends between the band's two colours. For example, startGrade 4 and hp 10 give
            // grade 2 and k = (10-6)/(13-6), about 0.57, of the way from GradeColor[1] to
            // GradeColor[2].
            if (grade > 0)
            {
                if (grade < startGrade)
                {
                    float k = 1.0f * (hp - GradeThreshold[grade - 1]) / (GradeThreshold[grade] - GradeThreshold[grade - 1]);
                    boxImage.color = GradeColor[grade - 1] + (GradeColor[grade] - GradeColor[grade - 1]) * k;
                }
            }
            else if (grade == 0)
            {
                if (grade < startGrade)
                {
                    boxImage.color = GradeColor[0];
                }
            }
            else
            {
                boxImage.color = GradeColor[GradeColor.Length - 1];
            }
        }
        else
        {
            Bomb();
        }
    }

    public void ColorDown()
    {
    }

    public void Bomb()
    {
        // Destroy takes effect at the end of the frame, so the lines below can still read this
        // box's transform and colour.
        Destroy(gameObject);
        var particle = PrefabManager.New("Explode1").GetComponent<ParticleSystem>();
        particle.transform.SetParent(GameView2.Instance.boxContent, false);
        particle.transform.localPosition = transform.localPosition + Vector3.back;
        Destroy(particle.gameObject, 0.5f);
        // The burst takes the box's current colour.
        particle.startColor = boxImage.color;
        particle.playbackSpeed = 1.2f;
    }

    public void Remove()
    {
        Destroy(gameObject);
    }
    #endregion

    #region block颜色管理
    int colorIndex;
    int divisions;
    int Nextcolor;

    /// <summary>
    /// Picks a colour index from fixed hp bands: up to 5, 6 to 12, 13 to 30, 31 to 49, 50 to 70,
    /// and 71 or more. It also stores Nextcolor and divisions for each band.
    /// </summary>
    public void SetColorOfObstacle()
    {
        if (hp <= 5)
        {
            colorIndex = 0;
            Nextcolor = 0;
        }
        else if (hp >= 6 && hp <= 12)
        {
            colorIndex = 1;
            Nextcolor = 0;
            divisions = 15;
        }
        else if (hp >= 13 && hp <= 30)
        {
            colorIndex = 2;
            Nextcolor = 1;
            divisions = 25;
        }
        else if (hp >= 31 && hp <= 49)
        {
            colorIndex = 3;
            Nextcolor = 2;
            divisions = 45;
        }
        else if (hp >= 50 && hp <= 70)
        {
            colorIndex = 4;
            Nextcolor = 3;
            divisions = 65;
        }
        else if (hp >= 71)
        {
            colorIndex = 5;
            Nextcolor = 4;
            divisions = 80;
        }
        boxImage.color = GradeColor[colorIndex];

    }
    #endregion
}
