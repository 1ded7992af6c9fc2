using UnityEngine;

/// <summary>
/// Plays the sound effects and the waterfall loop.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager _instance = null;

    //  Indexed by E.SFXTYPE
    public AudioClip[] _sfxClips;
    public AudioSource _sfxSource;
    public AudioSource _waterfallSource;

    void Awake()
    {
        _instance = this;
    }

    public void PlaySFX(E.SFXTYPE _type)
    {
        _sfxSource.PlayOneShot(_sfxClips[(int)_type]);
    }

    public void SetWaterfallSound(bool _isPlay)
    {
        if (_isPlay)
            _waterfallSource.Play();
        else
            _waterfallSource.Stop();
    }
}
