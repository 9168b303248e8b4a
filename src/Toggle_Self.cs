using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A Toggle that also raises toggleClickEvent when it is clicked.
/// </summary>
public class Toggle_Self : Toggle
{
    public UnityEvent toggleClickEvent = new UnityEvent();

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        toggleClickEvent.Invoke();
    }
}
