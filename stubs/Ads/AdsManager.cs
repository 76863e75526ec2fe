// Stand-in for the ads service: its rewarded ad is ready, and showing it rewards at once. A test
// may make it not ready.
using System;
using UnityEngine;

public class AdsManager
{
    public bool Ready = true;

    public bool IsReady() => Ready;

    public void ShowRewarded(Action onReward, Action onSkip)
    {
        Debug.Log("Rewarded ad shown");
        onReward();
    }

    public void HideBanner() { }
}
