/*
 * Provides a generic base for UI views. Each closed type T gets its own static Current and a
 * prefab path built from T's name. Create instantiates that prefab, and Awake stores the component
 * in Current and parents it to the main canvas. Start then pushes the path and object onto
 * MyCanvas stacks.
 */
using UnityEngine;

public class View<T> : MonoBehaviour where T : class {
    public static T Current = null;
    /// <summary>
    /// For a T named Shop, Path is "View/Shop".
    /// </summary>
    public static string Path = "View/" + typeof(T).Name;

    protected void Awake() {
        Current = GetComponent<T>();
        transform.SetParent(MyCanvas.Main.transform, false);
    }

    protected void Start() {
        MyCanvas.BrowsePath.Push(Path);
        MyCanvas.Views.Push(gameObject);
    }

    public virtual void ReturnLastForm() {
        ViewTransition.Fade(() => {
            MyCanvas.ReturnLastView();
        });
    }

    public virtual void Remove() {
        MyCanvas.RemoveCurrentView();
    }
    
    public static T Create() {
        PrefabManager.New(Path);
        // This returns whatever Awake last stored in Current for this T.
        return Current;
    }
}
