using UnityEngine;

/// <summary>
/// Holds the materials of the selected costume.
/// </summary>
public class CostumeManager : MonoBehaviour
{
    public static CostumeManager _instance = null;

    public Material _cloudMaterial1;

    void Awake()
    {
        _instance = this;
    }
}
