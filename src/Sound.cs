/*
 * Plays an AudioSource and hands itself back to AudioManager when the clip ends; calling Recycle
 * early cancels that pending callback.
 */
using UnityEngine;
public class Sound : MonoBehaviour
{
	private AudioSource _source;

	public void Init(AudioSource p_source)
	{
		_source = p_source;
		Play();
	}

	public void Play()
	{
		if (_source)
		{
			_source.Play();
			Invoke("Recycle", _source.clip.length);
		}
	}

	public void Recycle()
	{
		if (IsInvoking("Recycle"))
		{
			CancelInvoke("Recycle");
		}
		AudioManager.Instance.Recycle(this);
	}
}
