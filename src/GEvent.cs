/*
 * Builds analytics events that gather key/value content and are sent once, when disposed, as one
 * debug log line. Two static dictionaries are shared by all events: props, filled by OnLogin and
 * SetProps, is merged into each event's content at sending, while userProps, filled by
 * SetUserProp(s), is only stored here. The factory methods fix each kind's name, so a caller
 * creates an event, chains AddContent calls and lets the using block end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// An analytics event: it gathers its content with AddContent and is sent when disposed (the end
/// of its using block). Sending writes the event to the log; the player's
/// properties set with SetProps/SetUserProp(s) go with every later event.
/// </summary>
public class GEvent : IDisposable
{
    public enum Kind
    {
        Game,
        Track,
        Registration,
        CompleteRegistration,
        Login,
        Revenue,
        AdRevenue,
    }

    /// <summary>
    /// Static, so a value set once stays for every later event until the same key is set again.
    /// </summary>
    private static readonly Dictionary<string, object> props = new Dictionary<string, object>();
    private static readonly Dictionary<string, object> userProps = new Dictionary<string, object>();

    public string Name { get; }
    public Kind Type { get; }
    public Dictionary<string, object> Content { get; } = new Dictionary<string, object>();
    private bool sent;

    private GEvent(Kind type, string name)
    {
        Type = type;
        Name = name;
    }

    public static GEvent GameEvent(string name, bool thirdParty = true) => new GEvent(Kind.Game, name);

    public static GEvent TackEvent(string name, bool thirdParty = true) => new GEvent(Kind.Track, name);

    public static GEvent RegistrationEvent() => new GEvent(Kind.Registration, "registration");

    public static GEvent CompleteRegistrationEvent() => new GEvent(Kind.CompleteRegistration, "complete_registration");

    public static GEvent LoginEvent() => new GEvent(Kind.Login, "login");

    public static GEvent RevenueEvent() => new GEvent(Kind.Revenue, "revenue");

    /// <summary>Sends an ad's paid revenue at once.</summary>
    public static void ADRevenueEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
    {
        using (var e = new GEvent(Kind.AdRevenue, "ad_revenue"))
        {
            e.AddContent("ad_unit_id", adUnitId).AddContent("ad_info", adInfo?.ToString());
        }
    }

    /// <summary>Names the player in the events that follow.</summary>
    public static void OnLogin(string userId, string customId)
    {
        props["user_id"] = userId;
        props["custom_id"] = customId;
    }

    public static void SetProps(Dictionary<string, object> values)
    {
        foreach (var kv in values)
            props[kv.Key] = kv.Value;
    }

    public static void SetUserProp(string key, object value, bool once = false)
    {
        // With once, the first value stored for a key stays; without it, the new value replaces
        // the old.
        if (once && userProps.ContainsKey(key))
            return;
        userProps[key] = value;
    }

    public static void SetUserProps(Dictionary<string, object> values)
    {
        foreach (var kv in values)
            userProps[kv.Key] = kv.Value;
    }

    public GEvent AddContent(string key, object value)
    {
        Content[key] = value;
        return this;
    }

    public void Dispose()
    {
        // A second Dispose, such as an explicit call inside the using block, logs nothing.
        if (sent)
            return;
        sent = true;
        foreach (var kv in props)
            Content.TryAdd(kv.Key, kv.Value);
        Debug.Log($"[GEvent] {Type} {Name} {string.Join(", ", Content.Select(kv => kv.Key + "=" + kv.Value))}");
    }
}
