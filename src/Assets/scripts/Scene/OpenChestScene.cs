/*
 * Runs the chest-opening reward screen: Start rebuilds one clickable chest per configured reward
 * and turns the reward chances into a running-total list, and each click draws a random number
 * against that list to choose, show, grant and save a reward. The counters chestOpened and
 * maxChestCanOpen gate clicks. Reaching three opens shows the bottom menu, where a video reward
 * (through Tapjoy or the video-ad callback) adds three more opens. Reaching the raised limit
 * leaves for the world map after one second, and the No button leaves at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

public class OpenChestScene : MonoBehaviour
{
    public Transform chestContainer;
    public Transform bottomMenu;
    private Button btnWathVid, btnOpenByGold;
    /// <summary>
    /// Upper bound on opens for the current round. It is reset to 3 in Start and raised by 3 after
    /// each video reward.
    /// </summary>
    private int maxChestCanOpen = 3;
    private int chestOpened;
    /// <summary>
    /// Running totals of the configured chances, in the same order as the config list. OnClickChest
    /// maps a random draw to a reward index through it.
    /// </summary>
    List<float> percents = new List<float>();

    private void Awake()
    {
        btnWathVid = Utils.FindDeepChild(bottomMenu, "btnWatchVideo").GetComponent<Button>();
        btnOpenByGold = Utils.FindDeepChild(bottomMenu, "btnOpenGold").GetComponent<Button>();

        Adunion4Unity.Instance.PrintChild(btnOpenByGold.transform);
        // The gold button is relabelled "Video" and its icon is hidden, because its click plays a
        // video ad and does not spend gold.
        btnOpenByGold.gameObject.GetComponentInChildren<Text>().text = "Video";
        Utils.FindDeepChild(btnOpenByGold.transform, "Icon").GetComponent<Image>().enabled = false;

        btnWathVid.onClick.AddListener(() => {
            DialogMan.Ins.ShowWaiting(true);
            // The waiting overlay stays up until Tapjoy reports back. An error goes to the shared
            // handler, and success arrives through the TapjoyOpenChestComplete event.
            TapjoyHandler.Ins.OnUserTapOpenChest((error) =>
            {
                DialogMan.Ins.ShowWaiting(false);
                GameUtils.Ins.HandleTapjoyCallBack(error);
            });
        });

        btnOpenByGold.onClick.AddListener(AdCallBackFiveGold);
        // Registered once in Awake and removed in OnDestroy, so a reopened scene does not add a
        // second handler.
        EventManager.registerIfNotRegister(Constants.ZCEvent.TapjoyOpenChestComplete.ToString(), OnTapjoyOpenChestComplete);

        Utils.FindDeepChild(bottomMenu, "btnNo").GetComponent<Button>().onClick.AddListener(()=> 
        {
            EventManager.fire(Constants.ZCEvent.ToWordMapScene.ToString(), null, false);
        });
        PrintHelper.instance.HideByName("btnWatchVideo");
        PrintHelper.instance.FindAllUI();
        PrintHelper.instance.HideByName("Girl");
        PrintHelper.instance.HideByName("Canvas/StaticLayer/TopMenu/btnBack");
    }

    void OnTapjoyOpenChestComplete(object data)
    {
        // Tapjoy success path. It does the same as VideoCallBack_Chest without refreshing the top
        // menu.
        maxChestCanOpen+=3; 
        DialogMan.Ins.ShowWaiting(false);
        bottomMenu.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EventManager.removeListener(Constants.ZCEvent.TapjoyOpenChestComplete.ToString(), OnTapjoyOpenChestComplete);
    }

    void OnEnable()
    {
        PrintHelper.instance.HideByName("Canvas/StaticLayer/TopMenu/btnBack");
        ShowAd();
    }

    void ShowAd()
    {
        Debug.Log("+++ Chest.ShowAd");
    }

    void OnDisable()
    {
            PrintHelper.instance.ShowByName("Canvas/StaticLayer/TopMenu/btnBack");
    }


    // Use this for initialization
    void Start()
    {
        // The menu stays hidden until the third chest is opened.
        bottomMenu.gameObject.SetActive(false);

        foreach (Transform chest in chestContainer)
        {
            // Destroy is deferred to the end of the frame, so removing children while iterating
            // over chestContainer does not break the loop.
            Destroy(chest.gameObject);
        }
        chestOpened = 0;
        maxChestCanOpen = 3;

        List<ChestRewardItem> chestItemConfigs = Configurator.Ins.GetListChestItemConfig();
        float percent = 0;
        percents.Clear();
        foreach (ChestRewardItem data in chestItemConfigs)
        {
            // Chances are summed, not normalised. For example, chances 50, 30 and 20 give percents
            // 50, 80 and 100.
            percent += data.chance;
            percents.Add(percent);
        }


        for (int i = 0; i < chestItemConfigs.Count; ++i)
        {
            // Chests carry no index. The reward is chosen at click time, so every chest is
            // interchangeable.
            GameObject chest = Instantiate(ResourceLoader.Ins.Load<UnityEngine.Object>("UI/Chest")) as GameObject;
            chest.transform.SetParent(chestContainer);
            chest.transform.localPosition = Vector3.zero;
            chest.transform.localScale = Vector3.one;
            // chest is declared inside the loop body, so each listener captures its own instance.
            chest.GetComponent<Button>().onClick.AddListener(() => OnClickChest(chest));
        }
    }

    public void Init()
    {
        // Replays Start to reset counters and rebuild the chests, for example when the scene
        // object is reused.
        Start();
    }

    void OnClickChest(GameObject chest)
    {
        // The "_opened" suffix added below marks a chest as already used, so clicking it again
        // does nothing.
        if (chest.name.Contains("_opened"))
        {
            return;
        }

        if (chestOpened >= maxChestCanOpen)
        {
            return;
        }

        SoundPlayer.Ins.playSound(Constants.ZCSound.OpenChest.ToString(), false, false);

        int rewardIndex = -1;


        // The float overload of Random.Range includes its upper bound. With totals 50, 80 and 100,
        // a draw of 65 first falls below 80 and picks index 1.
        float randomNum = UnityEngine.Random.Range(0, percents[percents.Count - 1]);

        for (int i = 0; i < percents.Count; ++i)
        {
            if (randomNum < percents[i])
            {
                rewardIndex = i;
                break;
            }
        }
        if (rewardIndex < 0)
        {
            // Only a draw equal to the full total fails every strict comparison. In that case it
            // goes to the last reward.
            rewardIndex = percents.Count - 1;
        }

        // Indexes into the list fetched again, which relies on it keeping the order used to build
        // percents in Start.
        List<ChestRewardItem> chestItemConfigs = Configurator.Ins.GetListChestItemConfig();
        SetChestReward(chest, chestItemConfigs[rewardIndex]);
        AddItemToPlayer(chestItemConfigs[rewardIndex]);
        PlayerSave.Ins.Save();
        TopMenu.Ins.UpdateView();
        chestOpened++;
        chest.name += "_opened";

        // On the third open the bottom menu appears with only the video option, because the Tapjoy
        // button is hidden. Later limits of 6, 9 and so on take the else branch and leave
        // automatically.
        if (chestOpened == 3)
        {
            bottomMenu.gameObject.SetActive(true);
            btnWathVid.gameObject.SetActive(false);
        }
        else if (chestOpened == maxChestCanOpen)
        {
            Invoker.invoke(() =>
            {
                EventManager.fire(Constants.ZCEvent.ToWordMapScene.ToString(), null, false);
            }, 1f);
        }
    }


    private void AddItemToPlayer(ChestRewardItem chestRewardItem)
    {
        RewardItem rewardItem = chestRewardItem.rewardItem;
        Utils.AddItemForPlayer(rewardItem.itemType, rewardItem.subType, chestRewardItem.amount);
    }

    private void SetChestReward(GameObject chest, ChestRewardItem item)
    {
        Image icon = Utils.FindDeepChild(chest.transform, "Icon").GetComponent<Image>();
        CText amount = Utils.FindDeepChild(chest.transform, "Amount").GetComponent<CText>();
        Image normalChest = Utils.FindDeepChild(chest.transform, "ChestImg").GetComponent<Image>();
        UnityEngine.UI.Image glow = Utils.FindDeepChild(chest.transform, "Glow").GetComponent<UnityEngine.UI.Image>();
        glow.gameObject.SetActive(true);
        normalChest.gameObject.SetActive(false);
        icon.gameObject.SetActive(true);
        amount.gameObject.SetActive(true);
        string iconPath = "UI/XaiChung/" + Mapping.GetItemSpriteName(item.rewardItem.itemType, item.rewardItem.subType);
        icon.sprite = ResourceLoader.Ins.Load<Sprite>(iconPath);
        // Concatenating with string.Empty turns the integer amount into text.
        amount.SetText(item.amount + string.Empty);
        // A loop count of -1 spins the glow forever, one full turn every 15 seconds.
        LeanTween.rotateAroundLocal(glow.gameObject, UnityEngine.Vector3.forward, 360f, 15f).setLoopCount(-1);

        // The three-argument Color constructor sets alpha to 1. Only the RGB is kept, and the
        // tween supplies the alpha.
        Color origin = new Color(glow.color.r, glow.color.g, glow.color.b);
        // Alpha ping-pongs between 1 and 0.1 over 2 seconds, rebuilding the colour on each update.
        LeanTween.value(glow.gameObject, 1f, 0.1f, 2f).setLoopPingPong().setOnUpdate((float alphaValue) =>
        {
            glow.color = new Color(origin.r, origin.g, origin.b, alphaValue);
        });

        Fx.SetBounce(icon.gameObject);
    }

    private void AdCallBackFiveGold()
    {
        Debug.Log("+++ Click 5 gold");
        Adunion4Unity.Instance.ShowVideoAd("14");
        // Registers VideoCallBack_Chest as the handler for the ad's completion.
        AdVedioCallBack.Instance.SetCallback(VideoCallBack_Chest);
    }
    
    public void VideoCallBack_Chest()
    {
        TopMenu.Ins.UpdateView();
        // Grants three more opens. Hiding the menu returns the player to the chests, which count
        // on from the current chestOpened.
        maxChestCanOpen += 3;
        bottomMenu.gameObject.SetActive(false);
    }
}
