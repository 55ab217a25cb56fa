/*
 * A level selection button that bobs up and down and fires the level-chosen event with its level
 * number when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelChoose : MonoBehaviour
{
    private CText               txtLevel;
    /// <summary>
    /// Defaults to 1 until Init is called.
    /// </summary>
    private int level = 1;

    void Start()
    {
        // The ping-pong move to local Y 0 starts one frame later, after layout has placed the
        // button.
        Invoker.invokeLaterFrame(()=> { LeanTween.moveLocalY(gameObject, 0, 1).setLoopPingPong(); }
        );

        GetComponent<Button>().onClick.AddListener(()=> {
            EventManager.fire(Constants.ZCEvent.OnChooseLevel.ToString(), level);
        });
    }

    public void Init(int level)
    {
        this.level = level;
        _GetTextLevel().SetText("Level {0}", new string[] { level + "" });
    }

    /// <summary>
    /// Lazy lookup, so Init works even if it is called before Start.
    /// </summary>
    private CText _GetTextLevel()
    {
        if (txtLevel == null)
        {
            txtLevel = Utils.FindDeepChild(transform, "CText").GetComponent<CText>();
        }

        return txtLevel;
    }
}
