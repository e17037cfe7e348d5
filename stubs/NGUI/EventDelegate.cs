// Stand-in for NGUI's EventDelegate (NGUI, not rebuilt): a target's method by name, or a callback, with its parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;
        [SerializeField] object mValue;

        public Parameter() { }
        public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }
        public Parameter(object val) { mValue = val; }

        // The set value, else the named field or property of obj, else obj itself.
        public object value
        {
            get
            {
                if (mValue != null) return mValue;
                if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                FieldInfo fi = obj.GetType().GetField(this.field, flags);
                if (fi != null) return fi.GetValue(obj);
                PropertyInfo pi = obj.GetType().GetProperty(this.field, flags);
                return pi != null ? pi.GetValue(obj) : null;
            }
            set { mValue = value; }
        }
    }

    public MonoBehaviour target;
    public string methodName;
    [SerializeField] Parameter[] mParameters;
    Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    // One slot per parameter of the target method.
    public Parameter[] parameters
    {
        get
        {
            if (mParameters == null)
            {
                MethodInfo method = FindMethod();
                int count = method != null ? method.GetParameters().Length : 0;
                mParameters = new Parameter[count];
                for (int i = 0; i < count; i++) mParameters[i] = new Parameter();
            }
            return mParameters;
        }
    }

    MethodInfo FindMethod()
    {
        if (target == null || string.IsNullOrEmpty(methodName)) return null;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        int wanted = mParameters != null ? mParameters.Length : -1;
        MethodInfo found = null;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly))
            {
                if (m.Name != methodName) continue;
                if (wanted < 0 || m.GetParameters().Length == wanted) return m;
                if (found == null) found = m;
            }
        }
        return found;
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        MethodInfo method = FindMethod();
        if (method == null)
        {
            Debug.LogError("EventDelegate: no method " + methodName + " on " + (target != null ? target.name : "null"));
            return false;
        }
        ParameterInfo[] infos = method.GetParameters();
        object[] args = new object[infos.Length];
        for (int i = 0; i < args.Length; i++)
        {
            args[i] = mParameters != null && i < mParameters.Length && mParameters[i] != null ? mParameters[i].value : null;
        }
        object result;
        try
        {
            result = method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
        if (result is IEnumerator routine)
        {
            target.StartCoroutine(routine);
        }
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null) list[i].Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        list.Add(ev);
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        list.Clear();
        list.Add(del);
    }
}
