using UnityEngine;
using UnityEngine.UI;

public class StartScene : MonoBehaviour {

    public Image imgStartGlow;
    public Image imgBG;

    // Use this for initialization
    void Start () {

        Color startOrColor = new Color(imgStartGlow.color.r, imgStartGlow.color.g, imgStartGlow.color.b);
        LeanTween.moveLocalX(imgBG.gameObject, 10, 10).setLoopPingPong();
        LeanTween.value(imgStartGlow.gameObject, 1.0f, 0f, 1.0f).setLoopPingPong().setOnUpdate((float value) => {
            startOrColor.a = value;
            imgStartGlow.color = startOrColor;
        });
    }

    public void OnEnable()
    {
        Debug.Log("+++ StartScene");
    }
}
