// The Menu scene and the UI prefabs, built in code, with each dialog and item holding just the children
// its script looks up.
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    /// <summary>
    /// Creates a child with the given name under parent and adds a CText to it. The component is
    /// returned so a caller can store it in a dialog field, or ignore it when only the named child
    /// is needed.
    /// </summary>
    static CText Text(GameObject parent, string name) { return Add<CText>(parent, name); }

    /// <summary>
    /// Menu scene build. Each object hangs under a root that stays inactive until Scenes.Build
    /// activates all roots. Until then no component's Awake runs, so a script's fields can be set
    /// after its AddComponent call.
    /// </summary>
    static void Menu()
    {
        MenuPrefabs();
        // Build activates the roots in the order they are created. These two therefore come up
        // before the Canvas and its dialogs.
        Root("ResourceLoader", typeof(ResourceLoader));
        Root("SoundPlayer", typeof(SoundPlayer));
        GameObject canvas = Root("Canvas");

        GameObject topObj = Child(Child(canvas, "StaticLayer"), "TopMenu");
        TopMenu top = topObj.AddComponent<TopMenu>();
        top.txtGold = Text(topObj, "Gold");
        top.txtDollar = Text(topObj, "Dollar");
        // btnBack goes into no field; it only has to exist under that name.
        Add<Button>(topObj, "btnBack");

        DialogMan dialogMan = Add<DialogMan>(canvas, "DialogMan");
        dialogMan.waiting = Child(dialogMan.gameObject, "Waiting");
        // This child keeps activeSelf false, so it stays hidden when its root is activated.
        dialogMan.waiting.SetActive(false);

        GameObject chestObj = Child(canvas, "ChestScene");
        Child(chestObj, "Girl");
        GameObject bottomMenu = Child(chestObj, "BottomMenu");
        // These bottom-menu buttons are created by name only. OpenChestScene gets the BottomMenu
        // transform and nothing else.
        Add<Button>(bottomMenu, "btnWatchVideo");
        GameObject btnOpenGold = Add<Button>(bottomMenu, "btnOpenGold").gameObject;
        Add<Text>(btnOpenGold, "Text");
        Add<Image>(btnOpenGold, "Icon");
        Add<Button>(bottomMenu, "btnNo");
        OpenChestScene chests = chestObj.AddComponent<OpenChestScene>();
        // Chests starts with no children.
        chests.chestContainer = Child(chestObj, "Chests").transform;
        chests.bottomMenu = bottomMenu.transform;

        GameObject dailyObj = Child(canvas, "DialogDailyBonus");
        DialogDailyBonus daily = dailyObj.AddComponent<DialogDailyBonus>();
        GameObject rewards = Child(dailyObj, "Rewards");
        // The loop builds Day1 through Day7, each with the same four children. That gives seven
        // entries, matching the seven dayNum values (1 to 7) in the Configurator daily bonus
        // table.
        for (int day = 1; day <= 7; day++)
        {
            GameObject reward = Child(rewards, "Day" + day);
            Add<Image>(reward, "Icon");
            Text(reward, "Day");
            Text(reward, "Count");
            Child(reward, "Selected");
        }
        daily.rewardContainer = rewards.transform;
        daily.btnOK = Add<Button>(dailyObj, "btnOK");
        daily.btnCancel = Add<Button>(dailyObj, "btnCancel");

        GameObject equipObj = Child(canvas, "DialogEquipWeapon");
        DialogEquipWeapon equip = equipObj.AddComponent<DialogEquipWeapon>();
        // Both slots share one layout from WeaponSlot, and the dialog keeps only their transforms.
        equip.slot1 = WeaponSlot(equipObj, "Slot1");
        equip.slot2 = WeaponSlot(equipObj, "Slot2");
        equip.btnOK = Add<Button>(equipObj, "btnOK");

        // Both dialogs share one layout and one script. OpenMenuScreens finds each by these exact
        // names, so a renamed dialog makes its lookup there fail.
        ConfirmBuy(canvas, "DialogConfirmBuyItem");
        ConfirmBuy(canvas, "DialogConfirmBuyBoost");

        GameObject chargeObj = Child(canvas, "DialogFirstTimeCharge");
        DialogFirstTimeCharge charge = chargeObj.AddComponent<DialogFirstTimeCharge>();
        // The casts hold because Child always creates its object with a RectTransform.
        charge.canvas2D = (RectTransform)Child(chargeObj, "Canvas2D").transform;
        charge.canvas3D = (RectTransform)Child(chargeObj, "Canvas3D").transform;
        charge.rotationObject = Child(chargeObj, "Rotation").transform;
        charge.btnCancel = Add<Button>(chargeObj, "btnCancel");
        charge.btnChargeNow = Add<Button>(chargeObj, "btnChargeNow");

        GameObject shop = Child(canvas, "Shop");
        Child(shop, "Guns");
        // Each of the eight state buttons gets the full set of sub-children, whichever state it
        // shows. OpenMenuScreens looks up "Shop/BtnEquip" plus one of these same names, so the two
        // lists must stay in step.
        foreach (string state in new[] { "Equip", "Equiped", "Lock", "BuyNowVideo", "BuyNow", "Buy", "Max", "Upgrade" })
        {
            GameObject btn = Child(shop, "BtnEquip" + state);
            btn.AddComponent<Button>();
            Text(Child(btn, "BuyNow"), "Price");
            Text(Child(btn, "Buy"), "PriceDollar");
            Text(Child(btn, "Lock"), "TextRank");
            Text(btn, "CText");
            Child(btn, "Max");
            Text(Child(btn, "Upgrade"), "UpgradePrice");
            // BtnEquip is added after all the children it may look up exist.
            btn.AddComponent<BtnEquip>();
        }
        TeslaInShop tesla = Add<TeslaInShop>(shop, "TeslaInShop");
        tesla.glowColor = new Color(0.3f, 0.6f, 1f);
        tesla.noGlowColor = new Color(0, 0, 0);
        // containGlow is the TeslaInShop object's own transform. Program.Show later reads
        // "_GlowStrength" from this material.
        tesla.containGlow = tesla.transform;
        tesla.materialTesla = new Material(Shader.Find("ZC/TeslaGlow"));

        // WorldMap starts empty. OpenMenuScreens adds three LevelChoose items to it after
        // activation.
        Child(canvas, "WorldMap");

        GameObject startObj = Child(canvas, "StartScene");
        StartScene start = startObj.AddComponent<StartScene>();
        start.imgStartGlow = Add<Image>(startObj, "Glow");
        start.imgBG = Add<Image>(startObj, "BG");

        GameObject debugObj = Child(canvas, "ZDebug");
        ZDebug zDebug = debugObj.AddComponent<ZDebug>();
        zDebug.text = Add<Text>(debugObj, "Text");
        zDebug.btnClose = Add<Button>(debugObj, "btnClose");

        // These two roots are created last, so they are activated after the Canvas.
        Root("ZCAnalytics", typeof(ZCAnalyticsObject));
        Root("ZCTest", typeof(ZCTest));
    }

    /// <summary>
    /// Builds one named slot with a change button, a name text and a gun icon. The transform is
    /// returned for the dialog's slot field.
    /// </summary>
    static Transform WeaponSlot(GameObject dialog, string name)
    {
        GameObject slot = Child(dialog, name);
        Add<Button>(slot, "btnChange");
        Text(slot, "GunName");
        Add<Image>(slot, "IconGun");
        return slot.transform;
    }

    /// <summary>
    /// Builds a confirm-buy dialog under the canvas and fills every field the script reads: four
    /// texts, an image and the yes/no buttons.
    /// </summary>
    static void ConfirmBuy(GameObject canvas, string name)
    {
        GameObject go = Child(canvas, name);
        DialogConfirmBuy dialog = go.AddComponent<DialogConfirmBuy>();
        dialog.txtInfo = Text(go, "Info");
        dialog.txtPrice = Text(go, "Price");
        dialog.txtAmount = Text(go, "Amount");
        dialog.txtItemName = Text(go, "ItemName");
        dialog.img = Add<Image>(go, "Img");
        dialog.btnYes = Add<Button>(go, "btnYes");
        dialog.btnNo = Add<Button>(go, "btnNo");
    }

    // What the menu's own screens (the shop, the world map), which this code does not hold, do to them.
    static void OpenMenuScreens()
    {
        // This runs after Build has activated the roots, which GameObject.Find needs because it
        // only finds active objects. Transform.Find on the canvas then reaches its children by
        // path.
        Transform canvas = GameObject.Find("Canvas").transform;
        // Fills the item dialog with a Medkit priced at 5 gold for an amount of 3.
        canvas.Find("DialogConfirmBuyItem").GetComponent<DialogConfirmBuy>().SetInfo(new ItemInfo { name = Constants.Item.Medkit, itemName = "Medkit", priceGold = 5, amount = 3 });
        canvas.Find("DialogConfirmBuyBoost").GetComponent<DialogConfirmBuy>().SetInfo(Constants.BoostItem.Triple);
        canvas.Find("DialogEquipWeapon").GetComponent<DialogEquipWeapon>().SetAboutToEquipGunName(Constants.ZCGun.P90);

        Transform guns = canvas.Find("Shop/Guns");
        // Adds one GunInShop per ZCGun value, skipping None. Each is instantiated, parented under
        // Shop/Guns and given its name, sprite and enum number.
        foreach (Constants.ZCGun gun in Enum.GetValues(typeof(Constants.ZCGun)))
        {
            if (gun == Constants.ZCGun.None) continue;
            GunInShop item = ((GameObject)Object.Instantiate(ResourceLoader.Ins.GetMiscResource(Constants.ZCResName.GunInShop.ToString()))).GetComponent<GunInShop>();
            item.transform.SetParent(guns);
            GunSave save = PlayerSave.Ins.GetGunSave(gun);
            // A gun counts as owned only when it has a save, and as equipped only when that save
            // also says equipped. The save != null check also keeps a gun with no save from being
            // read.
            item.SetInfo(Mapping.GetGunName(gun), ResourceLoader.Ins.Load<Sprite>("UI/WeaponInShop/" + Mapping.GetGunSprite(gun)), (int)gun, save != null, save != null && save.equipped);
        }

        // The helper finds Shop/BtnEquip+name, applies the state setter, then attaches a click
        // action that logs the name. For example, state("Lock", ...) calls SetLock(5) on
        // Shop/BtnEquipLock.
        Action<string, Action<BtnEquip>> state = (name, set) => {
            BtnEquip btn = canvas.Find("Shop/BtnEquip" + name).GetComponent<BtnEquip>();
            set(btn);
            btn.SetAction(() => Debug.Log("[shop] " + name + " clicked"));
        };
        state("Equip", b => b.SetEquip());
        state("Equiped", b => b.SetEquipped());
        state("Lock", b => b.SetLock(5));
        state("BuyNowVideo", b => b.SetBuyNow(750));
        state("BuyNow", b => b.SetBuyNow(120));
        state("Buy", b => b.SetBuy(25000));
        state("Max", b => b.SetMax());
        state("Upgrade", b => b.SetUpgrade(3000));

        // Three level choosers are named Level1 to Level3 and spread along x = level*200-400,
        // giving -200, 0 and 200, all at y 40.
        for (int level = 1; level <= 3; level++)
        {
            LevelChoose choose = ((GameObject)Object.Instantiate(ResourceLoader.Ins.GetMiscResource(Constants.ZCResName.LevelChoose.ToString()))).GetComponent<LevelChoose>();
            choose.name = "Level" + level;
            choose.transform.SetParent(canvas.Find("WorldMap"));
            choose.transform.localPosition = new Vector3(level * 200 - 400, 40, 0);
            choose.Init(level);
        }
    }

    /// <summary>
    /// Registers the menu's four prefab builders. Each receives the inactive, already-named root
    /// from Prefab and must return it.
    /// </summary>
    static void MenuPrefabs()
    {
        Prefab("UI/Chest", go => {
            go.AddComponent<Button>();
            Add<Image>(go, "ChestImg");
            // Glow, Icon and Amount start hidden, while ChestImg stays visible.
            foreach (GameObject hidden in new[] { Add<Image>(go, "Glow").gameObject, Add<Image>(go, "Icon").gameObject, Text(go, "Amount").gameObject })
                hidden.SetActive(false);
            return go;
        });
        Prefab("UI/LevelChoose", go => {
            go.AddComponent<Button>();
            Text(go, "CText");
            go.AddComponent<LevelChoose>();
            return go;
        });
        Prefab("UI/GunInShop", go => {
            go.AddComponent<Button>();
            GunInShop item = go.AddComponent<GunInShop>();
            item.img = Add<Image>(go, "Img");
            item.selected = Add<Image>(go, "Selected");
            // The Selected highlight starts hidden.
            item.selected.gameObject.SetActive(false);
            item.redRibbon = Child(go, "RedRibbon").transform;
            item.greyRibbon = Child(go, "GreyRibbon").transform;
            item.gunName = Text(go, "GunName");
            return go;
        });
        // Registers the offer-wall-failed dialog, whose script gets its cancel and try-again
        // buttons.
        Prefab("UI/DialogOfferWallFailed", go => {
            DialogOfferWallFailed dialog = go.AddComponent<DialogOfferWallFailed>();
            dialog.btnCancel = Add<Button>(go, "btnCancel");
            dialog.btnTryAgain = Add<Button>(go, "btnTryAgain");
            return go;
        });
    }
}
