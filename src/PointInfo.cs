using UnityEngine;

/// <summary>
/// Holds the sprite of one aim dot, set in the editor.
/// </summary>
public class PointInfo : MonoBehaviour
{
    public SpriteRenderer _pointSprite;
}
