using UnityEngine;

/// <summary>
/// Relays a trigger entry to the method chosen in the scene (GameView2.OnBallBottomTrigger on the
/// bottom trigger). The entering collider is left in TriggerCollision2D for that method to read.
/// </summary>
public class ColliderMessage : MonoBehaviour
{
    public static Collider2D TriggerCollision2D;

    public MonoBehaviour target;
    public string methodName;

    void OnTriggerEnter2D(Collider2D collision)
    {
        TriggerCollision2D = collision;
        target.SendMessage(methodName);
    }
}
