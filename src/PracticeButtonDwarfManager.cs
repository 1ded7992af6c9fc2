using UnityEngine;

/// <summary>
/// Shows the dwarf beside the practice button.
/// </summary>
public class PracticeButtonDwarfManager : MonoBehaviour
{
    public static PracticeButtonDwarfManager _instance = null;

    public GameObject _dwarfObj;

    void Awake()
    {
        _instance = this;
    }

    public void Reset()
    {
        _dwarfObj.SetActive(false);
    }
}
