// Stand-in for the analytics service: each event is logged.
using UnityEngine;

public static class ZCAnalytics
{
    public static void LogUserRankUp(int rank) { Debug.Log("[analytics] rank up " + rank); }

    public static void LogUserMoney() { Debug.Log("[analytics] user money"); }
}
