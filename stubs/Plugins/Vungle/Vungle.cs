// Stands in for the Vungle SDK for Unity (Vungle): init fires onInitializeEvent; a placement given to init always
// has an ad ready (isAdvertAvailable; loadAd fires adPlayableEvent true), and playAd fires onAdStartedEvent, then
// onAdFinishedEvent with the ad watched to the end (IsCompletedView), at once, as the Unity Ads stand-in reports.
// The SDK's state (handlers, placements) lives with its hidden object "VungleManager", kept across scenes; the
// engine's Reset destroys it, and the next call starts the SDK afresh.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Vungle
{
    static GameObject s_Manager;
    static readonly HashSet<string> s_Placements = new HashSet<string>();
    static Action<string> s_OnAdStarted;
    static Action<string, AdFinishedEventArgs> s_OnAdFinished;
    static Action<string, bool> s_AdPlayable;
    static Action<string> s_OnLog;
    static Action s_OnInitialize;

    public static event Action<string> onAdStartedEvent { add { Session(); s_OnAdStarted += value; } remove { s_OnAdStarted -= value; } }
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent { add { Session(); s_OnAdFinished += value; } remove { s_OnAdFinished -= value; } }
    public static event Action<string, bool> adPlayableEvent { add { Session(); s_AdPlayable += value; } remove { s_AdPlayable -= value; } }
    public static event Action<string> onLogEvent { add { Session(); s_OnLog += value; } remove { s_OnLog -= value; } }
    public static event Action onInitializeEvent { add { Session(); s_OnInitialize += value; } remove { s_OnInitialize -= value; } }

    public static void init(string appId, string[] placements)
    {
        Session();
        foreach (string p in placements ?? new string[0])
            if (!string.IsNullOrEmpty(p)) s_Placements.Add(p);
        Debug.Log("[Vungle] init " + appId + ": " + string.Join(", ", s_Placements));
        if (s_OnInitialize != null) s_OnInitialize();
    }

    public static void onPause() { }
    public static void onResume() { }

    public static bool isAdvertAvailable(string placementID)
    {
        Session();
        return placementID != null && s_Placements.Contains(placementID);
    }

    public static void loadAd(string placementID)
    {
        if (isAdvertAvailable(placementID) && s_AdPlayable != null) s_AdPlayable(placementID, true);
    }

    public static void playAd(string placementID) { playAd(null, placementID); }

    public static void playAd(Dictionary<string, object> options, string placementID)
    {
        if (!isAdvertAvailable(placementID))
        {
            Debug.Log("[Vungle] no ad for placement " + placementID);
            if (s_OnLog != null) s_OnLog("No ad available for placement " + placementID);
            return;
        }
        Debug.Log("[Vungle] " + placementID + " shown to the end");
        if (s_OnAdStarted != null) s_OnAdStarted(placementID);
        if (s_OnAdFinished != null) s_OnAdFinished(placementID, new AdFinishedEventArgs { IsCompletedView = true, WasCallToActionClicked = false });
    }

    // The SDK as the current run knows it: after the engine's Reset, the old run's handlers and placements go.
    static void Session()
    {
        if (s_Manager != null) return;
        s_Placements.Clear();
        s_OnAdStarted = null; s_OnAdFinished = null; s_AdPlayable = null; s_OnLog = null; s_OnInitialize = null;
        s_Manager = new GameObject("VungleManager");
        UnityEngine.Object.DontDestroyOnLoad(s_Manager);
    }
}
