using UnityEngine;

/// <summary>
/// Plays the scene's particles and shows the wind particle for the current wind.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    //  Indexed by E.PARTICLE_TYPE
    public ParticleSystem[] _particles;
    //  Indexed by E.PARTICLE_WIND_INDEX
    public GameObject[] _windParticles;

    public void PlayParticle(E.PARTICLE_TYPE _type)
    {
        _particles[(int)_type].Play();
    }

    //  Shows only the wind particle for this direction and power
    public void CoSetWind(E.WIND_DIRECTION_TYPE _direction, int _power)
    {
        int _index = (int)E.PARTICLE_WIND_INDEX.DEFAULT;

        if (_power > 0)
        {
            if (_direction == E.WIND_DIRECTION_TYPE.LEFT)
                _index = (int)E.PARTICLE_WIND_INDEX.LEFT_WEAK + _power - 1;
            else
                _index = (int)E.PARTICLE_WIND_INDEX.RIGHT_WEAK + _power - 1;
        }

        for (int i = 0; i < _windParticles.Length; i++)
        {
            _windParticles[i].SetActive(i == _index);
        }
    }
}
