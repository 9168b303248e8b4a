/*
 * Shows a floating "+score" text that drifts to a random nearby point over 0.5 s, fades out over 1
 * s, then deactivates and returns itself to the ScorePromptMgr pool.
 */
using TMPro;
using UnityEngine;
public class ScorePrompt : MonoBehaviour
{
	private TextMeshPro _text;

	private float _dis_min = 1f;

	private float _dis_max = 3f;

	public void Set(Vector3 p_pos, int p_score)
	{
		if (_text == null)
		{
			_text = GetComponent<TextMeshPro>();
		}
		gameObject.SetActive(true);
		_text.alpha = 1f;
		_text.text = "+" + p_score;
		transform.position = p_pos;
		// The sign flips are stored in the fields, so they carry over between reuses;
		// Random.Range(0, 100) > 50 holds for 49 of the 100 possible values.
		if (Random.Range(0, 100) > 50)
		{
			_dis_min *= -1f;
		}
		if (Random.Range(0, 100) > 50)
		{
			_dis_max *= -1f;
		}
		Vector3 vector = new Vector3(Random.Range(_dis_min, _dis_max), Random.Range(_dis_min, _dis_max), Random.Range(_dis_min, _dis_max));
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + vector, "islocal", true, "time", 0.5f, "oncomplete", "OnDoneMove", "oncompletetarget", gameObject));
	}

	private void OnDoneMove()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 1, "onupdate", "OnFadeUpdate", "oncomplete", "OnFadeToComplete"));
	}

	private void OnFadeUpdate(object p_value)
	{
		_text.alpha = (float)p_value;
	}

	private void OnFadeToComplete()
	{
		gameObject.SetActive(false);
		ScorePromptMgr.Instance.Recycle(this);
	}
}
