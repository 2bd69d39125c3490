using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Events by name, such as "Questions_Loaded" and "Game_Ended".
/// </summary>
public class EventManager
{
    static Dictionary<string, UnityEvent> events = new Dictionary<string, UnityEvent>();

    public static void StartListening(string eventName, UnityAction listener)
    {
        if (!events.ContainsKey(eventName))
            events.Add(eventName, new UnityEvent());
        events[eventName].AddListener(listener);
    }
    public static void StopListening(string eventName, UnityAction listener)
    {
        if (events.ContainsKey(eventName))
            events[eventName].RemoveListener(listener);
    }
    public static void TriggerEvent(string eventName)
    {
        Debug.Log("Event: " + eventName);
        if (events.ContainsKey(eventName))
            events[eventName].Invoke();
    }
}
