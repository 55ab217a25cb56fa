/*
 * Logs the player's money to analytics only when it has changed. A repeating timer compares the
 * current dollar and gold balances with the last values seen and calls the analytics logger once
 * if either one differs.
 */
using UnityEngine;

public class ZCAnalyticsObject : MonoBehaviour
{
    /// <summary>
    /// Starts at -1 so the first check counts as a change for any balance other than -1.
    /// </summary>
    private long prevDollar = -1;
    private long prevGold = -1;

	// Use this for initialization
	void Start ()
    {
        ScheduleLogMoney(90);
	}

    private void ScheduleLogMoney(int intervalSec)
    {
        // The first call runs 10 seconds after scheduling, then it repeats every intervalSec
        // seconds. Unity looks the method up by this string name, so renaming LogMoney breaks the
        // timer without any error.
        InvokeRepeating("LogMoney", 10f, intervalSec);
    }

    private void LogMoney()
    {
        bool moneyChanged = false;

        if (prevDollar != PlayerSave.Ins.dollar)
        {
            prevDollar = PlayerSave.Ins.dollar;
            moneyChanged = true;
        }
        if (prevGold != PlayerSave.Ins.gold)
        {
            prevGold = PlayerSave.Ins.gold;
            moneyChanged = true;
        }

        // One log call is made even when both balances changed.
        if (moneyChanged)
        {
            ZCAnalytics.LogUserMoney();
        }
    }
}
