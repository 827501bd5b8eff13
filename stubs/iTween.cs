// A small working replacement for the iTween tween library, which no registry serves, written from
// its callers: Hash, MoveTo, RotateTo and EaseType. A tween is a component on the tweened object
// that moves it in the frame loop, evenly, over "time" seconds (1 when not given) on the axes that
// it names, then sends "oncomplete", when not empty, to "oncompletetarget" (the tweened object when
// not given). Rotations are local; a key it does not know, such as an ease, is ignored.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutBounce
    }

    bool rotate;
    bool islocal;
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.islocal = args["islocal"] is bool local && local;
        tween.from = tween.Current();
        tween.to = new Vector3(Read(args, "x", tween.from.x), Read(args, "y", tween.from.y), Read(args, "z", tween.from.z));
        tween.time = Read(args, "time", 1f);
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
    }

    static float Read(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    Vector3 Current()
    {
        return rotate ? transform.localEulerAngles : islocal ? transform.localPosition : transform.position;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float done = Math.Min(elapsed / time, 1f);
        Vector3 value = from + (to - from) * done;
        if (rotate)
        {
            transform.localEulerAngles = value;
        }
        else if (islocal)
        {
            transform.localPosition = value;
        }
        else
        {
            transform.position = value;
        }
        if (done >= 1f)
        {
            Destroy(this);
            if (!string.IsNullOrEmpty(oncomplete))
            {
                oncompletetarget.SendMessage(oncomplete);
            }
        }
    }
}
