using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the ball's physics and sprite, and judges a practice shot.
/// </summary>
public class BallManager : MonoBehaviour
{
    public Collider2D _ballCollider;
    public Rigidbody2D _ballRigidbody;
    public SpriteRenderer _ballSpriteRenderer;
    public StageManager _stageManager;

    //  Practice Judge
    public IEnumerator PracticeJudge(bool _isSuccess)
    {
        SoundManager._instance.PlaySFX(_isSuccess ? E.SFXTYPE.SUCCESS_GENERAL : E.SFXTYPE.FAIL);

        yield return new WaitForSeconds(1f);

        //  Puts the ball back on the tee for the next practice shot
        _stageManager.StartCoroutine(_stageManager.CoSetPractice());
    }
}
