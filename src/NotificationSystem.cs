/*
 * Handlers are found by reflection from the event's runtime type. Any object with a matching
 * public HandleEvent can subscribe, and objects without one are passed over.
 */
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Delivers an event to each subscriber's public HandleEvent for the event's type, in subscription
/// order. Destroyed subscribers are skipped and dropped.
/// </summary>
public static class NotificationSystem
{
    static List<object> _subscribers = new List<object>();

    public static void Subscribe(object p_subscriber)
    {
        if (!_subscribers.Contains(p_subscriber))
        {
            _subscribers.Add(p_subscriber);
        }
    }

    public static void Publish(object p_event)
    {
        // Iterates a copy, so entries can be removed during delivery; a subscriber added during
        // delivery first receives the next event.
        foreach (object subscriber in _subscribers.ToArray())
        {
            // A destroyed Unity object compares equal to null, so it is removed instead of being
            // invoked.
            if (subscriber is UnityEngine.Object o && o == null)
            {
                _subscribers.Remove(subscriber);
                continue;
            }
            MethodInfo handler = subscriber.GetType().GetMethod("HandleEvent", new[] { p_event.GetType() });
            if (handler != null)
            {
                try
                {
                    handler.Invoke(subscriber, new[] { p_event });
                }
                catch (TargetInvocationException e)
                {
                    // Rethrows the handler's own exception with its stack trace, which also stops
                    // delivery to later subscribers.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }
}
