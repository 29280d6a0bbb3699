// Stand-in for the iTween tween library, which no registry serves: a small working replacement
// written from its callers. Hash, MoveTo (position, time, delay, oncomplete) and ValueTo (from, to,
// time, delay, onupdate), eased linearly. Numbers may come as int or float.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    bool is_move, begun;
    float time_begin;
    Vector3 from_position;

    public static Hashtable Hash(params object[] pairs)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    /// <summary>Moves target to "position"; "oncomplete" is sent to it at the end.</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    /// <summary>Sends "onupdate" to target each frame with the value going from "from" to "to".</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    static void Launch(GameObject target, Hashtable args, bool is_move)
    {
        iTween t = target.AddComponent<iTween>();
        t.args = args;
        t.is_move = is_move;
        t.time_begin = Time.time + Number("delay", 0, args);
    }

    static float Number(string key, float value_default, Hashtable args)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value_default;
    }

    void Update()
    {
        if (Time.time < time_begin) return;
        if (!begun) { from_position = transform.position; begun = true; }
        float time = Number("time", 1, args);
        float k = time > 0 ? Math.Min(1, (Time.time - time_begin) / time) : 1;
        if (is_move)
        {
            transform.position = from_position + ((Vector3)args["position"] - from_position) * k;
        }
        else
        {
            float from = Number("from", 0, args);
            gameObject.SendMessage((string)args["onupdate"], from + (Number("to", 0, args) - from) * k);
        }
        if (k < 1) return;
        if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
        Destroy(this);
    }
}
