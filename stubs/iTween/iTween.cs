// Stand-in for the iTween library: tweens run on the frame loop as a component on the tweened
// object (easing is linear), "oncomplete"/"onupdate" are sent by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuint, easeOutBounce }
    public enum LoopType { none, loop }

    enum Kind { Move, Rotate, Scale, Shake, Value }

    Kind _kind;
    Vector3 _from, _to;
    float _time, _elapsed;
    bool _local, _loop;
    Hashtable _args;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        bool local = args["islocal"] is bool b && b;
        Launch(target, Kind.Move, local ? t.localPosition : t.position, (Vector3)args["position"], args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        bool local = args["islocal"] is bool b && b;
        Vector3 from = local ? t.localEulerAngles : t.eulerAngles;
        Vector3 to = args["rotation"] is Vector3 r ? r : from;
        if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
        Launch(target, Kind.Rotate, from, to, args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Scale, target.transform.localScale, (Vector3)args["scale"], args);
    }

    /// <summary>Shakes by up to amount on each axis, then puts the object back.</summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.Shake, target.transform.position, amount, Hash("time", time));
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, new Vector3(Convert.ToSingle(args["from"]), 0), new Vector3(Convert.ToSingle(args["to"]), 0), args);
    }

    /// <summary>Ends every tween on the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) tween.End();
    }

    static void Launch(GameObject target, Kind kind, Vector3 from, Vector3 to, Hashtable args)
    {
        // A new tween of a kind replaces the one running on the object.
        foreach (iTween old in target.GetComponents<iTween>())
            if (old._kind == kind) old.End();
        if (kind == Kind.Shake) from = target.transform.position;
        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._from = from;
        tween._to = to;
        tween._args = args;
        tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        tween._local = args["islocal"] is bool b && b;
        tween._loop = args["looptype"] is LoopType l && l != LoopType.none;
    }

    void End()
    {
        if (_kind == Kind.Shake) transform.position = _from;
        enabled = false;
        Destroy(this);
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        float k = _time <= 0 ? 1 : Math.Min(1, _elapsed / _time);
        // Easing keys are ignored, so every tween here runs linearly; iTween itself applies the
        // requested ease, and easeOutExpo when none is given.
        Vector3 v = Vector3.Lerp(_from, _to, k);
        switch (_kind)
        {
            case Kind.Move: if (_local) transform.localPosition = v; else transform.position = v; break;
            case Kind.Rotate: if (_local) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
            case Kind.Scale: transform.localScale = v; break;
            case Kind.Shake:
                // The offset stays at the full amount for the whole time, unlike iTween, whose
                // ShakePosition shakes by an amount that shrinks over the time.
                transform.position = _from + new Vector3(UnityEngine.Random.Range(-_to.x, _to.x), UnityEngine.Random.Range(-_to.y, _to.y), UnityEngine.Random.Range(-_to.z, _to.z));
                break;
            case Kind.Value: Send("onupdate", v.x); break;
        }
        if (k < 1) return;
        if (_loop) { _elapsed = 0; return; }
        End();
        Send("oncomplete", null);
    }

    void Send(string key, object value)
    {
        if (!(_args[key] is string method)) return;
        GameObject target = _args[key + "target"] as GameObject ?? gameObject;
        target.SendMessage(method, value);
    }
}
