/*
 * Animates the start screen: the background drifts back and forth, and the start glow fades in and
 * out.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScene : MonoBehaviour {

    public Image imgStartGlow;
    public Image imgBG;

    // Use this for initialization
    void Start () {

        // The three-argument Color constructor sets alpha to 1. The tween then drives only the
        // alpha channel between 1 and 0 every second.
        Color glowColor = new Color(imgStartGlow.color.r, imgStartGlow.color.g, imgStartGlow.color.b);
        LeanTween.moveLocalX(imgBG.gameObject, 10, 10).setLoopPingPong();
        LeanTween.value(imgStartGlow.gameObject, 1.0f, 0f, 1.0f).setLoopPingPong().setOnUpdate((float value) => {
            glowColor.a = value;
            imgStartGlow.color = glowColor;
        });
    }

    public void OnEnable()
    {
        Debug.Log("+++ StartScene");
    }
}
