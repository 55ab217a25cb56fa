/*
 * Daily login reward dialog. Start fills one reward slot per child of the container from the daily
 * bonus config and highlights the entry whose day equals the current login streak. The OK button
 * grants that reward and records the streak as claimed. OK is enabled only while the current
 * streak has not been claimed yet.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogDailyBonus : MonoBehaviour {

    public Transform rewardContainer;
    public Button btnOK;
    public Button btnCancel;

    void Start()
    {
        List<DailyBonusModel> cfg = Configurator.Ins.GetDailyBonusCfg();
        DailyBonusModel curBonus = null;
        // The config is indexed by child position, so it needs at least as many entries as the
        // container has children.
        for(int i = 0;i < rewardContainer.childCount;i ++)
        {
            DailyBonusModel model = cfg[i];
            bool isCurrent = false;

            int day = model.dayNum;
            // If no entry's day matches the streak, curBonus stays null, and OnClickOK logs an
            // error instead of granting anything.
            if (day == PlayerSave.Ins.loginStreak)
            {
                curBonus = model;
                isCurrent = true;
            }

            Transform tranReward = rewardContainer.GetChild(i);
            SetRewardBonus(tranReward, model, isCurrent);
        }

        btnOK.onClick.AddListener(()=> {
            OnClickOK(curBonus);
            Destroy(gameObject);
        });

        // Example: a streak of 3 with 2 already claimed enables OK. Once the reward is claimed,
        // claimedLoginStreak becomes 3 and OK is disabled the next time the dialog opens.
        if (PlayerSave.Ins.loginStreak >= 1 && PlayerSave.Ins.claimedLoginStreak != PlayerSave.Ins.loginStreak)
        {
            btnOK.interactable = true;
        }
        else
        {
            btnOK.interactable = false;
        }

        btnCancel.onClick.AddListener(()=> {
            Destroy(gameObject);
        });
    }

    private void OnClickOK(DailyBonusModel model)
    {
        if (model == null)
        {
            Debug.LogError("error");
            return;
        }

        Utils.AddItemForPlayer(model.itemType, model.subEnum, model.count);
        // Recording the streak as claimed before saving is what stops the same day from being
        // claimed twice.
        PlayerSave.Ins.claimedLoginStreak = PlayerSave.Ins.loginStreak;
        PlayerSave.Ins.Save();
    }

    private void SetRewardBonus(Transform trans, DailyBonusModel model, bool selected)
    {
        string strPath = "UI/XaiChung/";
        strPath += Mapping.GetItemSpriteName(model.itemType, model.subEnum);
        Image img = Utils.FindDeepChild(trans, "Icon").GetComponent<Image>();
        img.sprite = ResourceLoader.Ins.Load<Sprite>(strPath);
        // Takes the day number as a format argument for "Day {0}", so the template itself can be
        // translated.
        Utils.FindDeepChild(trans, "Day").GetComponent<CText>().SetText("Day {0}", new string[] { model.dayNum + "" });
        Utils.FindDeepChild(trans, "Count").GetComponent<CText>().SetText(model.count + "", false);

        if (selected)
        {
            Utils.FindDeepChild(trans, "Selected").gameObject.SetActive(true);
        }
        else
        {
            Utils.FindDeepChild(trans, "Selected").gameObject.SetActive(false);
        }
    }
}
