// Stand-in for iTween (Pixelplacement's tween library, not rebuilt): MoveTo along a path at a speed on game time, Pause / Resume, oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // The ease and loop types the views use.
    public enum EaseType
    {
        linear,
    }

    public enum LoopType
    {
        none,
        pingPong,
    }

    Hashtable args;
    Vector3[] points;
    bool isLocal;
    bool orientToPath;
    bool pingPong;
    float time;
    float delay = 0f;
    float elapsed = 0f;
    bool reverse = false;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd trailing argument is dropped and a repeated key overwrites the earlier one.
        // iTween's Hash logs an error and returns null for an odd count, and its Add throws on a
        // repeated key.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().Init(args);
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

    // An editor gizmo in iTween; a player draws none.
    public static void DrawPath(Transform[] path)
    {
    }

    void Init(Hashtable table)
    {
        args = table;
        // Each of islocal, orienttopath, looptype, delay, path and speed must be present or this
        // throws; iTween defaults the first four and also takes time instead of speed. easetype is
        // never read, so moves run linearly, unlike iTween's eased default.
        isLocal = (bool)args["islocal"];
        orientToPath = (bool)args["orienttopath"];
        pingPong = (LoopType)args["looptype"] == LoopType.pingPong;
        delay = Convert.ToSingle(args["delay"]);

        // The move starts where the object stands; the path is padded with one control point at each end.
        Vector3 start = isLocal ? transform.localPosition : transform.position;
        List<Vector3> list = new List<Vector3> { start };
        foreach (Transform point in (Transform[])args["path"])
        {
            if (list.Count > 1 || point.position != start) list.Add(point.position);
        }
        if (list.Count == 1) list.Add(start);
        points = new Vector3[list.Count + 2];
        list.CopyTo(points, 1);
        int last = points.Length - 1;
        points[0] = points[1] + (points[1] - points[2]);
        points[last] = points[last - 1] + (points[last - 1] - points[last - 2]);

        time = PathLength() / Convert.ToSingle(args["speed"]);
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
        Apply(reverse ? 1f - t : t);
        if (t < 1f) return;

        if (pingPong)
        {
            elapsed = 0f;
            reverse = !reverse;
        }
        else
        {
            Destroy(this);
            enabled = false;
        }
        GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
        receiver.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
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
}
