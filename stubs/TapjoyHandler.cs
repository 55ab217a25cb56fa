// Stand-in for the Tapjoy offerwall handler: the offerwall cannot be reached from here.
using System;
using UnityEngine;

public class TapjoyHandler
{
    public static readonly TapjoyHandler Ins = new TapjoyHandler();

    public void OnUserTapOpenChest(Action<string> onDone) { onDone("offerwall unreachable"); }

    public void TryFetchReward() { Debug.Log("[tapjoy] no reward"); }
}
