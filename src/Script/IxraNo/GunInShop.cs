/*
 * One gun tile in the shop grid. It shows the gun's icon, name and ribbon status, and reports its
 * index through an event when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunInShop : MonoBehaviour
{
    public Image            img;
    public Image            selected;
    public Transform        redRibbon;
    public Transform        greyRibbon;
    public CText            gunName;

    private string strGunName;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(()=> {
            // gunIdx is read when the tile is clicked, so SetInfo can be called before or after
            // Start.
            EventManager.fire(Constants.ZCEvent.UI_Click_GunInShop.ToString(), gunIdx);
        });
    }

    public void SetSelected(bool select)
    {
        selected.gameObject.SetActive(select);
    }

    private int gunIdx;

    public void SetInfo(string gunName, Sprite sprite, int gunIdx, bool owned, bool equiped)
    {
        this.strGunName = gunName;

        SetStatus(owned, equiped);
        this.img.sprite = sprite;
        this.gunIdx = gunIdx;
        this.gunName.SetText(gunName, false);
    }

    public string GetGunName()
    {
        return strGunName;
    }

    /// <summary>
    /// Both ribbons are cleared first. Equipped takes priority and shows red, owned but not
    /// equipped shows grey, and a gun that is not owned shows neither.
    /// </summary>
    internal void SetStatus(bool owned, bool equiped)
    {
        redRibbon.gameObject.SetActive(false);
        greyRibbon.gameObject.SetActive(false);
        if (equiped)
        {
            redRibbon.gameObject.SetActive(true);
        }
        else if (owned)
        {
            greyRibbon.gameObject.SetActive(true);
        }
    }
}
