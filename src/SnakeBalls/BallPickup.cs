using UnityEngine;

namespace SnakeBalls
{
    /// <summary>
    /// A numbered pick-up of a snake run: BallSnake grows by value when its head reaches it.
    /// </summary>
    public class BallPickup : MonoBehaviour
    {
        public int value;
    }
}
