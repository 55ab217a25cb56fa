/*
 * Checks how Utils.AddItemForPlayer routes each reward type into the save returned by
 * Game.NewPlayer: counters, permanent flags or currencies, plus its error path for an unknown
 * type. It also checks removal of a byte order mark before JSON text is read, and Mapping sprite
 * names where two reward names share one sprite.
 */
using System.Linq;
using Xunit;

public class UtilsTests
{
    [Fact]
    public void BoostRewardsAddCountsOrTurnPermanentBoostsOn()
    {
        PlayerSave save = Game.NewPlayer();
        // Damage and FireRate add to counters. Triple, NoReload, X2Dollar and X2Exp only switch
        // flags on, and Triple sets infiniteBullet.
        Utils.AddItemForPlayer(Constants.ItemType.Boost, Constants.BoostItem.Damage, 3);
        Utils.AddItemForPlayer(Constants.ItemType.Boost, Constants.BoostItem.FireRate, 2);
        Utils.AddItemForPlayer(Constants.ItemType.Boost, Constants.BoostItem.Triple, 1);
        Utils.AddItemForPlayer(Constants.ItemType.Boost, Constants.BoostItem.NoReload, 1);
        Utils.AddItemForPlayer(Constants.ItemType.Boost, Constants.BoostItem.X2Dollar, 1);
        Utils.AddItemForPlayer(Constants.ItemType.Boost, Constants.BoostItem.X2Exp, 1);
        Assert.Equal(3, save.boostDmgNum);
        Assert.Equal(2, save.boostFRateNum);
        Assert.True(save.infiniteBullet && save.noReload && save.x2Dollar && save.x2Exp);
    }

    [Fact]
    public void ItemAndMoneyRewardsAddTheirAmount()
    {
        PlayerSave save = Game.NewPlayer();
        // The Utility and Item types both feed item counts: Medkit goes to medKitNum and
        // GrenadeLauncher goes to grenadeNum.
        Utils.AddItemForPlayer(Constants.ItemType.Utility, Constants.Item.Medkit, 2);
        Utils.AddItemForPlayer(Constants.ItemType.Item, Constants.Item.GrenadeLauncher, 3);
        // Starting money is 1000 dollars and 500 gold, so 200 cash gives 1200 and 5 gold gives
        // 505.
        Utils.AddItemForPlayer(Constants.ItemType.Money, Constants.MoneyType.Cash, 200);
        Utils.AddItemForPlayer(Constants.ItemType.Money, Constants.MoneyType.Gold, 5);
        Assert.Equal(2, save.medKitNum);
        Assert.Equal(3, save.grenadeNum);
        Assert.Equal(1200, save.dollar);
        Assert.Equal(505, save.gold);
    }

    [Fact]
    public void UnknownRewardKindIsAnErrorAndAddsNothing()
    {
        PlayerSave save = Game.NewPlayer();
        // Casting 99 gives a type with no branch. Game.Output captures the printed text so the
        // error message can be checked.
        string output = Game.Output(() => Utils.AddItemForPlayer((Constants.ItemType)99, Constants.MoneyType.Gold, 5));
        Assert.Contains("can not add item", output);
        // Gold stays at the starting 500, so the failed call added nothing.
        Assert.Equal(500, save.gold);
    }

    [Fact]
    public void JsonTextLosesOnlyAByteOrderMark()
    {
        byte[] json = System.Text.Encoding.UTF8.GetBytes("{\"gold\":5}");
        // Three mark bytes are put in front of the JSON. Both inputs must give the same text,
        // which shows unmarked input is returned unchanged.
        byte[] withMark = new byte[] { 0xEF, 0xBB, 0xBF }.Concat(json).ToArray();
        Assert.Equal("{\"gold\":5}", Utils.GetJsonstringWithouBOM(withMark));
        Assert.Equal("{\"gold\":5}", Utils.GetJsonstringWithouBOM(json));
    }

    [Fact]
    public void JoinedRewardNamesGiveTheSameSprite()
    {
        // Medkit is looked up under the Item type here, while the reward test above added it under
        // Utility.
        Assert.Equal("hoi-mau", Mapping.GetItemSpriteName(Constants.ItemType.Item, Constants.Item.Medkit));
        Assert.Equal("thung_dan", Mapping.GetItemSpriteName(Constants.ItemType.Boost, Constants.BoostItem.InfiniteBullet));
        // Triple and X3Ammo are two boost names that must give the same sprite.
        Assert.Equal(Mapping.GetBoostSpriteName(Constants.BoostItem.Triple), Mapping.GetBoostSpriteName(Constants.BoostItem.X3Ammo));
    }
}
