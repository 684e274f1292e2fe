/*
 * Runs the snake of a snake run. Each played frame it steers the head from the pointer, then does
 * one of two things: it scrolls the block root down toward the head, or, while a live block sits
 * on the head, it trades one ball for one block point per tick. Rows spawn as the root travels.
 * OnGameStart must run first, because Update does nothing until it has found the block root.
 * length holds the true count, while at most 30 body balls are drawn behind the head, and game
 * over comes when length reaches zero.
 */
using System.Collections.Generic;
using GameFramework;
using GameFramework.SimpleGame;
using UnityEngine;

namespace SnakeBalls
{
    /// <summary>
    /// The snake of a snake run. The head stays at HeadY; ObjectRoot/BlockRoot scrolls down with
    /// the rows of blocks and pick-ups on it. Contacts are worked out on the column grid, not by
    /// physics.
    /// </summary>
    public class BallSnake : GameBehaviour
    {
        /// <summary>
        /// Set in OnAwake; Skin's equip and purchase reach UpdataSkin through it.
        /// </summary>
        public static BallSnake Instance;

        /// <summary>
        /// Length at the start of every run and after a revive; a length of 4 draws three body
        /// balls, the head being the fourth.
        /// </summary>
        public const int StartLength = 4;
        const float Speed = 4f;
        const float HeadY = -4f;
        const float BallRadius = 0.4f;
        const float BallSpacing = 0.8f;
        const float WallX = 4.6f;
        /// <summary>
        /// Half a block's side; columns are 2 apart, so blocks of neighbouring columns meet edge to
        /// edge.
        /// </summary>
        const float BlockHalf = 1f;
        const float RowSpacing = 7f;
        /// <summary>
        /// Rows appear at SpawnY and are destroyed below RemoveY, both in world units and well away
        /// from the head's line at HeadY.
        /// </summary>
        const float SpawnY = 11f;
        const float RemoveY = -12f;
        const float EatTick = 0.05f;
        const int MaxShownBalls = 30;
        static readonly float[] ColumnX = { -4f, -2f, 0f, 2f, 4f };

        /// <summary>
        /// The real length; body holds length - 1 balls but never more than MaxShownBalls.
        /// </summary>
        public int length;

        private Transform head;
        private readonly List<Transform> body = new List<Transform>();
        private Sprite headSprite;
        private Sprite bodySprite;
        private Transform blockRoot;
        /// <summary>
        /// Total scroll of the run; a row spawns each time it reaches nextRowAt, which then moves
        /// up by RowSpacing.
        /// </summary>
        private float travelled;
        private float nextRowAt;
        /// <summary>
        /// Rows spawned this run; it raises the value cap of later rows.
        /// </summary>
        private int rowCount;
        /// <summary>
        /// Time gathered toward the next EatTick while the head rests on a block; cleared whenever
        /// it does not.
        /// </summary>
        private float eatTimer;

        protected override void OnAwake()
        {
            Instance = this;
            head = new GameObject("Head").transform;
            head.SetParent(transform, false);
            head.gameObject.AddComponent<SpriteRenderer>();
            head.position = new Vector3(0, HeadY, 0);
            UpdataSkin();
            SetLength(StartLength);
        }

        /// <summary>
        /// Head sprite "head"; body sprite "0", or the head sprite for SkinKind.Same.
        /// </summary>
        public void UpdataSkin()
        {
            // Returns until OnAwake has built the head; OnAwake then loads the sprites itself.
            if (head == null)
            {
                return;
            }
            int index = PrefData.GetCurrentSkin();
            SkinInfo info = SkinConfig.Instance.Infos.Find(s => s.skinIndex == index);
            headSprite = Resources.Load<Sprite>("Skin/Sprite/" + index + "/head");
            // With no config entry for the index, the body uses sprite "0".
            bodySprite = info != null && info.skinKind == SkinKind.Same ? headSprite : Resources.Load<Sprite>("Skin/Sprite/" + index + "/0");
            head.GetComponent<SpriteRenderer>().sprite = headSprite;
            for (int i = 0; i < body.Count; i++)
            {
                body[i].GetComponent<SpriteRenderer>().sprite = bodySprite;
            }
        }

