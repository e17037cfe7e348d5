// Stand-in for NGUI's EventDelegate (NGUI, not rebuilt): a target's method by name, with its parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
    }

    public MonoBehaviour target;
    public string methodName;
    [SerializeField] Parameter[] mParameters;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    // One slot per parameter of the target method.
    public Parameter[] parameters
    {
        get
        {
            if (mParameters == null)
            {
                mParameters = new Parameter[FindMethod().GetParameters().Length];
                for (int i = 0; i < mParameters.Length; i++) mParameters[i] = new Parameter();
            }
            return mParameters;
        }
    }

    // The method of that name, private or inherited; with parameters set, the overload taking as many.
    MethodInfo FindMethod()
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        MethodInfo found = null;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name != methodName) continue;
                if (mParameters == null || m.GetParameters().Length == mParameters.Length) return m;
                if (found == null) found = m;
            }
        }
        return found;
    }

    public void Execute()
    {
        MethodInfo method = FindMethod();
        if (method == null)
        {
            Debug.LogError("EventDelegate: no method " + methodName + " on " + target.name);
            return;
        }
        object[] args = new object[method.GetParameters().Length];
        for (int i = 0; i < args.Length && mParameters != null && i < mParameters.Length; i++)
        {
            args[i] = mParameters[i].obj;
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
    }

    public static void Execute(List<EventDelegate> list)
    {
        // NGUI's Execute does nothing for a null list, but here a null list throws.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Execute();
        }
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        // NGUI's Add skips a delegate equal to one already listed, but here it is added again and
        // so runs twice.
        list.Add(ev);
    }
}
