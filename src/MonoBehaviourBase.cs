using UnityEngine;

public class MonoBehaviourBase : MonoBehaviour
{

    /// <summary>
    /// Calls a method by name on the current Android activity, passing p_objs as its arguments.
    /// </summary>
    protected void CSharpToJava(string p_method, params object[] p_objs)
    {
        AndroidJavaClass m_ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The activity reference is disposed after the call; the class handle is not.
        using (AndroidJavaObject m_ajo = m_ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            m_ajo.Call(p_method, p_objs);
    }



}
