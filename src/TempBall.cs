using UnityEngine;

/// <summary>
/// The extra ball a Ball prop drops. Its trigger collider lets it fall through boxes to the bottom
/// trigger, where GameView2 collects it; there it stops falling.
/// </summary>
public class TempBall : MonoBehaviour
{
    public Rigidbody2D rb2D;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<ColliderMessage>() != null)
        {
            rb2D.gravityScale = 0;
        }
    }
}
