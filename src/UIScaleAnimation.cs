/*
 * Pops a UI element in each time it is enabled: its scale snaps to size, then iTween eases it up
 * to full scale over time seconds.
 */
using UnityEngine;

public class UIScaleAnimation : MonoBehaviour 
{
	public iTween.EaseType easyType = iTween.EaseType.easeOutBounce;
	public float time = 0.2f;
	public Vector3 size = new Vector3(0.1f,0.1f,0.1f);

	void OnEnable()
	{
		SetScale ();
	}

	public void SetScale()
	{
		this.transform.localScale = size;
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one, "time", time, "easeType", easyType, "onComplete", "DisplayFinish"));
	}
	private void DisplayFinish()
	{
	}
}
