/*
 * Holds the main canvas and two static stacks: BrowsePath of page paths and Views of page objects.
 * The navigation methods pop and peek these stacks, and a page is recreated from its path through
 * PrefabManager.New. After each change, debug copies the stacks into inspector fields one frame
 * later.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class MyCanvas : MonoBehaviour
{
    public static MyCanvas Main; // 程序入口画布

    // 获取缩放系数
    public float ScaleX { get { return transform.lossyScale.x; } }
    public float ScaleY { get { return transform.lossyScale.y; } }


    // 浏览路径记录栈
    public static Stack<string> BrowsePath = new Stack<string>();

    // 保存创建的预制体视图栈
    public static Stack<GameObject> Views = new Stack<GameObject>();

    void Awake()
    {
        Main = this;
        Application.targetFrameRate = 60;
        Application.runInBackground = true;
    }

    void Start()
    {
    }

    public static string CurrentViewName
    {
        get
        {
            // A destroyed top entry compares equal to null through Unity's overloaded equality, so
            // a closed but not popped view gives an empty name.
            if (Views.Count > 0 && Views.Peek() != null)
                return Views.Peek().name;
            else return string.Empty;
        }
    }

    /// <summary>
    /// 刷新当前视图
    /// </summary>
    public static void RefreshCurrentView()
    {
        // Throws if BrowsePath is empty.
        string pageName = BrowsePath.Peek();
        RemoveCurrentView();
        PrefabManager.New(pageName);
        debug();
    }

    /// <summary>
    /// 关闭但不回溯
    /// </summary>
    public static void CloseCurrentView()
    {
        // Destroys the top view but leaves it and its path on the stacks, so the entry stays as a
        // destroyed placeholder.
        if (Views.Count > 0)
            DestroyImmediate(Views.Peek());
        debug();
    }

    /// <summary>
    /// 清除试图--回溯
    /// </summary>
    public static void RemoveCurrentView()
    {
        if (Views.Count > 0)
        {
            DestroyImmediate(Views.Pop());
            BrowsePath.Pop();
        }
        debug();
    }

    /// <summary>
    /// 返回上个视图
    /// </summary>
    /// <param name="step">返回步数</param>
    public static void ReturnLastView(int step = 1)
    {
        for (int i = 0; i < step; i++)
        {
            RemoveCurrentView();
        }
        // If the view now on top was only closed, it is rebuilt from its path.
        if (Views.Count > 0 && Views.Peek() == null)
            RefreshCurrentView();
        debug();
    }

    /// <summary>
    /// 跳转
    /// </summary>
    /// <param name="path"></param>
    public static void IntoView(string path)
    {
        CloseCurrentView();
        PrefabManager.New(path);
        debug();
    }

    /// <summary>
    /// 返回到根视图
    /// </summary>
    public static void ReturnRoot()
    {
        // Pops until only the root path remains, then rebuilds the root page.
        while (BrowsePath.Count > 1)
        {
            RemoveCurrentView();
        }
        RefreshCurrentView();
        debug();
    }

    public static void debug()
    {
        Main.StartCoroutine(Main.waitRefresh());
    }

    private IEnumerator waitRefresh()
    {
        // Waits one frame so the copy reflects all changes made in this frame.
        yield return 1;
        debugPath = BrowsePath.ToArray();
        debugCurrent = CurrentViewName;
    }

    public string debugCurrent;
    public string[] debugPath;

}
