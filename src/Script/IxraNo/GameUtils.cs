/*
 * Lazy singleton with two helpers: finding the player's saved achievement of a config's type, and
 * showing a failure dialog for a non-empty Tapjoy error.
 */
using UnityEngine;

public class GameUtils
{
    private static GameUtils ins;
    public static GameUtils Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new GameUtils();
            }
            return ins;
        }
    }

    public PlayerSave.ArchievementSave GetPlayerArchievement(Configurator.ArchievementCfg archCfg)
    {
        // Find gives the first match, or null when no save has that type.
        return PlayerSave.Ins.listArchievement.Find(save => save.type == archCfg.type);
    }

    public void HandleTapjoyCallBack(string error)
    {
        if (string.IsNullOrEmpty(error))
        {
            return;
        }
        GameObject dialog = Object.Instantiate(ResourceLoader.Ins.Load<Object>("UI/DialogOfferWallFailed")) as GameObject;
        // Needs DialogMan.Ins, which is set only in DialogMan's Awake.
        dialog.transform.SetParent(DialogMan.Ins.transform);
    }
}
