using UnityEngine;

/// <summary>
/// Finds the start and hole points of a field among the scene's grounds.
/// </summary>
public class GroundInfoManager : MonoBehaviour
{
    public static GroundInfoManager _instance = null;

    public GroundInfo[] _groundInfos;

    void Awake()
    {
        _instance = this;
    }

    public Vector3 GetStartPos(int _field)
    {
        return GetGroundInfo(_field)._startPos.position;
    }

    public Vector3 GetHolePos(int _field)
    {
        return GetGroundInfo(_field)._holePos.position;
    }

    //  The ground whose number is this field
    private GroundInfo GetGroundInfo(int _field)
    {
        for (int i = 0; i < _groundInfos.Length; i++)
        {
            if (_groundInfos[i]._groundNum == _field)
                return _groundInfos[i];
        }

        return null;
    }
}
