using UnityEngine;

namespace SnakeBalls
{
    /// <summary>
    /// A numbered block of a snake run, under ObjectRoot/BlockRoot. BallSnake takes its points.
    /// </summary>
    public class Block : MonoBehaviour
    {
        public int value;

        private bool killed;

        /// <summary>
        /// Removes the block at the end of the frame; with effect, an Explode1 burst stays for 0.5 s.
        /// Its value drops to 0 at once, so the snake stops touching it.
        /// </summary>
        public void Kill(bool effect)
        {
            if (killed)
            {
                return;
            }
            killed = true;
            value = 0;
            if (effect)
            {
                GameObject explode = PrefabManager.New("Explode1");
                explode.transform.SetParent(transform.parent, false);
                explode.transform.position = transform.position + Vector3.back;
                Destroy(explode, 0.5f);
            }
            Destroy(gameObject);
        }
    }
}
