// Stand-in for the ConsoliAds ad service: it shows no ad, it logs and records each placement.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public static event Action onRewardedVideoAdCompletedEvent;

    /// <summary>The interstitial placements asked for, in order.</summary>
    public readonly List<int> shown = new List<int>();
    bool rewardedAsked;

    public void ShowInterstitial(int placement)
    {
        shown.Add(placement);
        Debug.Log("ad stand-in: interstitial " + placement + " asked for, none shown");
    }

    public void ShowRewardedVideo(int placement)
    {
        rewardedAsked = true;
        Debug.Log("ad stand-in: rewarded video " + placement + " asked for, none shown");
    }

    /// <summary>
    /// Plays a user who watched the rewarded video asked for to its end; only the host or a test
    /// calls this.
    /// </summary>
    public void WatchRewardedVideoToEnd()
    {
        if (rewardedAsked && onRewardedVideoAdCompletedEvent != null)
        {
            rewardedAsked = false;
            onRewardedVideoAdCompletedEvent();
        }
    }
}
