using UnityEngine;

public class ZCAnalyticsObject : MonoBehaviour
{
    private long prevDollar = -1;
    private long prevGold = -1;

	// Use this for initialization
	void Start ()
    {
        ScheduleLogMoney(90);
	}

    private void ScheduleLogMoney(int intervalSec)
    {
        InvokeRepeating("LogMoney", 10f, intervalSec);
    }

    private void LogMoney()
    {
        bool shouldCallUpdateDbCount = false;

        if (prevDollar != PlayerSave.Ins.dollar)
        {
            prevDollar = PlayerSave.Ins.dollar;
            shouldCallUpdateDbCount = true;
        }
        if (prevGold != PlayerSave.Ins.gold)
        {
            prevGold = PlayerSave.Ins.gold;
            shouldCallUpdateDbCount = true;
        }

        if (shouldCallUpdateDbCount)
        {
            ZCAnalytics.LogUserMoney();
        }
    }
}
