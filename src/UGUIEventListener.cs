/*
 * Routes Unity UI events to plain C# delegates. Each override of an EventTrigger handler checks
 * whether its matching delegate field is assigned and, if so, invokes it with the event data;
 * unassigned events are ignored. The overrides never call the base methods, so entries set up in
 * EventTrigger's own trigger list do not fire. Callers obtain the component through Get and attach
 * handlers with +=.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The EventSystem reaches these handlers through the interfaces EventTrigger implements, so adding
/// this component makes the object receive every pointer, drag, selection and navigation event
/// overridden below.
/// </summary>
public class UGUIEventListener : EventTrigger
{
    public delegate void PointEventDataDelegate(PointerEventData p_eventData);
    public delegate void BaseEventDataDelegate(BaseEventData p_eventData);

    /// <summary>
    /// These are public fields rather than events, so any caller can replace all existing
    /// subscribers with = as well as add one with +=. Get hands the same instance to every caller,
    /// so those callers share these fields.
    /// </summary>
    public PointEventDataDelegate onPointerEnter;
    public PointEventDataDelegate onPointerExit;
    public PointEventDataDelegate onPointerDown;
    public PointEventDataDelegate onPointerUp;
    public PointEventDataDelegate onPointerClick;
    public PointEventDataDelegate onDrag;
    public PointEventDataDelegate onDrop;
    public PointEventDataDelegate onScroll;

    public BaseEventDataDelegate onUpdateSelected;
    public BaseEventDataDelegate onSelect;
    public BaseEventDataDelegate onDeselect;
    public BaseEventDataDelegate onMove;

    public PointEventDataDelegate onInitializePotentialDrag;
    public PointEventDataDelegate onBeginDrag;
    public PointEventDataDelegate onEndDrag;

    public BaseEventDataDelegate onSubmit;
    public BaseEventDataDelegate onCancel;

    public override void OnPointerEnter(PointerEventData p_eventData)
    {
        // The null check is needed because invoking an unassigned delegate throws
        // NullReferenceException; every handler below follows the same pattern.
        if (onPointerEnter != null)
        {
            onPointerEnter(p_eventData);
        }
    }

    public override void OnPointerExit(PointerEventData p_eventData)
    {
        if (onPointerExit != null)
        {
            onPointerExit(p_eventData);
        }
    }

    public override void OnPointerDown(PointerEventData p_eventData)
    {
        if (onPointerDown != null)
        {
            onPointerDown(p_eventData);
        }
    }
    public override void OnPointerUp(PointerEventData p_eventData)
    {
        if (onPointerUp != null)
        {
            onPointerUp(p_eventData);
        }
    }

    public override void OnPointerClick(PointerEventData p_eventData)
    {
        if (onPointerClick != null)
        {
            onPointerClick(p_eventData);
        }
    }

    public override void OnDrag(PointerEventData p_eventData)
    {
        if (onDrag != null)
        {
            onDrag(p_eventData);
        }
    }

    public override void OnDrop(PointerEventData p_eventData)
    {
        if (onDrop != null)
        {
            onDrop(p_eventData);
        }
    }

    public override void OnScroll(PointerEventData p_eventData)
    {
        if (onScroll != null)
        {
            onScroll(p_eventData);
        }
    }
    public override void OnUpdateSelected(BaseEventData p_eventData)
    {
        if (onUpdateSelected != null)
        {
            onUpdateSelected(p_eventData);
        }
    }
    public override void OnSelect(BaseEventData p_eventData)
    {
        if (onSelect != null)
        {
            onSelect(p_eventData);
        }
    }
    public override void OnDeselect(BaseEventData p_eventData)
    {
        if (onDeselect != null)
        {
            onDeselect(p_eventData);
        }
    }
    /// <summary>
    /// AxisEventData derives from BaseEventData, so the move event fits the base-data delegate; a
    /// handler must cast back to read the move direction.
    /// </summary>
    public override void OnMove(AxisEventData p_eventData)
    {
        if (onMove != null)
        {
            onMove(p_eventData);
        }
    }

    public override void OnInitializePotentialDrag(PointerEventData p_eventData)
    {
        if (onInitializePotentialDrag != null)
        {
            onInitializePotentialDrag(p_eventData);
        }
    }
    public override void OnBeginDrag(PointerEventData p_eventData)
    {
        if (onBeginDrag != null)
        {
            onBeginDrag(p_eventData);
        }
    }
    public override void OnEndDrag(PointerEventData p_eventData)
    {
        if (onEndDrag != null)
        {
            onEndDrag(p_eventData);
        }
    }

    public override void OnSubmit(BaseEventData p_eventData)
    {
        if (onSubmit != null)
        {
            onSubmit(p_eventData);
        }
    }
    public override void OnCancel(BaseEventData p_eventData)
    {
        if (onCancel != null)
        {
            onCancel(p_eventData);
        }
    }

    /// <summary>
    /// Returns the listener already on go or adds a new one, so repeated calls on the same object
    /// share one component and the callbacks they attach accumulate.
    /// </summary>
    static public UGUIEventListener Get(GameObject go)
    {
        UGUIEventListener listener = go.GetComponent<UGUIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UGUIEventListener>();
        }

        return listener;
    }
}
