/*
 * Checks the player save through Game helpers: NewPlayer builds a fresh save, Save stores it, and
 * ReloadPlayer reads the stored data into a new object. The tests cover the starting loadout and
 * money, a save and reload round trip, converting an older stored mission index, rank thresholds
 * with the RankUp event, swapping guns between slots, and login streak rules applied on load. Each
 * test begins with Game.NewPlayer().
 */
using System.Collections.Generic;
using Xunit;

public class PlayerSaveTests
{
    [Fact]
    public void NewPlayerStartsWithGlockAndP90EquippedAndStarterMoney()
    {
        PlayerSave save = Game.NewPlayer();
        Assert.Equal(Constants.ZCGun.Glock, save.GetGunAtSlot(1));
        Assert.Equal(Constants.ZCGun.P90, save.GetGunAtSlot(2));
        Assert.Equal(500, save.gold);
        Assert.Equal(1000, save.dollar);
        Assert.Equal(1, save.GetRank());
        // A new save holds one achievement entry for each configured achievement.
        Assert.Equal(Configurator.Ins.GetListArchievementCfg().Count, save.listArchievement.Count);
    }

    [Fact]
    public void SavedDataLoadsBack()
    {
        PlayerSave save = Game.NewPlayer();
        save.AddGold(25);
        save.GetListGunSave().Add(new GunSave(Constants.ZCGun.KSG, false, 2, 8, 0));
        save.listArchievement[0].process = 7;
        // Save writes the gold, gun and progress changes so that ReloadPlayer can read them back.
        save.Save();

        PlayerSave loaded = Game.ReloadPlayer();
        // NotSame shows the values come from stored data and not from the same object.
        Assert.NotSame(save, loaded);
        Assert.Equal(525, loaded.gold);
        Assert.Equal(2, loaded.GetGunSave(Constants.ZCGun.KSG).currentStarIdx);
        Assert.Equal(7, loaded.listArchievement[0].process);
    }

    [Fact]
    public void Version12SaveTurnsItsMissionIndexIntoFinishedMissions()
    {
        Game.NewPlayer();
        // The stored text holds only gold, a mission index of 3 and an empty achievement list, the
        // older format named by the test.
        UnityEngine.PlayerPrefs.SetString("playerZCData", "{\"gold\":3,\"curMissionIdx\":3,\"listArchievement\":[]}");

        PlayerSave loaded = Game.ReloadPlayer();
        // Mission index 3 becomes missions 0, 1 and 2 finished, and the index goes back to 0 while
        // gold is kept.
        Assert.Equal(new List<int> { 0, 1, 2 }, loaded.listFinishedMissionsIdx);
        Assert.Equal(0, loaded.curMissionIdx);
        Assert.Equal(3, loaded.gold);
    }

    [Fact]
    public void RankFollowsExpThresholdsAndRankUpFires()
    {
        PlayerSave save = Game.NewPlayer();
        // The thresholds seen here are: 99 exp is rank 1, 100 exp is rank 2, and 3000 exp is rank
        // 6.
        Assert.Equal(1, save.GetRank(99));
        Assert.Equal(2, save.GetRank(100));
        Assert.Equal(6, save.GetRank(3000));

        List<object> ranks = new List<object>();
        System.Action<object> onRankUp = ranks.Add;
        EventManager.registerIfNotRegister(Constants.ZCEvent.RankUp.ToString(), onRankUp);
        // Adding 99 and then 1 crosses 100 only on the second call, so RankUp fires once, carrying
        // rank 2. The listener is removed afterwards so later tests don't collect events.
        save.AddExp(99);
        save.AddExp(1);
        EventManager.removeListener(Constants.ZCEvent.RankUp.ToString(), onRankUp);
        Assert.Equal(new List<object> { 2 }, ranks);
    }

    [Fact]
    public void EquippingAGunIntoATakenSlotSwapsTheTwoSlots()
    {
        PlayerSave save = Game.NewPlayer();
        // Slot 1 held the Glock, so moving P90 into slot 1 sends the Glock to P90's old slot 2.
        save.SetEquipGun(Constants.ZCGun.P90, 1);
        Assert.Equal(Constants.ZCGun.P90, save.GetGunAtSlot(1));
        Assert.Equal(Constants.ZCGun.Glock, save.GetGunAtSlot(2));

        save.GetListGunSave().Add(new GunSave(Constants.ZCGun.KSG, false, 0, 8, 0));
        // KSG was not equipped, so it takes slot 2 and the Glock there becomes unequipped instead
        // of swapping.
        save.SetEquipGun(Constants.ZCGun.KSG, 2);
        Assert.Equal(Constants.ZCGun.KSG, save.GetGunAtSlot(2));
        Assert.False(save.GetGunSave(Constants.ZCGun.Glock).equipped);
    }

    [Theory]
    [InlineData(-1, 3, 4)]
    [InlineData(-2, 3, 1)]
    [InlineData(-1, 7, 1)]
    [InlineData(0, 3, 3)]
    public void LoginStreakGrowsOnANextDayAndStartsAgainOtherwise(int lastLoginFromToday, int streak, int expected)
    {
        PlayerSave save = Game.NewPlayer();
        save.lastLoginDay = Utils.GetCurrentDayOfYear() + lastLoginFromToday;
        save.loginStreak = streak;
        save.claimedLoginStreak = streak;
        save.Save();

        PlayerSave loaded = Game.ReloadPlayer();
        Assert.Equal(expected, loaded.loginStreak);
        Assert.Equal(Utils.GetCurrentDayOfYear(), loaded.lastLoginDay);
        // The claimed streak is kept only when the last login was today. Any other last login day
        // clears it to 0.
        Assert.Equal(lastLoginFromToday == 0 ? streak : 0, loaded.claimedLoginStreak);
    }
}
