using UnityEngine;
using System.Collections;

public class CloudInfo : MonoBehaviour
{
	public Transform _cloudTr;
	public ParticleSystem _cloudParticle;

	/// <summary>
	/// Moves the particle to the cloud, shows it, and hides it again after 1.5 seconds; a pop
	/// before then stops the earlier wait.
	/// </summary>
	public void PopCloud()
	{
		_cloudParticle.transform.position = _cloudTr.position;
		_cloudParticle.gameObject.SetActive(true);

		SoundManager._instance.PlaySFX(E.SFXTYPE.SUCCESS_GENERAL);

		StopAllCoroutines();
		StartCoroutine(AutoSetActiveFalse());
	}

	IEnumerator AutoSetActiveFalse()
	{
		yield return new WaitForSeconds(1.5f);

		_cloudParticle.gameObject.SetActive(false);
	}
}
