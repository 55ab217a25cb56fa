/*
 * Lets the player put a weapon chosen in the inventory into one of two equip slots. Each slot's
 * change button swaps the held weapon with the one in that slot, saves, and redraws that slot's
 * name and icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogEquipWeapon : MonoBehaviour
{
    public Transform slot1;
    public Transform slot2;
    public Button btnOK;

    private Button btnSlot1;
    private Button btnSlot2;
    Constants.ZCGun equipGun;

    void Start()
    {
        // Both slot transforms must contain a child named "btnChange" with a Button on it.
        btnSlot1 = Utils.FindDeepChild(slot1, "btnChange").GetComponent<Button>();
        btnSlot2 = Utils.FindDeepChild(slot2, "btnChange").GetComponent<Button>();

        btnSlot1.onClick.AddListener(()=> {
            OnClickChangeWeapon(1);
        });
        
        btnSlot2.onClick.AddListener(()=> {
            OnClickChangeWeapon(2);
        });

        btnOK.onClick.AddListener(()=> {
            Destroy(gameObject);
        });

        ChangeSlot(slot1, PlayerSave.Ins.GetGunAtSlot(1));
        ChangeSlot(slot2, PlayerSave.Ins.GetGunAtSlot(2));
    }

    private void ChangeSlot(Transform slot, Constants.ZCGun gunToChange)
    {
        Utils.FindDeepChild(slot, "GunName").GetComponent<CText>().SetText(Mapping.GetGunName(gunToChange), false);
        Utils.FindDeepChild(slot, "IconGun").GetComponent<Image>().sprite = ResourceLoader.Ins.Load<Sprite>("UI/WeaponInShop/" + Mapping.GetGunSprite(gunToChange));
    }

    /// <summary>
    /// Gun đã chọn ở trong tủ đồ, chưa cài vào slot nào hết.
    /// </summary>
    /// <param name="selectedGun"></param>
    internal void SetAboutToEquipGunName(Constants.ZCGun selectedGun)
    {
        this.equipGun = selectedGun;
    }

    /// <summary>
    /// Swap logic: the held gun goes into the slot and the gun that was there becomes the held gun.
    /// Example: held A with slot1 = B; clicking slot1 gives slot1 = A and held B. Clicking slot2
    /// (C) next gives slot2 = B and held C.
    /// </summary>
    private void OnClickChangeWeapon(int slotNum)
    {
        Constants.ZCGun gunAtSlot = PlayerSave.Ins.GetGunAtSlot(slotNum);
        PlayerSave.Ins.SetEquipGun(equipGun, slotNum);
        equipGun = gunAtSlot;
        PlayerSave.Ins.Save();

        // Only the slot that changed is redrawn.
        if (slotNum == 1) ChangeSlot(slot1, PlayerSave.Ins.GetGunAtSlot(1));
        else if (slotNum == 2) ChangeSlot(slot2, PlayerSave.Ins.GetGunAtSlot(2));
    }
}
