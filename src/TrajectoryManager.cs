using UnityEngine;

/// <summary>
/// Keeps two groups of aim dots: group 1 is the current aim, group 2 the faded aim of the last shot.
/// </summary>
public class TrajectoryManager : MonoBehaviour
{
    public static TrajectoryManager _instance = null;

    //  Both groups have the same length
    public PointInfo[] _pointGroup1;
    public PointInfo[] _pointGroup2;

    void Awake()
    {
        _instance = this;
    }

    //  Moves the current aim into the faded group and hides the current aim
    public void SetPointGroup()
    {
        for (int i = 0; i < _pointGroup1.Length; i++)
        {
            _pointGroup2[i].transform.position = _pointGroup1[i].transform.position;
            _pointGroup2[i].gameObject.SetActive(_pointGroup1[i].gameObject.activeSelf);

            Color _color = _pointGroup1[i]._pointSprite.color;
            _color.a = 0.5f;
            _pointGroup2[i]._pointSprite.color = _color;

            _pointGroup1[i].gameObject.SetActive(false);
        }
    }

    public void ResetPoint()
    {
        for (int i = 0; i < _pointGroup1.Length; i++)
        {
            _pointGroup1[i].gameObject.SetActive(false);
            _pointGroup2[i].gameObject.SetActive(false);
        }
    }

    //  Keeps the faded aim shown during practice
    public void SetPracticePoint()
    {
        for (int i = 0; i < _pointGroup1.Length; i++)
        {
            _pointGroup1[i].gameObject.SetActive(false);
        }
    }
}
