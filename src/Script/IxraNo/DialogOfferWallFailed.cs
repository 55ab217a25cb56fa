/*
 * Dialog shown after an offer-wall reward failed. Try Again shows a waiting indicator, schedules a
 * new reward fetch through the Tapjoy handler, and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogOfferWallFailed : MonoBehaviour
{
    public Button btnCancel;
    public Button btnTryAgain;

	// Use this for initialization
	void Start ()
    {
        btnCancel.onClick.AddListener(() => {
            Destroy(gameObject);
        });
        btnTryAgain.onClick.AddListener(() => {
            DialogMan.Ins.ShowWaiting(true, 10);
            // The fetch is delayed through Invoker rather than called here.
            Invoker.invoke(()=> {
                TapjoyHandler.Ins.TryFetchReward();
            }, 6);
            Destroy(gameObject);
        });
	}
}
