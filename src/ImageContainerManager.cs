using UnityEngine;

/// <summary>
/// Holds the costume thumbnails, indexed by costume id.
/// </summary>
public class ImageContainerManager : MonoBehaviour
{
    public Sprite[] _costumeTumbSprites;
}
