using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    private Transform canvas;

    public void Setup()
    {
        canvas = GameObject.Find("Canvas").transform;
    }

    /// <summary>
    /// Returns the live view of the type under the Canvas, or makes it from View/ and names it after
    /// the type, so later calls find it instead of its "(Clone)" name.
    /// </summary>
    public GameObject GetSingleUI(UIType type)
    {
        string name = type.ToString();
        Transform view = canvas.Find(name);
        if (view != null)
        {
            return view.gameObject;
        }
        GameObject go = GameObject.Instantiate(Resources.Load("View/" + name), canvas, false) as GameObject;
        go.name = name;
        return go;
    }
}
