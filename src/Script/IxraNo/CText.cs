/*
 * Text subclass whose SetText overloads all end by assigning text: the localize flag is ignored,
 * LanString just carries its string, and the args overload goes through string.Format.
 */
using UnityEngine.UI;

public class CText : Text
{
    public void SetText(string txt)
    {
        text = txt;
    }

    public void SetText(string txt, bool localize)
    {
        SetText(txt);
    }

    public void SetText(LanString lanString, bool localize)
    {
        SetText(lanString.txt);
    }

    public void SetText(string format, string[] args)
    {
        SetText(string.Format(format, args));
    }
}

public class LanString
{
    public string txt;

    public LanString(string txt)
    {
        this.txt = txt;
    }
}
