/*
 * Restarts the fish's Idle animation on enable, triggers Escape when a Ball-tagged collider
 * enters, and can re-trigger Idle.
 */
using UnityEngine;

public class FishInfo : MonoBehaviour
{
	public Animator _fishAnimator;

	void OnEnable()
	{
		_fishAnimator.Play("Idle", -1, 0);
	}

	void OnTriggerEnter2D(Collider2D _col)
	{
		if(_col.CompareTag("Ball"))
		{
			_fishAnimator.SetTrigger("Escape");
		}
	}

	public void SetFishIdle()
	{
		_fishAnimator.SetTrigger("Idle");
	}
}
