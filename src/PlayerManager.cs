using UnityEngine;

/// <summary>
/// Plays the player's animations.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public Animator _playerAnimator;

    //  Plays the state from its start, even if it is already playing
    public void PlayAnim(E.PLAYER_ANIMATION_TYPE _type)
    {
        _playerAnimator.Play(_type.ToString(), -1, 0f);
    }
}
