// Stand-in for iTween, the tweening script (a working replacement for MoveTo and ScaleTo): the
// tween moves or scales its target a step each frame over "time" seconds of game time, sends
// "onupdate" each frame and "oncomplete" at the end through SendMessage. Ease types are accepted,
// and every tween runs at an even pace.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Vector3 from, to;
    bool local;
    float duration, elapsed;
    Hashtable args;

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (Component c in target.components.ToArray())
            if (c is iTween old && old.kind == kind)
            {
                old.kind = null;
                Destroy(old);
            }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.local = kind == "scale" || args["islocal"] is true;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.from = tween.Current;
        tween.to = (Vector3)args[kind == "move" ? "position" : "scale"];
    }

    Vector3 Current
    {
        get => kind == "scale" ? transform.localScale : local ? transform.localPosition : transform.position;
        set
        {
            if (kind == "scale")
                transform.localScale = value;
            else if (local)
                transform.localPosition = value;
            else
                transform.position = value;
        }
    }

    void Update()
    {
        if (kind == null)
            return;
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        Current = Vector3.Lerp(from, to, t);
        Send("onupdate");
        if (t >= 1)
        {
            kind = null;
            Send("oncomplete");
            Destroy(this);
        }
    }

    void Send(string callback)
    {
        if (args[callback] is string method)
            ((args[callback + "target"] as GameObject) ?? gameObject).SendMessage(method, args[callback + "params"]);
    }
}
