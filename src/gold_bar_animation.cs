/*
 * Fills an image bar steadily over time; Reset empties it.
 */
using UnityEngine;
using UnityEngine.UI;

public class gold_bar_animation : MonoBehaviour
{
    public Image image;
    float _value = 0f;
    public void Reset()
    {
        _value = 0f;
        image.fillAmount = _value;
    }

    void Update()
    {
        // Grows by 0.1 per second, so the bar is full ten seconds after a reset.
        _value += 0.1f * Time.deltaTime;
        image.fillAmount = _value;
    }
}
