// Stand-in for the repackager's UI helper: hides and shows scene objects by name or path.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrintHelper
{
    public static readonly PrintHelper instance = new PrintHelper();
    Dictionary<string, GameObject> ui = new Dictionary<string, GameObject>();

    public void FindAllUI()
    {
        ui.Clear();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Add(root.transform, "");
    }

    void Add(Transform t, string path)
    {
        path += t.name;
        if (!ui.ContainsKey(t.name)) ui[t.name] = t.gameObject;
        ui[path] = t.gameObject;
        foreach (Transform child in t) Add(child, path + "/");
    }

    GameObject Get(string nameOrPath)
    {
        GameObject go;
        if (!ui.TryGetValue(nameOrPath, out go) || go == null) FindAllUI();
        ui.TryGetValue(nameOrPath, out go);
        return go;
    }

    public void HideByName(string nameOrPath)
    {
        GameObject go = Get(nameOrPath);
        if (go != null) go.SetActive(false);
    }

    public void ShowByName(string nameOrPath)
    {
        GameObject go = Get(nameOrPath);
        if (go != null) go.SetActive(true);
    }
}
