/*
 * Drains a UI image's fill at 0.1 per second, so a bar Set to full empties in ten seconds and then
 * hides itself; Update does nothing until Set has run once.
 */
using UnityEngine;

public class BuffTimer : MonoBehaviour {

	UnityEngine.UI.Image _bar;

    public void Set()
    {
        if (_bar == null)
        {
            _bar = transform.GetComponent<UnityEngine.UI.Image>();
        }
        _bar.fillAmount = 1;
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (_bar == null)
            return;
        _bar.fillAmount -= 0.1f * Time.deltaTime;
        if (_bar.fillAmount <= 0)
        {
            gameObject.SetActive(false);
            // An expired bar returns under View_buffTimer, which frees its pos slot.
            transform.parent = View_buffTimer.Instance.transform;
        }
    }


}
