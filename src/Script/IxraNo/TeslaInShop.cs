/*
 * Makes a shop item's material pulse by tweening a 0.25–1 value into its glow strength and glow
 * color.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeslaInShop : MonoBehaviour
{
    public Color            glowColor;
    public Color            noGlowColor;
    public Transform        containGlow;
    public Material         materialTesla;

    // Use this for initialization
    void Start ()
    {
        AnimGlow();
    }

    private void SetMaterialValue(float value)
    {
        // Maps value from 0..1 onto the configured glow range. Example: min 1 and max 3 with value
        // 0.25 gives 0.25 * 2 + 1 = 1.5.
        float range = Configurator.Ins.GetMaxGlowValue() - Configurator.Ins.GetMinGlowValue();
        materialTesla.SetFloat("_GlowStrength", value * range + Configurator.Ins.GetMinGlowValue());
        materialTesla.SetColor("_GlowColor", Color.Lerp(noGlowColor, glowColor, value));
    }

    /// <summary>
    /// Ramps up over 1 second, waits 2 seconds, ramps down over 1 second, then calls itself again,
    /// so the cycle never ends.
    /// </summary>
    private void AnimGlow()
    {
        LeanTween.value(gameObject, 0.25f, 1f, 1.0f).setOnUpdate((float newGlowValue) => {
            SetMaterialValue(newGlowValue);
        }).setOnComplete(()=> {
            LeanTween.value(gameObject, 1.0f, 0.25f, 1.0f).setOnUpdate((float newGlowValue) => {
                SetMaterialValue(newGlowValue);
            }).setDelay(2).setOnComplete(()=> {
                AnimGlow();
            });
        });
    }
}
