/*
 * On-screen debug text panel reached through a static instance. It hides itself at start and shows
 * itself again whenever text is logged or appended.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZDebug : MonoBehaviour {

    private static ZDebug ins;
    public static ZDebug      Ins { get { return ins; } }

    public Button btnClose;
    public Text text;

    // Use this for initialization
    void Start () {
        // Ins stays null until this Start has run.
        ins = GetComponent<ZDebug>();
        btnClose.onClick.AddListener(()=> {
            gameObject.SetActive(false);
        });
        gameObject.SetActive(false);
    }

    public void Log(string text)
    {
        gameObject.SetActive(true);
        this.text.text = text;
    }

    public void AppendLine(string text)
    {
        gameObject.SetActive(true);
        // Adds a newline before the new text, so the previous contents are kept.
        this.text.text = this.text.text + "\n" + text;
    }
}
