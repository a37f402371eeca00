using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delayed calls of any method, through the engine's Invoke. Used as Singleton&lt;InvokeManager&gt;:
/// that instance keeps the calls waiting and a hidden object carrying an InvokeManager runs them.
/// </summary>
public class InvokeManager : MonoBehaviour
{
    private InvokeManager runner;
    private readonly List<KeyValuePair<float, Action>> waitingLst = new List<KeyValuePair<float, Action>>();

    /// <summary>
    /// Calls _action after _delay seconds of game time.
    /// </summary>
    public void Invoke(float _delay, Action _action)
    {
        // The runner is made again after a scene reset destroyed it.
        if (runner == null)
        {
            runner = new GameObject("InvokeManager").AddComponent<InvokeManager>();
            runner.waitingLst.Clear();
        }
        runner.waitingLst.Add(new KeyValuePair<float, Action>(Time.time + _delay, _action));
        runner.Invoke("runDue", _delay);
    }

    /// <summary>
    /// One timer is due: runs the call that is due first.
    /// </summary>
    private void runDue()
    {
        int _first = 0;
        for (int i = 1; i < waitingLst.Count; i++)
        {
            if (waitingLst[i].Key < waitingLst[_first].Key)
            {
                _first = i;
            }
        }
        Action _action = waitingLst[_first].Value;
        waitingLst.RemoveAt(_first);
        _action();
    }
}
