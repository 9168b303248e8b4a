/*
 * Fills the Text with God.Instance.GetString(id) on start and on every enable, leaving it
 * unchanged when God.Instance is absent.
 */
using UnityEngine;
using UnityEngine.UI;
public class StringEnable : MonoBehaviour
{
	public int id;

	private Text _text;

	private void Start()
	{
		UpdateString();
	}

	private void OnEnable()
	{
		UpdateString();
	}

	private void UpdateString()
	{
		if (_text == null)
		{
			_text = transform.GetComponent<Text>();
		}
		if (God.Instance)
		{
			_text.text = God.Instance.GetString(id);
		}
	}
}
