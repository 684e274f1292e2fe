/*
 * Runs one ball-breaker game on a UI canvas. The player drags below a screen cut-off to aim, and
 * releasing fires every ball in turn from shotPosition. Balls are caught by the bottom trigger.
 * Once every ball in balls is back in readyBalls, delayAddBall turns collected temp balls into
 * real balls and ends the shot, then adds a new box row or starts the game-over sequence.
 * AddLineBox shifts boxContent down one row, places numbered boxes in shuffled columns, thins them
 * with ManageDifficulty, fills gaps with props and saves progress a frame later. Reward ads and
 * purchases grant the three bonus types through GetRewardProp.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using SnakeBalls;

public class GameView2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Set in Awake, so the most recently woken GameView2 is the one other scripts reach.
    /// </summary>
    public static GameView2 Instance = null;
    //ball颜色
    private static Color BallColor = Color.red;

    public RectTransform ballContent;
    public RectTransform boxContent;
    public RectTransform propContent;
    public List<Box2> boxes = new List<Box2>();
    public List<Prop> props = new List<Prop>();
    public List<Ball2> balls = new List<Ball2>();
    public List<Ball2> readyBalls = new List<Ball2>();
    /// <summary>
    /// Launch point in ballContent's local space; after each shot it moves to wherever the first
    /// real ball comes to rest.
    /// </summary>
    public Vector2 shotPosition = Vector2.down * 385;
    public ShotPointer shotPointer;
    public Text ballNumText;

    //闪光
    public Image flashImage;

    /// <summary>
    /// shotted stays true from launch until the first real ball returns, so only that ball sets the
    /// next launch point; shotting stays true until delayAddBall finishes.
    /// </summary>
    private bool shotted;
    private bool shotting;

    //惊喜包子次数
    public int rewardUseCount = 0;
    /// <summary>
    /// rewardUseCount above is a bitmask of bonus types 0 to 2 that can still be claimed.
    /// adRewardCount chooses the ADRewardProp branch, and adRewardType is the type granted in its
    /// first two branches.
    /// </summary>
    public int adRewardCount = 0;
    public int adRewardType = 0;
    public int adRewardCD = 0;

    //小球样式索引
    public int ballThemeIndex;

    //记时
    private float time;

    //分数
    public Text scoreText;
    public Text coinText;

    public static int Round = 0;

    #region Pointer
    // 手指接触屏幕时的位置
    private GameObject pointerCenter;
    private Vector2 onTouchPosition;

    //是否在触摸屏幕
    private bool onTouch;

    //射击时间(方向变慢)
    private float shotTime;

    //射击力量
    private Vector3 shotPower;
    #endregion

    //射击时，球的数全额出来前计数
    private int delayAddCount = 0;

    //道具球收集列表
    private List<TempBall> tempBallList = new List<TempBall>();

    //是否复活了
    public bool revived = false;

    //临时生成box记录临时数据
    private Box2[] tempRowBoxes;
    //临时添加的box位置随机数组
    private int[] tempRowBoxesPos;
    //临时添加的box，用来Prop和box的添加工具
    private RowItem[] tempRowItems;
    //生成Box的顺序
    public int[] usedUpnums;

    //box添加类型序号，Prop、box、ball的加载顺序
    private int position = 0;
    //非重复随机数
    private int uniqueNum;

    /// <summary>
    /// Static so they outlive this component: Score is copied on game over, and Combo keeps the
    /// best per-shot combo seen.
    /// </summary>
    public static int Score = 0;

    public static int Combo = 0;

    private int _passRow = 0;
    /// <summary>
    /// Counts rows added so far; the setter also writes it to scoreText, so the shown score is the
    /// row count.
    /// </summary>
    public int passRow
    {
        get { return _passRow; }
        set
        {
            _passRow = value;
            scoreText.text = _passRow.ToString();
        }
    }

    //每行加入Box的步数（动态上升）
    public int round = 0;

    public int score = 0;
    public int combo = 0;

    //奖励下个方块
    private bool nextMu = false;

    //box行列
    private const float SpacingX = 100;
    /// <summary>
    /// A cell at column col and row row sits at x = SpacingX*(3-col), y = SpacingY*(4+row) inside
    /// its content, so column 0 is at x 300 and column 6 at x -300.
    /// </summary>
    private const float SpacingY = 100;

    //狂暴
    public bool berserker = false;
    void Awake()
    {
        Instance = this;
    }

    IEnumerator Start()
    {
        // Base-2 log of the selected theme value, for example 8 gives index 3.
        ballThemeIndex = (int)Mathf.Log(GameData.SelectTheme, 2);
        coinText.text = PrefData.GetCoins().ToString();
        Box2.PickDefaultGradeColor();

        GameData.LoadGameProgress();

        // LoadGameProgress restores passRow. A value above zero resumes a saved game, so
        // boxContent is moved to where that many row additions would have left it instead of
        // spawning the first ball and row.
        if (passRow > 0)
        {
            boxContent.localPosition = Vector2.down * passRow * SpacingY;
            GameView.Instance.ShowRewardButton();
        }
        else
        {
            AddBall(shotPosition);
            AddLineBox();
            adRewardCount = 0;
        }
        if (passRow > 1)
        {
            NewPlayControl.Close();
        }
        else
        {
            NewPlayControl.Open();
        }
        // Waits one frame before setting the camera size; OnDestroy puts it back to 9.
        yield return 1;
        Camera.main.orthographicSize = 5;
    }

    void OnDestroy()
    {
        if (Camera.main != null)
        {
            Camera.main.orthographicSize = 9;
        }
    }

    //IPointerDown/Up比FixedUpdate慢
    bool pointerRange
    {
        get
        {
            // Maps mouse y onto a 1280-unit reference with 0 at screen centre and rejects the top
            // 110 units. For example, height 1920 and y 1800 give 560, which is out of range.
            return (Input.mousePosition.y / Screen.height - 0.5f) * 1280 < 530;
        }
    }

    //更新射击方向
    void FixedUpdate()
    {
        time += Time.fixedDeltaTime;

        if (shotting)
        {
            shotTime += Time.fixedDeltaTime;
            // After 10 seconds of one shot flashImage appears; it is hidden again when every ball
            // is back.
            if (shotTime > 10)
            {
                flashImage.gameObject.SetActive(true);
            }
        }
        //以发射点为原点，判断射击方向
        if (onTouch && Input.GetMouseButton(0) && pointerRange && !shotting)
        {
            if (shotting)
            {
                return;
            }
            CheckPointerGO();
        }
        else
        {
            shotPointer.gameObject.SetActive(false);
        }
    }

    bool CheckPointerGO()
    {
        // Same 720 by 1280 centred reference as shotPosition, so the two can be subtracted
        // directly.
        Vector2 pos = new Vector2((Input.mousePosition.x / Screen.width - 0.5f) * 720, (Input.mousePosition.y / Screen.height - 0.5f) * 1280);

        if (pos.y > 530)
        {
            return false;
        }

        //（手指到中心点的）手指方向向量
        Vector3 dir = Vector3.up;

        // A touch below the launch point aims away from it, as if pulling back; a touch above aims
        // toward it; equal height keeps straight up. Example: shot (0,-385), touch (-100,-485)
        // gives dir (100,100), 45 degrees up and right.
        if (shotPosition.y > pos.y)
        {
            dir = shotPosition - pos;
        }
        else if (shotPosition.y < pos.y)
        {
            dir = pos - shotPosition;
        }
        //按压位置向上方向的夹角判断，小于85度有效
        if (Vector3.Angle(Vector3.up, dir) < 85 && dir.magnitude > 30)
        {
            // Speed is always 9 whatever the drag length, so Set receives (9-6)/3 = 1.
            shotPower = dir.normalized * 9;
            shotPointer.gameObject.SetActive(true);
            shotPointer.transform.localPosition = shotPosition;
            // Subtracting 90 makes a straight-up aim (atan2 = 90) a rotation of 0.
            shotPointer.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90);
            shotPointer.Set((shotPower.magnitude - 6) / 3);
            ShowBallNum();
            return true;
        }
        else
        {
            shotPointer.gameObject.SetActive(false);
            ballNumText.gameObject.SetActive(false);
        }
        return false;
    }

    void ShowBallNum()
    {
        ballNumText.gameObject.SetActive(true);
        ballNumText.transform.localPosition = shotPosition + Vector2.up * 50;
        ballNumText.text = "x" + readyBalls.Count;
    }

    IEnumerator doShot(Vector3 dir)
    {
        NewPlayControl.OnOneShotStart();
        shotted = true;
        shotting = true;
        shotTime = 0;
        // Iterates a copy of balls, giving each the same velocity 0.1 seconds apart, so 20 balls
        // take about 2 seconds to leave; each is removed from readyBalls as it goes.
        int count = balls.Count;
        foreach (Ball2 ball in balls.ToArray())
        {
            ball.rb2D.velocity = dir;

            readyBalls.Remove(ball);
            ballNumText.text = "x" + (--count);
            yield return new WaitForSeconds(0.1f);
        }
        ballNumText.gameObject.SetActive(false);
    }

    public void FlashSpeed()
    {
        Time.timeScale = 5;
    }

    public void OnBallBottomTrigger()
    {
        // The collider comes from the static ColliderMessage.TriggerCollision2D. Balls already in
        // readyBalls are skipped so a resting ball is not counted twice.
        var ball = ColliderMessage.TriggerCollision2D.gameObject.GetComponent<Ball2>();
        if (ball != null && !readyBalls.Contains(ball))
        {
            // A popped ball bounces back once by reflecting its last velocity off the floor, then
            // loses the flag.
            if (ball.popUp)
            {
                ball.popUp = false;
                ball.Refresh();
                ball.rb2D.velocity = Vector2.Reflect(ball.lastVelocity, Vector2.up);
            }
            else
            {
                // Fake balls from Split leave balls entirely instead of joining readyBalls, so the
                // completion check below compares only the balls still in play.
                if (ball.isFaker)
                {
                    balls.Remove(ball);
                    ball.FadeOut();
                }
                else
                {
                    // The first real ball back becomes the new launch point; every later one
                    // tweens there over 0.3 seconds.
                    if (shotted)
                    {
                        shotPosition = ball.transform.localPosition;
                        shotted = false;
                    }
                    else
                    {
                        ball.transform.DOLocalMove(shotPosition, 0.3f);
                    }
                    ball.rb2D.velocity = Vector2.zero;
                    readyBalls.Add(ball);
                    ball.Calm();
                }
                // When every ball is ready the shot is over: speed from FlashSpeed is reset and
                // delayAddBall takes over.
                if (readyBalls.Count == balls.Count)
                {
                    StartCoroutine(delayAddBall());
                    Time.timeScale = 1;
                    shotTime = 0;
                    flashImage.gameObject.SetActive(false);
                }
            }
        }
        var tempBall = ColliderMessage.TriggerCollision2D.gameObject.GetComponent<TempBall>();
        // Temp balls stop where they land and are queued once each for delayAddBall.
        if (tempBall != null && tempBallList.IndexOf(tempBall) < 0)
        {
            tempBall.rb2D.velocity = Vector2.zero;
            tempBallList.Add(tempBall);
        }
    }

    public void OnPropTrigger(Prop.PropType pt, Vector3 pos)
    {
        switch (pt)
        {
            case Prop.PropType.Ball:
                // Each ball prop hit raises delayAddCount and releases a TempBall; adding
                // boxContent.localPosition converts the prop position from box space to ball
                // space.
                delayAddCount++;
                AddTempBall(boxContent.localPosition + pos);
                break;
            case Prop.PropType.Coin:
                // Adds one coin, logs the event with the new total, then refreshes coinText.
                PrefData.AddCoins(1);
                Dictionary<string, object> diccoin = new Dictionary<string, object>();
                diccoin.Add("U", SystemInfo.deviceUniqueIdentifier);
                diccoin.Add("T", "home_ballbreaker");
                diccoin.Add("G", 0);
                diccoin.Add("E", "home_ballbreaker");
                diccoin.Add("I", "coin");
                diccoin.Add("C", 1);
                diccoin.Add("A", PrefData.GetCoins());
                diccoin.Add("O", "0");
                TJNormetiaAnalysis.Log("T0G", diccoin);
                coinText.text = PrefData.GetCoins().ToString();
                break;
        }
    }

    IEnumerator delayAddBall()
    {
        // Checks each frame until the queued temp balls match delayAddCount, meaning every temp
        // ball released this shot has landed. Then all move to the launch point, become real balls
        // and show "+N". Example: 3 ball props hit gives "+3". With no hits the loop is skipped.
        while (delayAddCount > 0)//老虎机一样一个个出来
        {
            yield return 1;
            if (delayAddCount == tempBallList.Count)
            {
                //所有球同时来回收
                foreach (TempBall tempBall in tempBallList)
                {
                    tempBall.transform.DOLocalMove(shotPosition, 0.3f);
                }
                yield return new WaitForSeconds(0.3f);
                foreach (TempBall tempBall in tempBallList)
                {
                    AddBall(shotPosition);
                    Destroy(tempBall.gameObject);
                }
                PrefabManager.New("AddBallTag").GetComponent<AddBallTag>().Set(transform, shotPosition + Vector2.up * 50, "+" + delayAddCount);
                tempBallList.Clear();
                delayAddCount = 0;
            }
        }
        shotting = false;
        shotTime = 0;
        flashImage.gameObject.SetActive(false);
        NewPlayControl.OnOneShotEnd();
        if (combo > GameView2.Combo)
        {
            GameView2.Combo = combo;
        }
        combo = 0;

        // Game over once the lowest box row is 6 or more rows behind passRow. Example: passRow 10
        // and lowest row 4 give 6, so the game ends.
        if (BoxHeightDelta < 6)
        {
            AddLineBox();
        }
        else
        {
            //游戏结束
            Debug.Log("game over!");
            // Disabling stops FixedUpdate aiming; DoRevive turns it back on.
            enabled = false;
            Score = score;
            StartCoroutine(DoOverAnimation());
        }
    }

    IEnumerator DoOverAnimation()
    {
        // Treats boxes[0] as the lowest row. It disables that row, adds one more row, drops the
        // disabled boxes 20 units, plays a sound 0.3 seconds later, clears saved progress and
        // shows EndView2.
        int lowY = boxes[0].Y;

        var lowestBoxes = new List<Box2>();

        foreach (Box2 box in boxes)
        {
            if (box.Y == lowY)
            {
                box.Enable = false;
                lowestBoxes.Add(box);
            }
        }
        AddLineBox();
        yield return new WaitForSeconds(0.5f);

        foreach (Box2 b in lowestBoxes)
        {
            b.transform.DOLocalMoveY(b.transform.localPosition.y - 20, 0.3f);
        }
        Timer.DelayToDo(this, () => { SoundManager.Play(SoundManager.SoundType.gameover2, 1); }, 0.3f);
        yield return new WaitForSeconds(0.5f);
        GameData.ClearGameProgress();
        UISceneManager.Instance.ShowScene(UISceneManager.SceneName.EndView2, true);
    }

    public void DoRevive()
    {
        enabled = true;

        revived = true;

        // Bombs every box in the two lowest rows, for example rows 4 and 5 when lowY is 4, then
        // saves a frame later.
        int lowY = boxes[0].Y;

        foreach (Box2 box in boxes)
        {
            if (box.Y < lowY + 2)
            {
                box.Bomb();
            }
        }
        StartCoroutine(delaySave());
    }

    /// <summary>
    /// 产生道具球
    /// </summary>
    /// <param name="pos"></param>
    public void AddTempBall(Vector3 pos)
    {
        TempBall ball = PrefabManager.New("TempBall").GetComponent<TempBall>();
        ball.transform.SetParent(ballContent, false);
        ball.transform.localPosition = pos;

        // Starts moving up at speed 3; OnBallBottomTrigger stops it when it lands.
        ball.rb2D.velocity = Vector2.up * 3;

    }

    public void AddBall(Vector3 pos)
    {
        Ball2 ball = Ball2.Create();
        // A new ball counts as ready at once, so it does not hold up the next shot.
        balls.Add(ball);
        readyBalls.Add(ball);
        ball.transform.SetParent(ballContent, false);
        ball.transform.localPosition = pos;
    }
    /// <summary>
    /// 产生Prop和Box
    /// </summary>
    public void SetItems()
    {
        // Ball props appear only while passRow exceeds the ball count. Random.Range(0,10) > 5
        // scans slots from the start 4 times in 10, otherwise from the end, and fills the first
        // empty slot. Slots map to shuffled columns through tempRowBoxesPos, so scan order is not
        // screen order.
        if (passRow > balls.Count)
        {
            //ballProp
            if (Random.Range(0, 10) > 5)//从左到右生成
            {
                for (int i = 0; i < tempRowItems.Length; i++)
                {
                    if (tempRowItems[i] == null)
                    {
                        tempRowItems[i] = AddProp(tempRowBoxesPos[i], Prop.PropType.Ball);
                        break;
                    }
                }
            }
            else//从右到左生成
            {
                for (int i = tempRowItems.Length - 1; i >= 0; i--)
                {
                    if (tempRowItems[i] == null)
                    {
                        tempRowItems[i] = AddProp(tempRowBoxesPos[i], Prop.PropType.Ball);
                        break;
                    }
                }
            }
            //CoinProp添加
            //随机出现Coin
            if (Random.Range(0, 10) >= 5)
            {
                if (Random.Range(0, 10) >= 5)//从左到右生成
                {
                    for (int i = 0; i < tempRowItems.Length; i++)
                    {
                        if (tempRowItems[i] == null)
                        {
                            tempRowItems[i] = AddProp(tempRowBoxesPos[i], Prop.PropType.Coin);
                            break;
                        }
                    }
                }
                else//从右到左生成
                {
                    for (int i = tempRowItems.Length - 1; i >= 0; i--)
                    {
                        if (tempRowItems[i] == null)
                        {
                            tempRowItems[i] = AddProp(tempRowBoxesPos[i], Prop.PropType.Coin);
                            break;
                        }
                    }
                }
            }
        }
        //随机在前3格生产Box
        if (passRow > 2 && Random.Range(0, 10) >= 4)
        {
            position = 0;
            for (int i = 0; i < 3; i++)
            {
                //位置随机出现
                if (tempRowItems[i] == null)
                {
                    tempRowItems[i] = AddBox(tempRowBoxesPos[i], passRow);
                }
            }
        }
    }

    /// <summary>
    /// 随机移除部分Box后生成道具
    /// </summary>
    private void ManageDifficulty()
    {
        //移除Box的次数
        int removeAttempts = 0;
        // 60% of rows get 4 to 6 removal attempts, the rest 1 to 5, since Range's int upper bound
        // is exclusive. An attempt that finds an empty slot retries once, so fewer boxes than
        // attempts may go.
        if (Random.Range(0, 10) >= 4)
        {
            removeAttempts = Random.Range(4, 7);
        }
        else
        {
            removeAttempts = Random.Range(1, 6);
        }
        for (int i = 0; i < removeAttempts; i++)
        {
            int pos = Random.Range(0, tempRowItems.Length);
            // Only boxes fill the slots at this point, because SetItems adds props after removal.
            if (tempRowItems[pos] != null)
            {
                ((Box2)tempRowItems[pos]).Remove();
                tempRowItems[pos] = null;
            }
            else
            {
                pos = Random.Range(0, tempRowItems.Length);
                if (tempRowItems[pos] != null)
                {
                    ((Box2)tempRowItems[pos]).Remove();
                    tempRowItems[pos] = null;
                }
            }
        }
        SetItems();
    }

    /// <summary>
    /// 生成一个和uniqueNum所记录的所有随机数都不同的随机数
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public int ReturnUniqueNum(int min, int max)
    {
        // Redraws until the value differs from the first three usedUpnums entries, stores it at
        // usedUpnums[position] and advances. usedUpnums needs at least three entries, and the
        // range needs a value outside them or the loop does not end.
        uniqueNum = Random.Range(min, max);
        while (uniqueNum == usedUpnums[0] || uniqueNum == usedUpnums[1] || uniqueNum == usedUpnums[2])
        {
            uniqueNum = Random.Range(min, max);
        }
        usedUpnums[position] = uniqueNum;
        position++;
        return uniqueNum;
    }

    //加入最底部一行的box

    int diffNum = 1;
    public void AddLineBox()
    {
        // A fresh 7-slot row; slot i goes to column tempRowBoxesPos[i].
        tempRowItems = new RowItem[7];
        //记录每行所加的步数
        passRow++;
        Round = passRow;

        //改变的是index所指的值，生成顺序就变化
        List<int> indexList = new List<int>() { 0, 1, 2, 3, 4, 5, 6 };
        // Swap shuffle of the seven column indices.
        for (int i = 0; i < indexList.Count; i++)
        {
            int newIndex = Random.Range(0, indexList.Count);
            var temp = indexList[i];
            indexList[i] = indexList[newIndex];
            indexList[newIndex] = temp;
        }
        tempRowBoxesPos = indexList.ToArray();
        // diffNum alternates the start: the first call starts at slot 1, leaving slot 0 empty, and
        // the next starts at 0. Each box has a 20% chance (8 or 9 out of 0 to 9) of double hp, so
        // row 5 gives hp 10.
        for (int i = diffNum++ % 2; i < tempRowItems.Length; i++)
        {
            if (Random.Range(0, 10) > 7)
            {
                tempRowItems[i] = AddBox(tempRowBoxesPos[i], passRow * 2);
            }
            else
            {
                tempRowItems[i] = AddBox(tempRowBoxesPos[i], passRow);
            }
        }
        int twice = 0;
        int r = Random.Range(0, 2) > 0 ? 1 : 0;
        int numToInstantiate = 6 - r;
        for (int i = 0; i < numToInstantiate; i++)
        {
            if (Random.Range(0, 10) > 7)
            {
                twice++;
            }
        }
        numToInstantiate -= twice;

        //每行down时产生
        boxContent.DOLocalMoveY(boxContent.localPosition.y - SpacingY, 0.5f);
        foreach (Box2 box in boxes)
        {
            box.ColorDown();
        }
        foreach (Prop prop in props)
        {
            // Props fade once they are more than 7 rows old or have been hit.
            if (passRow - prop.Y > 7 || prop.hitCount > 0)
            {
                prop.FadeOut();
            }
        }
        // Puts props last among siblings so they draw over boxes.
        propContent.SetAsLastSibling();
        if (passRow > 1)
        {
            SoundManager.Play(SoundManager.SoundType.marimba, 1);
        }

        GameView.Instance.ShowRewardButton();

        // Must run after the boxes are placed: it removes some and then SetItems fills the gaps
        // with props.
        ManageDifficulty();
        StartCoroutine(delaySave());

        // Berserker from the reward lasts only until the next row is added.
        berserker = false;
    }

    IEnumerator delaySave()
    {
        // Yields one frame, so the save runs after the rest of this frame's calls.
        yield return 1;
        GameData.SaveGameProgress();
    }
    public Prop AddProp(int pos, Prop.PropType pt)
    {
        Prop prop = Prop.Create(pt);
        prop.transform.SetParent(propContent, false);
        //从右边开始排列
        prop.transform.localPosition = Vector3.up * SpacingY * (4 + passRow) + Vector3.right * SpacingX * (3 - pos);
        prop.X = pos;
        prop.Y = passRow;
        return prop;
    }
    public Box2 AddBox(int pos, int hp)
    {
        Box2 box = PrefabManager.New("Box2").GetComponent<Box2>();
        box.transform.SetParent(boxContent, false);
        //从右边开始排列
        box.transform.localPosition = Vector3.up * SpacingY * (4 + passRow) + Vector3.right * SpacingX * (3 - pos);
        box.Y = passRow;
        box.X = pos;
        box.SetHP(hp);
        return box;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (pointerRange && !shotting)
        {
            onTouch = true;
            if (readyBalls.Count > 0)
            {
                //瞄准线初始位置为球位置
                shotPosition = readyBalls[0].transform.localPosition;
            }
            CheckPointerGO();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!shotting)
        {
            // Fires only if every ball is back, the release is in range, the press began in range
            // and the aim is valid.
            if (readyBalls.Count == balls.Count && pointerRange)
            {
                if (onTouch)
                {
                    if (CheckPointerGO())
                    {
                        StartCoroutine(doShot(shotPower));
                    }
                }
            }
        }
        Destroy(pointerCenter);
        onTouch = false;
    }

    //最低一行box到当前行的距离
    public int BoxHeightDelta
    {
        get
        {
            // Reads boxes[0] as the lowest row; with no boxes the delta is 0, so the game cannot
            // end.
            if (boxes.Count > 0)
            {
                return passRow - boxes[0].Y;
            }
            return 0;
        }
    }

    public static int Pos2Row(Vector2 pos)
    {
        // Rounds half away from zero and subtracts 4: y 650 gives row 3, y -650 gives -11.
        return (int)(pos.y / SpacingY + (pos.y > 0 ? 0.5f : -0.5f)) - 4;
    }

    public static int Pos2Col(Vector2 pos)
    {
        // x 300 gives column 0 and x -300 gives column 6, matching AddBox placement.
        return 3 - (int)(pos.x / SpacingX + (pos.x > 0 ? 0.5f : -0.5f));
    }

    //道具点击引发的函数
    public void ClearRow(int y)
    {
        Debug.Log("ClearRow = " + y);
        foreach (Box2 box in boxes)
        {
            if (box.Y == y)
            {
                // Deals 1 damage to each box in that row.
                box.DoDamage(1);
            }
        }
    }

    public void ClearCol(int x)
    {
        Debug.Log("ClearCol = " + x);
        foreach (Box2 box in boxes)
        {
            if (box.X == x)
            {
                box.DoDamage(1);
            }
        }
    }

    public void Scatter(Ball2 ball)
    {
        // New direction within 30 degrees either side of straight up, with speed unchanged.
        ball.rb2D.velocity = Quaternion.Euler(0, 0, (Random.value - 0.5f) * 60) * Vector2.up * ball.rb2D.velocity.magnitude;
    }

    public void PopUp(Ball2 ball)
    {
        // Green marks a ball that bounces once at the bottom instead of returning.
        ball.ballImage.color = Color.green;
        ball.popUp = true;
    }

    public void Split(Ball2 ball, Prop prop)
    {
        // A fake clone joins balls, so the shot cannot end until it lands and is removed. Its
        // direction is the source velocity turned 0 to 29 degrees with a random sign.
        Ball2 ball2 = Ball2.Create();
        balls.Add(ball2);
        ball2.isFaker = true;
        ball2.transform.SetParent(ballContent, false);
        ball2.transform.position = prop.transform.position;
        ball2.ballImage.color = Color.red;
        var angle = Random.Range(0, 30) * (Random.Range(0, 2) * 2 - 1);
        ball2.rb2D.velocity = Quaternion.Euler(0, 0, angle) * ball.rb2D.velocity;
    }

    public void CheckAddScatter(Ball2 ball)
    {
        // A nearly horizontal ball (vertical speed under 0.6) gets a Scatter prop on its row, in
        // column 6 if moving toward +x, else column 0, unless a prop already fills that cell.
        // boxRow converts the screen row to a box row number.
        if (Mathf.Abs(ball.rb2D.velocity.y) < 0.6f)
        {
            int row = Pos2Row(ball.transform.localPosition);
            int boxRow = passRow + row;
            int col = ball.rb2D.velocity.x > 0 ? 6 : 0;
            // The check fails for the lowest visible row (-8) and below.
            if (row > -8 && !props.Find((item) => { return item.X == col && item.Y == boxRow; }))
            {
                Prop prop = Prop.Create(Prop.PropType.Scatter);
                prop.transform.SetParent(propContent, false);
                prop.transform.localPosition = Vector3.up * SpacingY * (4 + boxRow) + Vector3.right * SpacingX * (3 - col);
                prop.X = col;
                prop.Y = boxRow;
            }
        }
    }

    /// <summary>
    /// Same placement as AddProp above, but with an explicit row instead of passRow.
    /// </summary>
    public Prop AddProp(int x, int y, Prop.PropType pt)
    {
        Prop prop = Prop.Create(pt);
        prop.transform.SetParent(propContent, false);
        prop.transform.localPosition = Vector3.up * SpacingY * (4 + y) + Vector3.right * SpacingX * (3 - x);
        prop.X = x;
        prop.Y = y;
        return prop;
    }

    public void ADRewardProp(int type = -1)
    {
        CallBackInfo cb = new CallBackInfo();
        // adRewardCount 0 grants free with IsNoAD, else after an ad; 1 always needs an ad; later
        // calls spend bits of rewardUseCount or offer a purchase.
        switch (adRewardCount)
        {
            case 0:
                if (PrefData.IsNoAD())
                {
                    GetRewardProp(adRewardType);
                    adRewardCD = 0;
                    adRewardCount++;
                    GameView.Instance.HideRewardButton(-1);
                }
                else
                {
                    cb.Add(CallBackManager.ADResult.发放奖励, () =>
                    {
                        GetRewardProp(adRewardType);
                        adRewardCD = 0;
                        adRewardCount++;
                        GameView.Instance.HideRewardButton(-1);
                    });
                    cb.Add(CallBackManager.ADResult.没有广告, () =>
                    {
                        TJAPP.ShowMessage("No ADS!");
                    });
                    TJAD.RewardAD(cb, "GAME_BONUS");
                }
                break;
            case 1:
                cb.Add(CallBackManager.ADResult.发放奖励, () =>
                {
                    GetRewardProp(adRewardType);
                    adRewardCD = 0;
                    adRewardCount++;
                    GameView.Instance.HideRewardButton(-1);
                });
                cb.Add(CallBackManager.ADResult.没有广告, () =>
                {
                    TJAPP.ShowMessage("No ADS!");
                });
                TJAD.RewardAD(cb, "GAME_BONUS");
                break;
            default:
                Debug.Log("rewardUseCount:" + rewardUseCount);
                Debug.Log("type:" + type);
                if (rewardUseCount > 0)
                {
                    GetRewardProp(type);
                    // Clears the claimed bit: mask 7 with type 1 becomes 5.
                    rewardUseCount &= ~(1 << type);
                    GameView.Instance.HideRewardButton(type);
                }
                else if (adRewardCount < 3)//购买道具x3
                {
                    // A successful purchase enables all three bonus bits and shows the buttons;
                    // loading is hidden on every result.
                    cb.Add(CallBackManager.PayResult.成功, () =>
                    {
                        adRewardCD = 0;
                        adRewardCount++;
                        rewardUseCount = (1 << 0) | (1 << 1) | (1 << 2);
                        GameView.Instance.ShowRewardButton();
                    });

                    cb.Add(CallBackManager.PayResult.成功, () =>
                    {
                        ShowLoading.Instance.ShowLoad(false);
                    });
                    cb.Add(CallBackManager.PayResult.失败, () =>
                    {
                        ShowLoading.Instance.ShowLoad(false);
                    });
                    cb.Add(CallBackManager.PayResult.错误, () =>
                    {
                        ShowLoading.Instance.ShowLoad(false);
                    });
                    ShowLoading.Instance.ShowLoad(true);
                    TJIAP.Purchase(TJIAP.PurchaseType.道具x3, cb);
                }
                break;
        }
    }

    void GetRewardProp(int type)
    {
        switch (type)
        {
            case 0:
                // For each of the last seven rows that still has a box, one random free cell gets
                // a prop of type 3 to 7.
                for (int i = passRow-6; i <= passRow; i++)
                {
                    if (boxes.Find((item) => { return item.Y == i; }) != null)
                    {
                        int[] pos = new int[] { 0, 1, 2, 3, 4, 5, 6 };
                        for (int z = 0; z < pos.Length; z++)
                        {
                            int newIndex = Random.Range(0, 7);
                            var temp = pos[z];
                            pos[z] = pos[newIndex];
                            pos[newIndex] = temp;
                        }
                        for (int j = 0; j < 7; j++)
                        {
                            if (props.Find((item) => { return item.Y == i && item.X == pos[j]; }) == null
                                && boxes.Find((item) => { return item.Y == i && item.X == pos[j]; }) == null)
                            {
                                AddProp(pos[j],i, (Prop.PropType)(3 + Random.Range(0, 5)));
                                break;
                            }
                        }
                    }
                }
                break;
            case 1:
                balls[0].ToPower();
                break;
            case 2:
                berserker = true;
                break;
            default:
                break;
        }
    }
}
