/*
 * Relays Unity's 2D trigger enter and exit messages to public delegates; Get returns the listener
 * already on a GameObject or adds one, so repeated calls share it.
 */
using UnityEngine;

/// <summary>
/// Like UGUIEventListener, for 2D triggers: the collider's enter and exit go to the delegates.
/// </summary>
public class Trigger2DEventListener : MonoBehaviour
{
    public delegate void TriggerDelegate(Collider2D p_collider);

    public TriggerDelegate mTriggerEnter;
    public TriggerDelegate mTriggerExit;

    void OnTriggerEnter2D(Collider2D p_collider)
    {
        // An unset delegate is skipped, so a caller may listen for enter or exit alone.
        if (mTriggerEnter != null)
        {
            mTriggerEnter(p_collider);
        }
    }

    void OnTriggerExit2D(Collider2D p_collider)
    {
        if (mTriggerExit != null)
        {
            mTriggerExit(p_collider);
        }
    }

    static public Trigger2DEventListener Get(GameObject go)
    {
        Trigger2DEventListener listener = go.GetComponent<Trigger2DEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<Trigger2DEventListener>();
        }
        return listener;
    }
}
