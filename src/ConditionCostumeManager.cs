using UnityEngine;

/// <summary>
/// Counts the play that unlocks costumes by condition.
/// </summary>
public class ConditionCostumeManager : MonoBehaviour
{
    public static ConditionCostumeManager _instance = null;

    //  Perfect shots in this round
    public int _perfectOneRoundCount;

    void Awake()
    {
        _instance = this;
    }
}
