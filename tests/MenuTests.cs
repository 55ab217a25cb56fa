/*
 * Menu tests, each on a new player's Menu scene built by Start, which returns its Canvas. The
 * tests press chests, dialogs, shop and map buttons. They then check PlayerSave values (reloaded
 * to prove they were saved), UI texts and sprites, fired events, and the lines printed by the ad,
 * Tapjoy and analytics classes. Frame waits cover the tweens, timers and delayed closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    /// <summary>
    /// Builds the Menu again on every call, so a test that calls it twice has two scenes' objects.
    /// GameObject.Find then returns the first active Canvas.
    /// </summary>
    static Transform Start()
    {
        Game.NewPlayer();
        Scenes.Build("Menu");
        Level.Wait(0.1f);
        return GameObject.Find("Canvas").transform;
    }

    /// <summary>
    /// Transform.Find is relative to t, and a wrong path throws a NullReferenceException.
    /// </summary>
    static string Text(Transform t, string path) { return t.Find(path).GetComponent<Text>().text; }

    /// <summary>
    /// Maps each chest icon's sprite name, with the UI/XaiChung/ prefix removed, to the PlayerSave
    /// count that this reward raises.
    /// </summary>
    static readonly Dictionary<string, Func<PlayerSave, long>> rewardOf = new Dictionary<string, Func<PlayerSave, long>> {
        { "tien-1", s => s.dollar }, { "gold_1", s => s.gold }, { "hoi-mau", s => s.medKitNum },
        { "iconGlock", s => s.boostDmgNum }, { "toc-do-ban", s => s.boostFRateNum } };

    /// <summary>
    /// Clicks the first four chests, but only three may open; a chest not renamed with _opened is
    /// skipped. For each opened chest, its icon picks the reward and its Amount text must equal the
    /// rise in that count. After that, the bottom menu shows, the top menu shows the totals with
    /// commas, the gold survives a reload, and btnNo fires ToWordMapScene once.
    /// </summary>
    [Fact]
    public void ThreeChestsGiveTheirShownRewardSavedAndShownThenTheBottomMenu()
    {
        Transform canvas = Start();
        List<object> toMap = Level.Listen(Constants.ZCEvent.ToWordMapScene);
        foreach (Transform chest in canvas.Find("ChestScene/Chests").Cast<Transform>().Take(4))
        {
            Dictionary<string, long> before = rewardOf.ToDictionary(r => r.Key, r => r.Value(PlayerSave.Ins));
            chest.GetComponent<Button>().onClick.Invoke();
            if (!chest.name.EndsWith("_opened")) continue;
            string sprite = chest.Find("Icon").GetComponent<Image>().sprite.name.Replace("UI/XaiChung/", "");
            Assert.Equal(before[sprite] + long.Parse(Text(chest, "Amount")), rewardOf[sprite](PlayerSave.Ins));
        }
        Assert.Equal(3, canvas.Find("ChestScene/Chests").Cast<Transform>().Count(c => c.name.EndsWith("_opened")));
        Assert.True(canvas.Find("ChestScene/BottomMenu").gameObject.activeSelf);
        Assert.Equal(Utils.ToCommaSeperate(PlayerSave.Ins.gold), Text(canvas, "StaticLayer/TopMenu/Gold"));
        Assert.Equal(Utils.ToCommaSeperate(PlayerSave.Ins.dollar), Text(canvas, "StaticLayer/TopMenu/Dollar"));
        long gold = PlayerSave.Ins.gold;
        Assert.Equal(gold, Game.ReloadPlayer().gold);

        Level.Click("Canvas/ChestScene/BottomMenu/btnNo");
        Assert.Single(toMap);
    }

    /// <summary>
    /// Three chests are opened first so the bottom menu is offered. The gold video asks for ad 14,
    /// which prints that no ad was filled. The test then calls the video callback itself. That must
    /// hide the bottom menu and let chests 4 to 6 open. Once all chests are open, the world map
    /// event fires once within 1.1 s.
    /// </summary>
    [Fact]
    public void ChestVideoAsksTheAdSdkAndACompletedVideoOpensThreeMoreChests()
    {
        Transform canvas = Start();
        List<object> toMap = Level.Listen(Constants.ZCEvent.ToWordMapScene);
        Transform chests = canvas.Find("ChestScene/Chests");
        for (int i = 0; i < 3; i++) chests.GetChild(i).GetComponent<Button>().onClick.Invoke();
        Assert.Contains("[ad] video 14: no ad filled", Game.Output(() => Level.Click("Canvas/ChestScene/BottomMenu/btnOpenGold")));
        AdVedioCallBack.Instance.OnVideoComplete();
        Assert.False(canvas.Find("ChestScene/BottomMenu").gameObject.activeSelf);
        for (int i = 3; i < 6; i++) chests.GetChild(i).GetComponent<Button>().onClick.Invoke();
        Assert.All(chests.Cast<Transform>(), c => Assert.EndsWith("_opened", c.name));
        Level.Wait(1.1f);
        Assert.Single(toMap);
    }

    /// <summary>
    /// The Menu is built twice, with three chests opened in each. The offerwall reward must act on
    /// the newer chest scene: its bottom menu hides and its fourth chest opens. The older scene's
    /// bottom menu must stay shown.
    /// </summary>
    [Fact]
    public void OfferwallRewardOpensThreeMoreChestsInTheChestSceneShownNow()
    {
        Transform canvas = Start();
        Transform oldBottomMenu = canvas.Find("ChestScene/BottomMenu");
        for (int i = 0; i < 3; i++) canvas.Find("ChestScene/Chests").GetChild(i).GetComponent<Button>().onClick.Invoke();
        Transform chests = Start().Find("ChestScene/Chests");
        for (int i = 0; i < 3; i++) chests.GetChild(i).GetComponent<Button>().onClick.Invoke();
        EventManager.fire(Constants.ZCEvent.TapjoyOpenChestComplete.ToString());
        Assert.False(chests.parent.Find("BottomMenu").gameObject.activeSelf);
        Assert.True(oldBottomMenu.gameObject.activeSelf);
        chests.GetChild(3).GetComponent<Button>().onClick.Invoke();
        Assert.EndsWith("_opened", chests.GetChild(3).name);
    }

    /// <summary>
    /// A new player sees Day 1 to Day 7 with only Day1 selected. OK must save 1200 dollars. On a
    /// rebuilt Menu the same day, OK is not interactable, and Cancel closes the dialog within 0.1
    /// s.
    /// </summary>
    [Fact]
    public void DailyBonusShowsSevenDaysWithTodaySelectedAndGivesTodaysRewardOnce()
    {
        Transform canvas = Start();
        Transform rewards = canvas.Find("DialogDailyBonus/Rewards");
        Assert.Equal(Enumerable.Range(1, 7).Select(d => "Day " + d), rewards.Cast<Transform>().Select(r => Text(r, "Day")));
        Assert.Equal(new[] { "Day1" }, rewards.Cast<Transform>().Where(r => r.Find("Selected").gameObject.activeSelf).Select(r => r.name));
        Level.Click("Canvas/DialogDailyBonus/btnOK");
        Assert.Equal(1200, Game.ReloadPlayer().dollar);

        Scenes.Build("Menu");
        Level.Wait(0.1f);
        Assert.False(GameObject.Find("Canvas/DialogDailyBonus/btnOK").GetComponent<Button>().interactable);
        Level.Click("Canvas/DialogDailyBonus/btnCancel");
        Level.Wait(0.1f);
        Assert.Null(GameObject.Find("Canvas/DialogDailyBonus"));
    }

    /// <summary>
    /// Change swaps the two slots: Glock moves to slot 2 and P90 to slot 1. A second press swaps
    /// them back, and each swap is saved.
    /// </summary>
    [Fact]
    public void EquipDialogPutsTheChosenGunIntoTheSlotAndTheOldOneBecomesTheChosen()
    {
        Transform canvas = Start();
        Assert.Equal("Glock", Text(canvas, "DialogEquipWeapon/Slot1/GunName"));
        Assert.Equal("P90", Text(canvas, "DialogEquipWeapon/Slot2/GunName"));
        Level.Click("Canvas/DialogEquipWeapon/Slot1/btnChange");
        Assert.Equal("P90", Text(canvas, "DialogEquipWeapon/Slot1/GunName"));
        Assert.Equal(Constants.ZCGun.Glock, Game.ReloadPlayer().GetGunAtSlot(2));
        Level.Click("Canvas/DialogEquipWeapon/Slot1/btnChange");
        Assert.Equal("Glock", Text(canvas, "DialogEquipWeapon/Slot1/GunName"));
        Assert.Equal(Constants.ZCGun.Glock, Game.ReloadPlayer().GetGunAtSlot(1));
    }

    /// <summary>
    /// The item dialog must show price 5, amount 3, Medkit and its sprite. The boost dialog shows
    /// its permanent text and no amount. Each Yes fires its event once: the item named Medkit and
    /// the boost priced 80 gold. The item dialog is gone within 0.1 s.
    /// </summary>
    [Fact]
    public void ConfirmBuyShowsTheItemOrBoostAndYesFiresItsEvent()
    {
        Transform canvas = Start();
        List<object> items = Level.Listen(Constants.ZCEvent.UI_Click_Yes_BuyItem);
        List<object> boosts = Level.Listen(Constants.ZCEvent.UI_Click_Yes_BuyBoost);
        Transform item = canvas.Find("DialogConfirmBuyItem"), boost = canvas.Find("DialogConfirmBuyBoost");
        Assert.Equal(new[] { "5", "3", "Medkit" }, new[] { "Price", "Amount", "ItemName" }.Select(p => Text(item, p)));
        Assert.Equal("UI/XaiChung/hoi-mau", item.Find("Img").GetComponent<Image>().sprite.name);
        Assert.StartsWith("This is permanent boost.", Text(boost, "Info"));
        Assert.False(boost.Find("Amount").gameObject.activeSelf);
        Assert.Equal("UI/XaiChung/thung_dan", boost.Find("Img").GetComponent<Image>().sprite.name);

        Level.Click("Canvas/DialogConfirmBuyItem/btnYes");
        Level.Click("Canvas/DialogConfirmBuyBoost/btnYes");
        Assert.Equal(Constants.Item.Medkit, ((ItemInfo)items.Single()).name);
        Assert.Equal(80, ((BoostItemInfo)boosts.Single()).goldPrice);
        Level.Wait(0.1f);
        Assert.Null(GameObject.Find("Canvas/DialogConfirmBuyItem"));
    }

    /// <summary>
    /// No on the boost dialog and Cancel on the first charge dialog close both. On a new Menu,
    /// Charge Now sends the player to the store with "gold".
    /// </summary>
    [Fact]
    public void ConfirmBuyNoAndFirstChargeCancelCloseTheirDialogsAndChargeNowGoesToTheStore()
    {
        Start();
        List<object> store = Level.Listen(Constants.ZCEvent.UI_ToStoreScene);
        Level.Click("Canvas/DialogConfirmBuyBoost/btnNo");
        Level.Click("Canvas/DialogFirstTimeCharge/btnCancel");
        Level.Wait(0.1f);
        Assert.Null(GameObject.Find("Canvas/DialogConfirmBuyBoost"));
        Assert.Null(GameObject.Find("Canvas/DialogFirstTimeCharge"));

        Start();
        Level.Click("Canvas/DialogFirstTimeCharge/btnChargeNow");
        Assert.Equal("gold", store.Single());
    }

    /// <summary>
    /// The watch-video button is inactive, but invoking its onClick directly still opens the
    /// offerwall failure dialog, since the Tapjoy handler reports failure at once. Try Again shows
    /// the waiting object. A reward fetch is printed within 6.1 s, and the waiting object is hidden
    /// by 10.1 s. Cancel on a second failure dialog closes it.
    /// </summary>
    [Fact]
    public void HiddenOfferwallButtonStillShowsTheFailureDialogWhoseTryAgainWaitsForTheReward()
    {
        Transform canvas = Start();
        Button watchVideo = canvas.Find("ChestScene/BottomMenu/btnWatchVideo").GetComponent<Button>();
        Assert.False(watchVideo.gameObject.activeSelf);
        watchVideo.onClick.Invoke();
        Level.Wait(0.1f);
        GameObject waiting = DialogMan.Ins.waiting;
        Level.Click("Canvas/DialogMan/DialogOfferWallFailed(Clone)/btnTryAgain");
        Assert.True(waiting.activeSelf);
        Assert.Contains("[tapjoy] no reward", Game.Output(() => Level.Wait(6.1f)));
        Level.Wait(4f);
        Assert.False(waiting.activeSelf);

        watchVideo.onClick.Invoke();
        Level.Wait(0.1f);
        Level.Click("Canvas/DialogMan/DialogOfferWallFailed(Clone)/btnCancel");
        Level.Wait(0.1f);
        Assert.Null(GameObject.Find("Canvas/DialogMan/DialogOfferWallFailed(Clone)"));
    }

    /// <summary>
    /// The first shop gun shows the Glock, its sprite and the red ribbon, and the third shows
    /// neither ribbon. Clicking the fifth fires the KSG's enum value as its index.
    /// </summary>
    [Fact]
    public void GunInShopShowsTheGunAndItsClickFiresItsIndex()
    {
        Transform canvas = Start();
        List<object> clicks = Level.Listen(Constants.ZCEvent.UI_Click_GunInShop);
        GunInShop[] guns = canvas.Find("Shop/Guns").GetComponentsInChildren<GunInShop>();
        Assert.Equal("Glock", Text(guns[0].transform, "GunName"));
        Assert.Equal("UI/WeaponInShop/glock", guns[0].img.sprite.name);
        Assert.True(guns[0].redRibbon.gameObject.activeSelf);
        Assert.False(guns[2].redRibbon.gameObject.activeSelf || guns[2].greyRibbon.gameObject.activeSelf);
        guns[4].GetComponent<Button>().onClick.Invoke();
        Assert.Equal((int)Constants.ZCGun.KSG, clicks.Single());
    }

    /// <summary>
    /// Each BtnEquip state shows only its own child group and text: equipped, locked at rank 5, the
    /// video and gold buy-now prices, the dollar price, max and the upgrade price. Equip prints its
    /// click.
    /// </summary>
    [Fact]
    public void BtnEquipShowsOnlyItsStatesGroupAndRunsItsAction()
    {
        Transform shop = Start().Find("Shop");
        Func<string, string[]> shown = state => shop.Find("BtnEquip" + state).Cast<Transform>().Where(g => g.gameObject.activeSelf).Select(g => g.name).ToArray();
        Assert.Equal(new[] { "CText" }, shown("Equiped"));
        Assert.Equal("Equiped", Text(shop, "BtnEquipEquiped/CText"));
        Assert.Equal(new[] { "Lock" }, shown("Lock"));
        Assert.Equal("5", Text(shop, "BtnEquipLock/Lock/TextRank"));
        Assert.Equal("3 Video", Text(shop, "BtnEquipBuyNowVideo/BuyNow/Price"));
        Assert.Equal("120", Text(shop, "BtnEquipBuyNow/BuyNow/Price"));
        Assert.Equal("25000", Text(shop, "BtnEquipBuy/Buy/PriceDollar"));
        Assert.Equal(new[] { "Max" }, shown("Max"));
        Assert.Equal("3000", Text(shop, "BtnEquipUpgrade/Upgrade/UpgradePrice"));
        Assert.Contains("[shop] Equip clicked", Game.Output(() => Level.Click("Canvas/Shop/BtnEquipEquip")));
    }

    /// <summary>
    /// Samples the glow for 150 frames (5 s). The peak must hit the configured max. From frame 60
    /// on, the lowest value must be a quarter of the way up the range; for example, min 0 and max 2
    /// give 0.5.
    /// </summary>
    [Fact]
    public void TeslaInShopGlowGoesUpToTheMaxAndBackDown()
    {
        Transform canvas = Start();
        Material material = canvas.Find("Shop/TeslaInShop").GetComponent<TeslaInShop>().materialTesla;
        List<float> glow = new List<float>();
        for (int i = 0; i < 5 * 30; i++)
        {
            Host.Frame(1f / 30);
            glow.Add(material.GetFloat("_GlowStrength"));
        }
        float min = Configurator.Ins.GetMinGlowValue(), max = Configurator.Ins.GetMaxGlowValue();
        Assert.Equal(max, glow.Max(), 3);
        Assert.Equal(0.25f * (max - min) + min, glow.Skip(60).Min(), 3);
    }

    /// <summary>
    /// Level 2's label must move within 0.5 s. After it is clicked, a City built next must hold
    /// exactly as many Boomers as level 2's first wave within 13 s.
    /// </summary>
    [Fact]
    public void ChosenLevelBobsAndTheNextCitySpawnsThatLevelsWaves()
    {
        Transform canvas = Start();
        Transform level2 = canvas.Find("WorldMap/Level2");
        Assert.Equal("Level 2", Text(level2, "CText"));
        float y = level2.localPosition.y;
        Level.Wait(0.5f);
        Assert.NotEqual(y, level2.localPosition.y);
        Level.Click("Canvas/WorldMap/Level2");

        Scenes.Build("City");
        Level.Wait(13f);
        Assert.Equal(Configurator.Ins.GetMapData(2).spawnData.waves[0].boomer, Object.FindObjectsOfType<Boomer>().Length);
    }

    /// <summary>
    /// The glow alpha must be near 0 at 0.9 s and about 0.5 at 1.4 s. The background must be at x
    /// 9.5 to 10 by 9.8 s. Object.Destroy takes effect at the end of the frame, so 0.1 s is waited
    /// before the alpha is sampled. After that, 0.2 s more must not change it.
    /// </summary>
    [Fact]
    public void StartSceneGlowFadesOutAndInWhileTheBackgroundDriftsUntilTheSceneIsLeft()
    {
        Transform canvas = Start();
        Image glow = canvas.Find("StartScene/Glow").GetComponent<Image>();
        Transform bg = canvas.Find("StartScene/BG");
        Level.Wait(0.9f);
        Assert.InRange(glow.color.a, 0f, 0.1f);
        Level.Wait(0.5f);
        Assert.InRange(glow.color.a, 0.4f, 0.6f);
        Level.Wait(8.4f);
        Assert.InRange(bg.localPosition.x, 9.5f, 10f);

        Object.Destroy(canvas.Find("StartScene").gameObject);
        Level.Wait(0.1f);
        float alpha = glow.color.a;
        Level.Wait(0.2f);
        Assert.Equal(alpha, glow.color.a);
    }

    /// <summary>
    /// Log and AppendLine must join the lines with a newline and show the ZDebug panel, and Close
    /// hides it.
    /// </summary>
    [Fact]
    public void ZDebugShowsLoggedLinesAndCloseHidesIt()
    {
        Start();
        ZDebug.Ins.Log("first");
        ZDebug.Ins.AppendLine("second");
        Assert.True(ZDebug.Ins.gameObject.activeSelf);
        Assert.Equal("first\nsecond", ZDebug.Ins.text.text);
        Level.Click("Canvas/ZDebug/btnClose");
        Assert.False(ZDebug.Ins.gameObject.activeSelf);
    }

    /// <summary>
    /// Money is logged at 10 s. Nothing is logged over the next 90 s while the money is unchanged.
    /// After gold rises by 1, it is logged again within 90 s.
    /// </summary>
    [Fact]
    public void MoneyIsLoggedTenSecondsAfterStartThenEveryNinetyWhenItChanged()
    {
        Start();
        Assert.Contains("[analytics] user money", Game.Output(() => Level.Wait(10f)));
        Assert.DoesNotContain("[analytics]", Game.Output(() => Level.Wait(90f)));
        PlayerSave.Ins.AddGold(1);
        Assert.Contains("[analytics] user money", Game.Output(() => Level.Wait(90f)));
    }

    /// <summary>
    /// After 0.5 s the line must have 20 points, and point 3's y must be sin(3 + Time.time) + 1 to
    /// four decimals.
    /// </summary>
    [Fact]
    public void ZCTestLineFollowsTheSineOverTime()
    {
        Start();
        LineRenderer line = GameObject.Find("ZCTest").GetComponent<LineRenderer>();
        Level.Wait(0.5f);
        Assert.Equal(20, line.numPositions);
        Assert.Equal(Mathf.Sin(3 + Time.time) + 1f, line.GetPosition(3).y, 4);
    }
}
