/*
 * A string-keyed registry of parameterless UnityEvents, reached through a single instance that is
 * created on first use. Every listener added under a name joins one shared UnityEvent, which is
 * created by the first add for that name. Triggering a name invokes all of its listeners. Removing
 * from or triggering a name that was never added does nothing. EventNames holds the string keys
 * that callers pass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class EventManager
{
    public static EventManager instance = null;

    /// <summary>
    /// Maps each name to the one UnityEvent holding its listeners; an entry stays even after all
    /// its listeners are removed.
    /// </summary>
    private readonly Dictionary<string, UnityEvent> eventDictionary;

    private EventManager()
    {
        eventDictionary = new Dictionary<string, UnityEvent>();
    }

    public static EventManager Instance
    {
        get
        {
            // Any static method reaches this getter, so no setup call is needed before adding
            // listeners.
            if (instance == null)
            {
                instance = new EventManager();
            }
            return instance;
        }
    }

    public static void AddEventListener(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        // A known name gets the listener added to its existing event; an unknown name gets a new
        // event, which is then stored.
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);

            Instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    public static void RemoveEventListener(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    public static void TriggerEvent(string eventName)
    {
        UnityEvent thisEvent = null;
        // Names with no entry are skipped silently, so an event triggered before anyone subscribes
        // is lost.
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }
}

public class EventNames
{
    public static string NO_MONEY = "no_money";
    public static string CLOUD_LOAD_START = "cloud_load_start";
    public static string CLOUD_LOADED = "cloud_loaded";
    public static string BUY = "buy";
    public static string UPDATE_GUI = "update_gui";
    public static string REWARD_SHOWN = "reward_shown";
    public static string REWARD_CANCELED = "reward_canceled";
}
