/*
 * Panels are switched on and off through array slots picked by E.UITYPE values, and animations are
 * started by named triggers or by playing the state named after an E.UI_ANIM_TYPE value. The
 * practice countdown lives in _practiceCount: PlayPracticeCountingAnim seeds it, and later
 * PracticeCounting calls lower it, so the calls must come in that order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and hides the game's interface and runs its animations.
/// </summary>
public class UIManager : MonoBehaviour
{
    //  Indexed by E.UITYPE
    public GameObject[] _uiObjects;
    public Text _scoreText;
    public GameObject _openBoxInFreeGiftObj;
    public GameObject _freeGiftStartButton;
    public GameObject _practiceTextObj;
    public Text _practiceCountText;
    public bool _isStopFreeCoinGetEffect;

    public Animator _coinAnimator;
    public Animator _labelAnimator1;
    public Animator _labelAnimator2;
    public Animator _uiAnimator;
    public Animator _practiceCountingAnimator;

    public Image _uiBackgroundImage;

    private int _practiceCount;

    public void SetScoreText()
    {
        _scoreText.text = GameManager._instance._score.ToString();
    }

    public void SetActive(E.UITYPE _type, bool _isActive)
    {
        _uiObjects[(int)_type].SetActive(_isActive);
    }

    public void SetPopCoinAnim()
    {
        _coinAnimator.SetTrigger("Pop");
    }

    public void SetStartButtonInFreeGift()
    {
        _freeGiftStartButton.SetActive(true);
    }

    public void PlayUIAnimation(E.UI_ANIM_TYPE _type)
    {
        // Each enum value's name must match a state in the animator.
        _uiAnimator.Play(_type.ToString());
    }

    //  Starts the practice countdown from 3
    public void PlayPracticeCountingAnim()
    {
        _practiceCount = 3;
        _practiceCountText.text = "3";
        _practiceCountText.gameObject.SetActive(true);
        _practiceCountingAnimator.SetTrigger("Counting");
    }

    //  Called by the counting animation's event
    public void PracticeCounting()
    {
        // From the seed of 3, three calls show 2, 1 and 0; nothing here stops a fourth call from
        // showing -1.
        _practiceCount--;
        _practiceCountText.text = _practiceCount.ToString();
    }
}
