/*
 * Scene singleton set in Awake, so Ins is null before then. It toggles the waiting object; the
 * timed overload also hides it after the given seconds, and a later ShowWaiting cancels that
 * pending hide.
 */
using UnityEngine;

public class DialogMan : MonoBehaviour
{
    private static DialogMan ins;
    public static DialogMan Ins { get { return ins; } }

    public GameObject waiting;

    void Awake()
    {
        ins = GetComponent<DialogMan>();
    }

    public void ShowWaiting(bool show)
    {
        CancelInvoke("HideWaiting");
        waiting.SetActive(show);
    }

    public void ShowWaiting(bool show, float seconds)
    {
        ShowWaiting(show);
        Invoke("HideWaiting", seconds);
    }

    private void HideWaiting()
    {
        waiting.SetActive(false);
    }
}
