// The engine's part: builds the scene named on the command line, then reads commands from standard input,
// one a line, runs the frames and passes the player's input on. It prints what the game logs, each sound
// played and each game event fired with its data.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        // One printer per ZCEvent name is registered before any scene is built, so events fired
        // during building and Awake are printed too. TrimEnd drops the trailing space when the
        // data formats as empty.
        foreach (string evt in Enum.GetNames(typeof(Constants.ZCEvent)))
            EventManager.registerIfNotRegister(evt, data => Console.WriteLine(("[event] " + evt + " " + Format(data)).TrimEnd()));
        // With no argument the City scene is built. Build also treats any name other than "Menu"
        // as City.
        Scenes.Build(args.Length > 0 ? args[0] : "City");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Input is split on spaces with empty pieces dropped. Blank lines and lines starting
            // with # are skipped without being echoed.
            string[] cmd = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (cmd.Length == 0 || cmd[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // Any exception from a command is printed as "! message", and reading continues with
            // the next line.
            try { Run(cmd); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
    }

    static void Run(string[] cmd)
    {
        switch (cmd[0])
        {
            case "scene": Scenes.Build(cmd[1]); break;
            case "wait":
                // Waits in frames of 1/30 s: seconds times 30, rounded. For example, "wait 0.5"
                // runs 15 frames, and zero or a negative time runs none.
                for (int i = (int)Math.Round(float.Parse(cmd[1]) * 30); i > 0; i--) Host.Frame(1f / 30);
                break;
            case "click":
                Button button = Find(cmd[1]).GetComponent<Button>();
                // onClick is invoked only when the button is interactable; otherwise the refusal
                // is printed.
                if (button.interactable) button.onClick.Invoke();
                else Console.WriteLine("! " + cmd[1] + " cannot be clicked");
                break;
            case "send":
                // With more than three tokens, everything after the method name is joined back
                // with spaces and sent as one string argument. Otherwise the message is sent with
                // no argument.
                if (cmd.Length > 3) Find(cmd[1]).SendMessage(cmd[2], string.Join(" ", cmd.Skip(3)));
                else Find(cmd[1]).SendMessage(cmd[2]);
                break;
            case "drag":
                // Only delta is set on the event, and it goes to the first IDragHandler found on
                // the object.
                PointerEventData drag = new PointerEventData { delta = new Vector2(float.Parse(cmd[2]), float.Parse(cmd[3])) };
                Find(cmd[1]).GetComponent<IDragHandler>().OnDrag(drag);
                break;
            // The KeyCode is parsed by name. A third token of "down" means pressed; anything else
            // means released.
            case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), cmd[1]), cmd[2] == "down"); break;
            case "show": Show(Find(cmd[1]).transform, ""); break;
            default: Console.WriteLine("! unknown command " + cmd[0]); break;
        }
    }

    // A path from a root object of the scene, through active and inactive children.
    static GameObject Find(string path)
    {
        // Splits the path into at most two parts: a root name, then the rest as a Transform.Find
        // path. First throws when no root has that name, and a missing child path fails on
        // .gameObject; Main reports either error.
        string[] parts = path.Split('/', 2);
        GameObject root = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().First(go => go.name == parts[0]);
        return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
    }

    /// <summary>
    /// Prints one line per object, indented two spaces per depth, then recurses into every child.
    /// Only facts that differ from a default are appended: inactive, text, alpha below 1, not
    /// interactable, non-zero position or width, up to three line points, glow, hp and armor, and
    /// facing once the rotation's w drops below 0.99999.
    /// </summary>
    static void Show(Transform t, string indent)
    {
        string line = indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)");
        Text text = t.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        Image image = t.GetComponent<Image>();
        if (image != null && image.color.a < 1) line += " alpha " + image.color.a.ToString("0.##");
        Button button = t.GetComponent<Button>();
        if (button != null && !button.interactable) line += " (not interactable)";
        if (t.localPosition.sqrMagnitude > 0) line += " pos " + t.localPosition;
        if (t is RectTransform rect && rect.sizeDelta.x != 0) line += " size " + rect.sizeDelta;
        LineRenderer lineRenderer = t.GetComponent<LineRenderer>();
        if (lineRenderer != null) line += " line " + string.Join(" ", Enumerable.Range(0, Math.Min(3, lineRenderer.numPositions)).Select(i => lineRenderer.GetPosition(i))) + " ...";
        TeslaInShop tesla = t.GetComponent<TeslaInShop>();
        if (tesla != null) line += " glow " + tesla.materialTesla.GetFloat("_GlowStrength").ToString("0.##");
        Player player = t.GetComponent<Player>();
        if (player != null) line += " hp " + player.GetCurHP() + " armor " + player.GetCurArmor();
        BaseZombie zombie = t.GetComponent<BaseZombie>();
        if (zombie != null) line += " hp " + zombie.GetCurrentHP();
        if (t.localRotation.w < 0.99999f) line += " facing " + t.forward;
        Console.WriteLine(line);
        foreach (Transform child in t) Show(child, indent + "  ");
    }

    /// <summary>
    /// null formats as empty and Unity objects as their name. Primitives, enums and types that
    /// declare their own parameterless ToString (string does) use ToString. Anything else lists its
    /// public instance fields recursively, as {a=1, b=x}; a ToString inherited from a base class
    /// does not count.
    /// </summary>
    static string Format(object data)
    {
        if (data == null) return "";
        if (data is UnityEngine.Object obj) return obj.name;
        Type type = data.GetType();
        if (type.IsPrimitive || type.IsEnum || type.GetMethod("ToString", Type.EmptyTypes).DeclaringType == type) return data.ToString();
        return "{" + string.Join(", ", type.GetFields().Where(f => !f.IsStatic).Select(f => f.Name + "=" + Format(f.GetValue(data)))) + "}";
    }
}
