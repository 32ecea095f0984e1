// Stand-in for iTween: a tween is a component on its target that moves, scales or shakes the
// target's transform over its "time" in scaled time (every easing is linear here), then sends its
// "oncomplete" message with "oncompleteparams" to the target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuart, easeOutQuint, easeOutBack, easeInOutBounce }

    int kind;
    Vector3 from, to, amount;
    float time, elapsed;
    string oncomplete;
    object oncompleteparams;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // An odd last argument is dropped here, while iTween logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Begin(target, args, 0, target.transform.localScale, (Vector3)args["scale"]); }
    public static void MoveTo(GameObject target, Hashtable args) { Begin(target, args, 1, target.transform.position, (Vector3)args["position"]); }
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        object a = args["amount"];
        iTween t = Begin(target, args, 2, target.transform.localPosition, target.transform.localPosition);
        t.amount = a is Vector2 v2 ? (Vector3)v2 : a is Vector3 v3 ? v3 : new Vector3(args["x"] is float x ? x : 0, 0, 0);
    }

    static iTween Begin(GameObject target, Hashtable args, int kind, Vector3 from, Vector3 to)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.from = from;
        t.to = to;
        // A time given as an int or a double gives one second here, while iTween converts it to
        // float.
        t.time = args["time"] is float f ? f : 1f;
        t.oncomplete = args["oncomplete"] as string;
        t.oncompleteparams = args["oncompleteparams"];
        return t;
    }

    void Update()
    {
        if (time < 0) return;
        elapsed += Time.deltaTime;
        float k = time <= 0 ? 1 : Mathf.Min(1, elapsed / time);
        if (kind == 0) transform.localScale = Vector3.Lerp(from, to, k);
        else if (kind == 1) transform.position = Vector3.Lerp(from, to, k);
        else transform.localPosition = from + amount * ((1 - k) * Random.Range(-1f, 1f));
        if (k < 1) return;
        time = -1;
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete, oncompleteparams);
    }
}
