using UnityEngine;

/// <summary>
/// Drifts the clouds with the wind of the current hole.
/// </summary>
public class CloudManager : MonoBehaviour
{
    public Transform[] _clouds;
    public Animator _cloudAnimator;
    //  Units per second per wind power
    public float _cloudSpeed;

    private Vector3[] _startPositions;
    private int _windPower;
    private E.WIND_DIRECTION_TYPE _windDirection;

    void Start()
    {
        _startPositions = new Vector3[_clouds.Length];

        for (int i = 0; i < _clouds.Length; i++)
        {
            _startPositions[i] = _clouds[i].localPosition;
        }
    }

    void Update()
    {
        float _step = (_windDirection == E.WIND_DIRECTION_TYPE.LEFT ? -1 : 1) * _windPower * _cloudSpeed * Time.deltaTime;

        for (int i = 0; i < _clouds.Length; i++)
        {
            _clouds[i].localPosition += new Vector3(_step, 0f, 0f);
        }
    }

    public void SetCloudSpeed(int _power, E.WIND_DIRECTION_TYPE _direction)
    {
        _windPower = _power;
        _windDirection = _direction;
    }

    //  Puts every cloud back where it started
    public void InitCloud()
    {
        for (int i = 0; i < _clouds.Length; i++)
        {
            _clouds[i].localPosition = _startPositions[i];
        }
    }

    public void SetWindAnimation()
    {
        _cloudAnimator.Play("Wind");
    }
}