        protected override void OnGameStart()
        {
            // Looked up on each start; Update does nothing while it is still null, so the snake
            // stays still before the first start.
            blockRoot = GameObject.Find("ObjectRoot/BlockRoot").transform;
            foreach (Block b in blockRoot.GetComponentsInChildren<Block>())
            {
                Destroy(b.gameObject);
            }
            foreach (BallPickup p in blockRoot.GetComponentsInChildren<BallPickup>())
            {
                Destroy(p.gameObject);
            }
            // With the root, travelled and nextRowAt all back at 0, the first Advance spawns a row
            // straight away.
            blockRoot.position = Vector3.zero;
            travelled = 0;
            nextRowAt = 0;
            rowCount = 0;
            eatTimer = 0;
            head.position = new Vector3(0, HeadY, 0);
            SetLength(StartLength);
        }

        /// <summary>
        /// Gives back the starting length after a revive.
        /// </summary>
        public void Revive()
        {
            eatTimer = 0;
            SetLength(StartLength);
        }

        void SetLength(int n)
        {
            length = n;
            // n = 4 shows 3 balls, n = 0 or less shows none, and n = 45 shows 30.
            int shown = Mathf.Min(Mathf.Max(n - 1, 0), MaxShownBalls);
            while (body.Count < shown)
            {
                Transform ball = new GameObject("Ball").transform;
                ball.SetParent(transform, false);
                ball.gameObject.AddComponent<SpriteRenderer>().sprite = bodySprite;
                // A new ball starts in its slot below the last one, at the head's x; MoveBody
                // takes over from there.
                ball.position = new Vector3(head.position.x, HeadY - (body.Count + 1) * BallSpacing, 0);
                body.Add(ball);
            }
            while (body.Count > shown)
            {
                Destroy(body[body.Count - 1].gameObject);
                body.RemoveAt(body.Count - 1);
            }
        }

        void Update()
        {
            if (Game.Instance == null || Game.Instance.State != EGameState.Play || Game.Instance.IsPause || blockRoot == null)
            {
                return;
            }
            // Gathered once per frame and shared by Steer, the contact test and Advance.
            Block[] blocks = blockRoot.GetComponentsInChildren<Block>();
            Steer(blocks);

            Block contact = null;
            // gap starts as this frame's full scroll and shrinks to the distance from the head's
            // top to the nearest block ahead in its column, so a row stops flush on the head
            // instead of passing into it. Example: Speed 4 at 0.02 s gives 0.08, and a block
            // bottom at -3.55 cuts it to 0.05.
            float gap = Speed * Time.deltaTime;
            float headTop = HeadY + BallRadius;
            foreach (Block b in blocks)
            {
                float bottom = b.transform.position.y - BlockHalf;
                // Skips spent blocks, blocks more than half a block from the head's x, and blocks
                // whose top is already below the head's bottom.
                if (b.value <= 0 || Mathf.Abs(b.transform.position.x - head.position.x) > BlockHalf || bottom + 2 * BlockHalf < HeadY - BallRadius)
                {
                    continue;
                }
                // The 0.001 lets a block stopped exactly flush by the gap clamp count as touching.
                if (bottom <= headTop + 0.001f)
                {
                    contact = b;
                    break;
                }
                gap = Mathf.Min(gap, bottom - headTop);
            }

            if (contact != null)
            {
                Eat(contact);
            }
            else
            {
                // Cleared so that a later contact waits a full tick before its first point.
                eatTimer = 0;
                Advance(gap, blocks);
            }
            MoveBody();
        }

        /// <summary>
        /// The head's x follows the pointer's x, kept within the walls and out of the columns of
        /// blocks already beside the head.
        /// </summary>
        void Steer(Block[] blocks)
        {
            // The head moves only while mouse button 0 is held.
            if (!Input.GetMouseButton(0))
            {
                return;
            }
            float x = head.position.x;
            float min = -WallX;
            float max = WallX;
            foreach (Block b in blocks)
            {
                float y = b.transform.position.y;
                // A block counts as beside the head when it overlaps the head's height; the 0.2
                // margin leaves out a block resting on the head's top, so the player can still
                // slide out from under it.
                if (b.value > 0 && y - BlockHalf < HeadY + BallRadius - 0.2f && y + BlockHalf > HeadY - BallRadius)
                {
                    // Blocks right of the head cap max at their left edge, and the others raise
                    // min to their right edge; a head at 0.5 with a block at 2 gives max 0.999.
                    if (b.transform.position.x > x)
                    {
                        max = Mathf.Min(max, b.transform.position.x - BlockHalf - 0.001f);
                    }
                    else
                    {
                        min = Mathf.Max(min, b.transform.position.x + BlockHalf + 0.001f);
                    }
                }
            }
            float target = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            head.position = new Vector3(Mathf.Clamp(target, min, max), HeadY, 0);
        }

