/*
 * Scene singleton showing saved gold and dollars formatted by Utils.ToCommaSeperate; Start draws
 * them once, and UpdateView must run again after they change.
 */
using UnityEngine;

public class TopMenu : MonoBehaviour
{
    private static TopMenu ins;
    public static TopMenu Ins { get { return ins; } }

    public CText txtGold;
    public CText txtDollar;

    void Awake()
    {
        ins = GetComponent<TopMenu>();
    }

    void Start()
    {
        UpdateView();
    }

    public void UpdateView()
    {
        txtGold.SetText(Utils.ToCommaSeperate(PlayerSave.Ins.gold), false);
        txtDollar.SetText(Utils.ToCommaSeperate(PlayerSave.Ins.dollar), false);
    }
}
