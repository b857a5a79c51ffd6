/*
 * Sends Unity Analytics custom events. A "Game" event carries the version at start and another
 * "Game" event carries play time and node count at game end. Separate events are sent for a share,
 * a rewarded ad and a theme unlock. Each call builds a new parameter dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour
{
    public static UnityAnalyticsIntegration instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartSession();
    }

    public void StartSession()
    {
        string tag = @"Game";
        
        Dictionary<string,object> parameters = new Dictionary<string,object>();
        // Reads Version.instance, which Version assigns in its own Awake, so a Version object must
        // be in the scene.
        parameters.Add("version", Version.instance.version);
        Analytics.CustomEvent(tag,parameters);
    }

    public void EndGame(float time, int nodes)
    {
        // Uses the same "Game" event name as StartSession, so the two differ only in their
        // parameter keys.
        string tag = @"Game";
        
        Dictionary<string,object> parameters = new Dictionary<string,object>();
        parameters.Add("value", time);
        parameters.Add("nodes", nodes);
        Analytics.CustomEvent(tag,parameters);
    }

    public void ShareResult(float value)
    {
        string tag = @"Share";
        
        Dictionary<string,object> parameters = new Dictionary<string,object>();
        parameters.Add("value", value);
        Analytics.CustomEvent(tag,parameters);
    }

    public void RewardedAds()
    {
        string tag = @"RewardedAds";

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("value", 1);
        Analytics.CustomEvent(tag, parameters);
    }

    public void UnlockTheme(int themeNum)
    {
        string tag =  @"UnlockTheme";
        
        Dictionary<string,object> parameters = new Dictionary<string,object>();
        parameters.Add("themeNum", themeNum);
        
        Analytics.CustomEvent(tag,parameters);
    }
}