        /// <summary>
        /// Every tick one ball leaves the snake, one point leaves the block, and the score gains one.
        /// </summary>
        void Eat(Block block)
        {
            // Time carries over in eatTimer, so at 0.02 s a frame a point goes on every third
            // frame; at most one point goes per frame.
            eatTimer += Time.deltaTime;
            if (eatTimer < EatTick)
            {
                return;
            }
            eatTimer -= EatTick;
            block.value--;
            SetLength(length - 1);
            ScoreManager.Instance.AddScore(1);
            if (block.value <= 0)
            {
                // Kill drops the value to 0 at once, so next frame the block no longer counts as a
                // contact and the rows move again.
                block.Kill(true);
            }
            if (length <= 0)
            {
                Game.Instance.GameOver();
            }
        }

        /// <summary>
        /// Moves the rows down by step; blocks holds this frame's blocks (a new row spawns above,
        /// out of reach of the removal below).
        /// </summary>
        void Advance(float step, Block[] blocks)
        {
            blockRoot.position += Vector3.down * step;
            travelled += step;
            // Because nextRowAt starts at 0, the first call spawns a row; after that, one row
            // comes every RowSpacing of scroll.
            if (travelled >= nextRowAt)
            {
                SpawnRow();
                nextRowAt += RowSpacing;
            }

            foreach (BallPickup p in blockRoot.GetComponentsInChildren<BallPickup>())
            {
                Vector3 d = p.transform.position - head.position;
                // Picked up when within one ball diameter of the head on both axes.
                if (Mathf.Abs(d.x) < 2 * BallRadius && Mathf.Abs(d.y) < 2 * BallRadius)
                {
                    SetLength(length + p.value);
                    Destroy(p.gameObject);
                }
                else if (p.transform.position.y < RemoveY)
                {
                    Destroy(p.gameObject);
                }
            }
            // blocks was gathered before SpawnRow, so the new row is not in it; it spawns far
            // above RemoveY anyway.
            foreach (Block b in blocks)
            {
                if (b.transform.position.y < RemoveY)
                {
                    Destroy(b.gameObject);
                }
            }
        }

        /// <summary>
        /// A row of blocks, one of them cheap (1 to 3) and the others up to 5 + row number (at most
        /// 50), with two pick-ups of 1 to 5 balls, a third and two thirds of a row above it.
        /// </summary>
        void SpawnRow()
        {
            // One column always gets a block of 1 to 3, so every row has a cheap way through;
            // every other column gets a block with 70 % odds.
            int cheap = Random.Range(0, ColumnX.Length);
            // Row 0 draws 1 to 5, row 10 draws 1 to 15, and from row 45 on 1 to 50; Random.Range
            // with ints leaves out its upper bound.
            int maxValue = Mathf.Min(5 + rowCount, 50);
            for (int i = 0; i < ColumnX.Length; i++)
            {
                if (i != cheap && Random.value > 0.7f)
                {
                    continue;
                }
                Block block = PrefabManager.New("Block").GetComponent<Block>();
                block.value = i == cheap ? Random.Range(1, 4) : Random.Range(1, maxValue + 1);
                Place(block.transform, ColumnX[i], SpawnY);
            }
            for (int i = 1; i <= 2; i++)
            {
                BallPickup pickup = PrefabManager.New("BallPickup").GetComponent<BallPickup>();
                pickup.value = Random.Range(1, 6);
                // i = 1 and 2 put the pick-ups about 2.33 and 4.67 above the row, each in a random
                // column.
                Place(pickup.transform, ColumnX[Random.Range(0, ColumnX.Length)], SpawnY + RowSpacing * i / 3);
            }
            rowCount++;
        }

        void Place(Transform t, float x, float y)
        {
            t.SetParent(blockRoot, false);
            // The world position is set after parenting, so a row spawns at SpawnY however far the
            // root has scrolled.
            t.position = new Vector3(x, y, 0);
        }

        void MoveBody()
        {
            float x = head.position.x;
            for (int i = 0; i < body.Count; i++)
            {
                // Each ball moves halfway to the x of the ball ahead of it, already moved this
                // frame, so turns ripple back down the body. Example: if the head jumps from 0 to
                // 2, ball 0 goes to 1, ball 1 to 0.5 and ball 2 to 0.25.
                x = Mathf.Lerp(body[i].position.x, x, 0.5f);
                body[i].position = new Vector3(x, HeadY - (i + 1) * BallSpacing, 0);
            }
        }
    }
}
