using UnityEngine;

/// <summary>
/// Base of what a row of the ball mode holds: boxes (Box2) and props (Prop).
/// </summary>
public class RowItem : MonoBehaviour
{
}
