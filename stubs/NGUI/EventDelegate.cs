// Stands in for NGUI's EventDelegate: a callback list entry that calls a delegate, or a method by
// name on a target script (as a button or tween set up in the editor does).
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // A copied prefab's entry (Instantiate) calls the same method on the copy of its target; a
    // callback set by code is not copied.
    private EventDelegate() { }

    private MonoBehaviour mTarget;
    private string mMethodName;
    private Callback mCallback;
    private MethodInfo mMethod;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    /// Retargeting keeps the method name; the method is looked up again on the new target.
    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mMethod = null; }
    }

    public string methodName
    {
        get { return mMethodName; }
    }

    /// Calls the callback, or the named parameterless method on the target (any visibility).
    /// Returns false when there is nothing alive to call.
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        if (mMethod == null) mMethod = Engine.FindMethod(mTarget.GetType(), mMethodName, 0);
        if (mMethod == null)
        {
            Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
            return false;
        }
        try
        {
            mMethod.Invoke(mTarget, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    /// Runs the delegates the list holds when called; callbacks may change the list meanwhile.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null) del.Execute();
        }
    }

    /// Appends the callback unless the same callback is already in the list.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
        {
            if (del != null && del.mCallback != null && del.mCallback.Equals(callback)) return del;
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    /// Replaces whatever the list holds with the one callback.
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }
}
