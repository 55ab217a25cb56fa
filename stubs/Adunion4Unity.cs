// Stand-in for the Adunion4Unity ad SDK and its video callback. No ad is ever filled here,
// so no video completes: only a test's own call to OnVideoComplete runs the kept callback.
using System;
using UnityEngine;

public class Adunion4Unity
{
    public static readonly Adunion4Unity Instance = new Adunion4Unity();

    public void PrintChild(Transform parent)
    {
        foreach (Transform child in parent) Debug.Log("[ad] child " + child.name);
    }

    public void ShowVideoAd(string adId) { Debug.Log("[ad] video " + adId + ": no ad filled"); }
}

public class AdVedioCallBack
{
    public static readonly AdVedioCallBack Instance = new AdVedioCallBack();
    Action callback;

    public void SetCallback(Action onVideoComplete) { callback = onVideoComplete; }

    public void OnVideoComplete() { callback(); }
}
