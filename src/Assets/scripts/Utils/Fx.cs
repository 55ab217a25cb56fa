/*
 * Scales an object from half to full size over 0.3 seconds through a LeanTween value tween.
 */
using UnityEngine;

public class Fx
{
    public static void SetBounce(GameObject go)
    {
        LeanTween.value(go, (float scale) => {
            go.transform.localScale = Vector3.one * scale;
        }, 0.5f, 1f, 0.3f);
    }
}
