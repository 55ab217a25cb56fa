/*
 * Confirmation dialog for buying either a shop item or a boost. Each SetInfo overload fills in the
 * icon, price, amount and name, then rebinds the Yes button. Yes fires the matching purchase event
 * with the item data and closes the dialog, and No simply closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogConfirmBuy : MonoBehaviour
{
    public CText txtInfo;
    public CText txtPrice;
    public CText txtAmount;
    public CText txtItemName;
    public Image img;
    public Button btnYes;
    public Button btnNo;
    private BoostItemInfo boostInfo;

    void Start()
    {
        // No is wired in Start, while Yes is wired in SetInfo, which can run before Start.
        btnNo.onClick.AddListener(() => {
            Destroy(gameObject);
        });
    }

    public void SetInfo(ItemInfo itemInfo)
    {
        txtInfo.gameObject.SetActive(false);
        img.sprite = ResourceLoader.Ins.Load<Sprite>("UI/XaiChung/" + Mapping.GetItemSpriteName(itemInfo.name));
        txtPrice.SetText(itemInfo.priceGold + "", false);
        txtAmount.SetText(itemInfo.amount + "", false);
        txtItemName.SetText(itemInfo.itemName.ToString(), true);

        // Clearing the old listeners first means that calling SetInfo again leaves only the latest
        // purchase bound to Yes.
        btnYes.onClick.RemoveAllListeners();
        btnYes.onClick.AddListener(() => {
            EventManager.fire(Constants.ZCEvent.UI_Click_Yes_BuyItem.ToString(), itemInfo);
            Destroy(gameObject);});
    }

    public void SetInfo(Constants.BoostItem boostItem)
    {
        LanString description = null;
        string strSprite = "UI/XaiChung/";

        boostInfo = Configurator.Ins.GetBoosItem(boostItem);
        strSprite += Mapping.GetBoostSpriteName(boostItem);
        description = new LanString(boostInfo.description);
        // For these four boost types, the text "This is permanent boost." is added before the
        // configured description.
        if (boostItem == Constants.BoostItem.Triple || boostItem == Constants.BoostItem.NoReload || boostItem == Constants.BoostItem.X2Dollar || boostItem == Constants.BoostItem.X2Exp) description.txt = "This is permanent boost. \n" + description.txt;
        txtInfo.SetText(description, true);
        img.sprite = ResourceLoader.Ins.Load<Sprite>(strSprite);

        txtPrice.SetText(boostInfo.goldPrice + "", false);
        // An amount of -1 hides the amount label instead of showing the number.
        if (boostInfo.amount == -1)
        {
            txtAmount.gameObject.SetActive(false);
        }
        else
        {
            txtAmount.SetText(boostInfo.amount+"", false);
        }
        txtItemName.SetText(boostInfo.name.ToString(), true);

        btnYes.onClick.RemoveAllListeners();
        // The lambda reads the boostInfo field when it runs, so it uses the last boost that was
        // set.
        btnYes.onClick.AddListener(() => {
            EventManager.fire(Constants.ZCEvent.UI_Click_Yes_BuyBoost.ToString(), boostInfo);
            Destroy(gameObject);
        });
    }
}
