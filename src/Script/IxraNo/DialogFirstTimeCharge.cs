/*
 * Promotional dialog that stretches its 2D and 3D canvases to fill their parents and spins a
 * display object endlessly. Cancel closes the dialog. Charge Now asks for the store scene opened
 * on its "gold" section and then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogFirstTimeCharge : MonoBehaviour
{
    public RectTransform                   canvas2D;
    public RectTransform                   canvas3D;
    public Transform                       rotationObject;
    public Button                          btnCancel;
    public Button                          btnChargeNow;

    void Start()
    {
        //Solve resolution issue of background
        canvas2D.anchorMin = Vector2.zero;
        // Anchors 0..1 with zero offsets make each rect exactly match its parent's size.
        canvas2D.anchorMax = Vector2.one;
        canvas2D.offsetMin = Vector2.zero;
        canvas2D.offsetMax = Vector2.zero;

        canvas3D.anchorMin = Vector2.zero;
        canvas3D.anchorMax = Vector2.one;
        canvas3D.offsetMin = Vector2.zero;
        canvas3D.offsetMax = Vector2.zero;

        // One full turn around the local up axis every 40 seconds, and a loop count of -1 makes it
        // repeat forever.
        LeanTween.rotateAroundLocal(rotationObject.gameObject, Vector3.up, 360, 40).setLoopCount(-1);

        btnCancel.onClick.AddListener(()=> {
            Destroy(gameObject);
        });
        btnChargeNow.onClick.AddListener(()=> {
            EventManager.fire(Constants.ZCEvent.UI_ToStoreScene.ToString(), "gold");
            Destroy(gameObject);
        });
    }
}
