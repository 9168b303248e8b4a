using UnityEngine;

public class MonoBehaviourBase : MonoBehaviour
{

    /// <summary>
    /// Calls a method by name on the current Android activity, passing p_objs as its arguments.
    /// </summary>
    protected void CSharpToJava(string p_method, params object[] p_objs)
    {
        // The class handle and the activity reference are both disposed after the call.
        using (AndroidJavaClass m_ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject m_ajo = m_ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            m_ajo.Call(p_method, p_objs);
    }



}
