/*
 * Exposes parameterless public methods that pass UI events on to a TUIManager when one is
 * assigned, and otherwise to the UIManager, or play a sound effect through the SoundManager
 * instance.
 */
using UnityEngine;

public class EventChecker : MonoBehaviour
{
    public UIManager _uiManager;
    public TUIManager _tUiManager;

    //  score update
    public void SetScore()
    {
        // When _tUiManager is set, it takes priority over _uiManager in each forwarding method, so
        // only one manager receives the call.
        if (_tUiManager != null)
            _tUiManager.SetScoreText();
        else
            _uiManager.SetScoreText();
    }

    // Get Box Key
    public void GetBoxKey()
    {
        if (_tUiManager != null)
            _tUiManager._openBoxInFreeGiftObj.SetActive(true);
        else
            _uiManager._openBoxInFreeGiftObj.SetActive(true);        
    }

    // Coin Anim
    public void SetPopCoinAnim()
    {
        if (_tUiManager !=null)
            _tUiManager.SetPopCoinAnim();
        else
            _uiManager.SetPopCoinAnim();
    }

    // enable start button
    public void SetStartButtonInFreeGift()
    {
        if (_tUiManager != null)
            _tUiManager.SetStartButtonInFreeGift();
        else
            _uiManager.SetStartButtonInFreeGift();
    }

    public void StopFreeCoinGetEffect()
    {
        if (_tUiManager != null)
            _tUiManager._isStopFreeCoinGetEffect = true;
        else
            _uiManager._isStopFreeCoinGetEffect = true;
    }

    /// <summary>
    /// Always goes to _uiManager, even when a TUIManager is assigned.
    /// </summary>
    public void PracticeCounting()
    {
        _uiManager.PracticeCounting();
    }

    /// <summary>
    /// Each sound method plays a single effect type and needs SoundManager._instance to exist.
    /// </summary>
    public void GiftBoxIdleSound()
    {
        SoundManager._instance.PlaySFX(E.SFXTYPE.FREECOIN_IDLE);
    }

    public void PointDwarfSound()
    {
        SoundManager._instance.PlaySFX(E.SFXTYPE.GNOME_POINT);
    }

    public void TutorialTouchSound()
    {
        SoundManager._instance.PlaySFX(E.SFXTYPE.TUTORIAL_TOUCH);
    }

    public void TutorialDragSound()
    {
        SoundManager._instance.PlaySFX(E.SFXTYPE.TUTORIAL_DRAG);
    }

    public void TutorialUpSound()
    {
        SoundManager._instance.PlaySFX(E.SFXTYPE.TUTORIAL_UP);
    }
}
