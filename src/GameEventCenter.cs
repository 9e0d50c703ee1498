/*
 * Static event hub: each Event_Type maps to one combined Action, listeners are added and removed
 * by delegate arithmetic, and Broadcast calls them synchronously.
 */
using System;
using System.Collections.Generic;

public enum Event_Type
{
    PlayerAssetChange,
    PropsAmountChange,
    UnlockNewRole_Cup,
    OpenBox,
}

public static class GameEventCenter
{
    private static Dictionary<Event_Type, Action> listeners = new Dictionary<Event_Type, Action>();

    public static void AddListener(Event_Type type, Action listener)
    {
        listeners.TryGetValue(type, out Action current);
        listeners[type] = current + listener;
    }

    public static void RemoveListener(Event_Type type, Action listener)
    {
        if (listeners.TryGetValue(type, out Action current))
        {
            listeners[type] = current - listener;
        }
    }

    public static void Broadcast(Event_Type type)
    {
        if (listeners.TryGetValue(type, out Action current))
        {
            // Removing the last listener leaves a null entry, which ?. skips; types never
            // registered do nothing.
            current?.Invoke();
        }
    }
}
