/*
 * Routes named events between code that registers listeners and code that fires them, through one
 * dictionary held by the singleton instance. Each name maps to one event object of a single shape:
 * no argument, one argument, or two arguments. Adding a listener creates the event the first time
 * a name is seen, while removing from or triggering an unknown name does nothing. Using a name
 * with a different argument shape than the one it was created with throws an exception.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventManager : Singleton<EventManager>
{
	/// <summary>
	/// Protected so that code outside this class and its subclasses cannot create extra instances
	/// with new.
	/// </summary>
	protected EventManager() {}

	/// <summary>
	/// Values are stored as object because the three event shapes have no common type here, so the
	/// exact runtime type is checked before each cast.
	/// </summary>
	private readonly Dictionary<string, object> eventDictionary = new Dictionary<string, object>();

	const string WRONG_TYPE_WARNING = "Event '{0}' has different type: {1}";

	public static void AddListener(string eventName, UnityEngine.Events.UnityAction listener)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnityEngine.Events.UnityEvent)))
		{
			UnityEngine.Events.UnityEvent thisEvent = (UnityEngine.Events.UnityEvent)GetEvent(eventName);
			thisEvent.AddListener(listener);

		}
		else
		{
			// Only reached when the name is absent, because a name holding another shape makes the
			// check above throw instead.
			UnityEngine.Events.UnityEvent thisEvent = new UnityEngine.Events.UnityEvent();
			thisEvent.AddListener(listener);
			AddEvent(eventName, thisEvent);
		}
	}

	public static void RemoveListener(string eventName, UnityEngine.Events.UnityAction listener)
	{
		if (!EventOfRightTypeExist(eventName, typeof(UnityEngine.Events.UnityEvent)))
			return;
		UnityEngine.Events.UnityEvent thisEvent = (UnityEngine.Events.UnityEvent)GetEvent(eventName);
		thisEvent.RemoveListener(listener);
	}

	public static void TriggerEvent(string eventName)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnityEngine.Events.UnityEvent)))
		{
			UnityEngine.Events.UnityEvent thisEvent = (UnityEngine.Events.UnityEvent)GetEvent(eventName);
			thisEvent.Invoke();
		}
	}

	public static void AddListener<T>(string eventName, UnityEngine.Events.UnityAction<T> listener)
	{
		// The check uses the closed generic type, so a name first used with AddListener<int> and
		// later with TriggerEvent<float> throws: UnitySingleParamEvent<int> does not equal
		// UnitySingleParamEvent<float>.
		if (EventOfRightTypeExist(eventName, typeof(UnitySingleParamEvent<T>)))
		{
			UnitySingleParamEvent<T> thisEvent = (UnitySingleParamEvent<T>)GetEvent(eventName);
			thisEvent.AddListener(listener);
		}
		else
		{
			UnitySingleParamEvent<T> thisEvent = new UnitySingleParamEvent<T>();
			thisEvent.AddListener(listener);
			AddEvent(eventName, thisEvent);
		}
	}

	public static void RemoveListener<T>(string eventName, UnityEngine.Events.UnityAction<T> listener)
	{
		if (!EventOfRightTypeExist(eventName, typeof(UnitySingleParamEvent<T>)))
			return;
		UnitySingleParamEvent<T> thisEvent = (UnitySingleParamEvent<T>)GetEvent(eventName);
		thisEvent.RemoveListener(listener);
	}

	public static void TriggerEvent<T>(string eventName, T arg)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnitySingleParamEvent<T>)))
		{
			UnitySingleParamEvent<T> thisEvent = (UnitySingleParamEvent<T>)GetEvent(eventName);
			thisEvent.Invoke(arg);
		}
	}

	public static void AddListener<T0, T1>(string eventName, UnityEngine.Events.UnityAction<T0, T1> listener)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnityDoubleParamEvent<T0, T1>)))
		{
			UnityDoubleParamEvent<T0, T1> thisEvent = (UnityDoubleParamEvent<T0, T1>)GetEvent(eventName);
			thisEvent.AddListener(listener);
		}
		else
		{
			UnityDoubleParamEvent<T0, T1> thisEvent = new UnityDoubleParamEvent<T0, T1>();
			thisEvent.AddListener(listener);
			AddEvent(eventName, thisEvent);
		}
	}

	public static void RemoveListener<T0, T1>(string eventName, UnityEngine.Events.UnityAction<T0, T1> listener)
	{
		if (!EventOfRightTypeExist(eventName, typeof(UnityDoubleParamEvent<T0, T1>)))
			return;
		UnityDoubleParamEvent<T0, T1> thisEvent = (UnityDoubleParamEvent<T0, T1>)GetEvent(eventName);
		thisEvent.RemoveListener(listener);
	}

	public static void TriggerEvent<T0, T1>(string eventName, T0 arg0, T1 arg1)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnityDoubleParamEvent<T0, T1>)))
		{
			UnityDoubleParamEvent<T0, T1> thisEvent = (UnityDoubleParamEvent<T0, T1>)GetEvent(eventName);
			thisEvent.Invoke(arg0, arg1);
		}
	}

	/// <summary>
	/// Returns false only when the name is absent. It compares exact types, not assignability, and
	/// throws when the name exists with another type.
	/// </summary>
	private static bool EventOfRightTypeExist(string eventName, System.Type type)
	{
		object eventObject = GetEvent(eventName);
		if (eventObject == null)
			return false;
		var eventType = eventObject.GetType();
		if (eventType != type)
		{
			throw new System.Exception(string.Format(WRONG_TYPE_WARNING, eventName, eventType));
		}
		return true;
	}
	/// <summary>
	/// Returns null both when Instance is null and when the key is missing, so callers treat either
	/// case as no event.
	/// </summary>
	private static object GetEvent(string eventName)
	{
		try
		{
			if (Singleton<EventManager>.Instance != null)
				return Singleton<EventManager>.Instance.eventDictionary[eventName];
			return null;
		}
		catch (System.Collections.Generic.KeyNotFoundException)
		{
			return null;
		}
	}
	/// <summary>
	/// When Instance is null, the new event is not stored and its listener is lost. Callers check
	/// first that the name is absent, so Dictionary.Add does not meet a duplicate key.
	/// </summary>
	private static void AddEvent(string eventName, object thisEvent)
	{
		if (Singleton<EventManager>.Instance != null)
			Singleton<EventManager>.Instance.eventDictionary.Add(eventName, thisEvent);
	}


} //~EventManager
