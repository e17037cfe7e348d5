// Stand-in for iTween (Pixelplacement's tween library, not rebuilt): MoveTo a position or along a path on game time, Pause / Resume, oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic,
        punch,
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong,
    }

    Hashtable args;
    Vector3[] points;
    bool isLocal;
    bool orientToPath;
    EaseType easeType = EaseType.easeOutExpo;
    LoopType loopType = LoopType.none;
    float time = 1f;
    float delay = 0f;
    float elapsed = 0f;
    bool reverse = false;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.Init(new Hashtable(args, StringComparer.OrdinalIgnoreCase));
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
        }
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = true;
        }
    }

    // iTween draws the path as an editor gizmo; a player has no gizmos to draw.
    public static void DrawPath(Transform[] path)
    {
    }

    void Init(Hashtable table)
    {
        args = table;
        isLocal = args["islocal"] is bool local && local;
        orientToPath = args["orienttopath"] is bool orient && orient;
        if (args["easetype"] != null) easeType = args["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString(), true);
        if (args["looptype"] != null) loopType = args["looptype"] is LoopType l ? l : (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true);
        if (args["delay"] != null) delay = Convert.ToSingle(args["delay"]);
        if (args["time"] != null) time = Convert.ToSingle(args["time"]);

        Vector3 start = isLocal ? transform.localPosition : transform.position;
        Vector3[] path;
        if (args["path"] is Transform[] pathTransforms)
        {
            path = new Vector3[pathTransforms.Length];
            for (int i = 0; i < path.Length; i++) path[i] = pathTransforms[i].position;
        }
        else if (args["path"] is Vector3[] pathPoints)
        {
            path = pathPoints;
        }
        else
        {
            path = new Vector3[] { args["position"] is Transform t ? t.position : (Vector3)args["position"] };
        }

        // The move starts where the object stands; the path is padded with one control point at each end.
        List<Vector3> list = new List<Vector3> { start };
        foreach (Vector3 point in path)
        {
            if (list.Count > 1 || point != start) list.Add(point);
        }
        if (list.Count == 1) list.Add(start);
        points = new Vector3[list.Count + 2];
        list.CopyTo(points, 1);
        int last = points.Length - 1;
        points[0] = points[1] + (points[1] - points[2]);
        points[last] = points[last - 1] + (points[last - 1] - points[last - 2]);

        if (args["speed"] != null)
        {
            time = PathLength() / Convert.ToSingle(args["speed"]);
        }
    }

    void Update()
    {
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            return;
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
        Apply(Ease(easeType, reverse ? 1f - t : t));
        if (t < 1f) return;

        if (loopType == LoopType.none)
        {
            Destroy(this);
            enabled = false;
        }
        else
        {
            elapsed = 0f;
            reverse = loopType == LoopType.pingPong ? !reverse : false;
        }
        GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
        if (args["oncomplete"] is string method)
        {
            receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }

    void Apply(float t)
    {
        Vector3 point = PointOnPath(t);
        if (isLocal) transform.localPosition = point;
        else transform.position = point;

        if (orientToPath)
        {
            Vector3 ahead = PointOnPath(Mathf.Clamp(t + 0.05f, 0f, 1f));
            if (isLocal && transform.parent != null) ahead = transform.parent.TransformPoint(ahead.x, ahead.y, ahead.z);
            transform.LookAt(ahead);
        }
    }

    // Catmull-Rom spline through the points, as iTween's paths.
    Vector3 PointOnPath(float t)
    {
        int sections = points.Length - 3;
        int i = Math.Max(0, Math.Min((int)Math.Floor(t * sections), sections - 1));
        float u = t * sections - i;
        Vector3 a = points[i], b = points[i + 1], c = points[i + 2], d = points[i + 3];
        return ((a * -1f + b * 3f - c * 3f + d) * (u * u * u) + (a * 2f - b * 5f + c * 4f - d) * (u * u) + (c - a) * u + b * 2f) * 0.5f;
    }

    float PathLength()
    {
        float length = 0f;
        int steps = (points.Length - 2) * 20;
        Vector3 previous = PointOnPath(0f);
        for (int i = 1; i <= steps; i++)
        {
            Vector3 next = PointOnPath(i / (float)steps);
            length += Vector3.Distance(previous, next);
            previous = next;
        }
        return length;
    }

    // Each curve family is given by its ease-in; ease-out and ease-in-out are mirrored from it.
    static float Ease(EaseType type, float t)
    {
        if (type == EaseType.linear || type == EaseType.punch) return t;
        if (type == EaseType.spring)
        {
            return (float)(Math.Sin(t * Math.PI * (0.2 + 2.5 * t * t * t)) * Math.Pow(1 - t, 2.2) + t) * (1f + 1.2f * (1f - t));
        }
        int index = type > EaseType.spring ? (int)type - 2 : (int)type;
        int family = index / 3;
        switch (index % 3)
        {
            case 0: return EaseIn(family, t);
            case 1: return 1f - EaseIn(family, 1f - t);
            default: return t < 0.5f ? EaseIn(family, 2f * t) * 0.5f : 1f - EaseIn(family, 2f - 2f * t) * 0.5f;
        }
    }

    static float EaseIn(int family, float t)
    {
        switch (family)
        {
            case 4: return (float)(1 - Math.Cos(t * Math.PI / 2));
            case 5: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case 6: return (float)(1 - Math.Sqrt(Math.Max(0, 1 - t * t)));
            case 7: return 1f - BounceOut(1f - t);
            case 8: return t * t * (2.70158f * t - 1.70158f);
            case 9: return t <= 0f || t >= 1f ? t : (float)(-Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
            default: return (float)Math.Pow(t, family + 2);
        }
    }

    static float BounceOut(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
