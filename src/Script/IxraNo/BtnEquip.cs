/*
 * Drives a single equip or shop button that shows one of several child groups: equip text, lock
 * rank, buy-now price, dollar price, max, or upgrade price. Each public Set method hides every
 * group first and then shows its own, so only one state is visible at a time. The click handler is
 * attached once, and it calls whatever action SetAction stored most recently.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BtnEquip : MonoBehaviour
{
    private bool                initedComp;
    private Transform           buyNow;
    private Transform           tLock;
    private Transform           buy;
    private Transform           max;
    private Transform           upgrade;
    private CText               mainText;
    private CText               txtLockRank;
    private CText               txtBuyNowPrice;
    private CText               txtBuyPrice;
    private CText               txtUpgradeDollar;

    /// <summary>
    /// Read when the button is clicked, not when the listener is added, so SetAction can replace it
    /// at any time.
    /// </summary>
    private Action              clickAction;
    private Action<object>      clickAction2;

    private void Awake()
    {
        InitComponents();
    }

    /// <summary>
    /// The initedComp guard makes this safe to call more than once, so the lookups and the click
    /// listener are set up only once. Every child named here must exist under the button, or
    /// GetComponent is called on a missing transform.
    /// </summary>
    private void InitComponents()
    {
        if (initedComp) return;
        initedComp = true;

        buyNow = Utils.FindDeepChild(transform, "BuyNow");
        buy = Utils.FindDeepChild(transform, "Buy");
        tLock = Utils.FindDeepChild(transform, "Lock");
        mainText = Utils.FindDeepChild(transform, "CText").GetComponent<CText>();
        max = Utils.FindDeepChild(transform, "Max");
        upgrade = Utils.FindDeepChild(transform, "Upgrade");

        txtLockRank = Utils.FindDeepChild(tLock, "TextRank").GetComponent<CText>();
        txtBuyNowPrice = Utils.FindDeepChild(buyNow, "Price").GetComponent<CText>();
        txtBuyPrice = Utils.FindDeepChild(buy, "PriceDollar").GetComponent<CText>();
        txtUpgradeDollar = Utils.FindDeepChild(upgrade, "UpgradePrice").GetComponent<CText>();

        GetComponent<Button>().onClick.AddListener(()=> {
            if (clickAction != null) clickAction();
        });
    }

    /// <summary>
    /// Called first by every state setter. Without it, groups from an earlier state would stay
    /// visible.
    /// </summary>
    private void turnOffAllGroup()
    {
        buyNow.gameObject.SetActive(false);
        buy.gameObject.SetActive(false);
        tLock.gameObject.SetActive(false);
        mainText.gameObject.SetActive(false);
        max.gameObject.SetActive(false);
        upgrade.gameObject.SetActive(false);
    }

    public void SetEquip()
    {
        turnOffAllGroup();
        mainText.gameObject.SetActive(true);
        mainText.SetText("Equip", true);
    }

    public void SetEquipped()
    {
        turnOffAllGroup();
        mainText.gameObject.SetActive(true);
        mainText.SetText("Equiped", true);
    }

    public void SetLock(int rank)
    {
        turnOffAllGroup();
        tLock.gameObject.SetActive(true);
        txtLockRank.SetText(rank + "", false);
    }

    /// <summary>
    /// The plain gold price is written first. For the exact prices 750 and 950 it is then
    /// overwritten with a count of remaining videos. Example: PlayerPrefs "Gun1" = 1 gives "2
    /// Video".
    /// </summary>
    public void SetBuyNow(long gold)
    {
        turnOffAllGroup();
        buyNow.gameObject.SetActive(true);
        txtBuyNowPrice.SetText(gold + "", false);

        if (gold == 750) {
            txtBuyNowPrice.SetText((3- PlayerPrefs.GetInt("Gun1", 0))  +" Video", false);
        } else if (gold == 950) {
            txtBuyNowPrice.SetText((5- PlayerPrefs.GetInt("Gun2", 0))  +" Video", false);
        }
    }

    public void SetBuy(long dollar)
    {
        turnOffAllGroup();
        buy.gameObject.SetActive(true);
        txtBuyPrice.SetText(dollar + "", true);
    }

    internal void SetAction(Action action)
    {
        this.clickAction = action;
    }

    internal void SetMax()
    {
        turnOffAllGroup();
        max.gameObject.SetActive(true);
    }

    internal void SetUpgrade(long upgradeDollar)
    {
        turnOffAllGroup();
        upgrade.gameObject.SetActive(true);
        txtUpgradeDollar.SetText(upgradeDollar + "", true);
    }
}
