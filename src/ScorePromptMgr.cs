/*
 * Hands out ScorePrompt text effects, reusing pooled ones before instantiating the TextPrompt
 * prefab; ScorePrompt deactivates itself and calls Recycle when its fade ends.
 */
using System.Collections.Generic;
using UnityEngine;
public class ScorePromptMgr : MonoBehaviour
{
	private List<ScorePrompt> _effectPool = new List<ScorePrompt>();

	private static ScorePromptMgr _instance;

	private GameObject _tempEffectObject;

	private ScorePrompt _tempEffect;

	public static ScorePromptMgr Instance => _instance;

	private void Awake()
	{
		_instance = this;
	}

	public void Play(Vector3 p_pos, int p_score)
	{
		if (_effectPool.Count <= 0)
		{
			_tempEffectObject = Instantiate(Resources.Load("TextPrompt")) as GameObject;
			_tempEffectObject.transform.position = p_pos;
			_tempEffectObject.transform.parent = transform;
			_tempEffect = _tempEffectObject.AddComponent<ScorePrompt>();
			_tempEffect.Set(p_pos, p_score);
			_tempEffect = null;
			_tempEffectObject = null;
		}
		else
		{
			// Reuses the oldest returned prompt first; Set reactivates it and resets its alpha.
			_tempEffect = _effectPool[0];
			_effectPool.RemoveAt(0);
			_tempEffect.transform.position = p_pos;
			_tempEffect.Set(p_pos, p_score);
			_tempEffect = null;
		}
	}

	/// <summary>
	/// Adds without a duplicate check; the caller has already deactivated the prompt.
	/// </summary>
	public void Recycle(ScorePrompt p_effect)
	{
		_effectPool.Add(p_effect);
	}
}
