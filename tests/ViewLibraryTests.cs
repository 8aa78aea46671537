using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The view-navigation library (MyCanvas, View, PrefabManager, ViewTransition) on the example's views and PrefabList.
/// </summary>
public class ViewLibraryTests : GameTest
{
    readonly GameObject canvas;

    public ViewLibraryTests() : base(false)
    {
        // The library's state is static: clear what these tests rely on. Naming the views here also loads the
        // example's assembly before PrefabManager.Init builds its prefabs.
        FirstView.Current = null;
        SecondView.Current = null;
        MyCanvas.BrowsePath.Clear();
        MyCanvas.Views.Clear();
        ViewTransition.Instance = null;
        canvas = new GameObject("Canvas");
        canvas.transform.localScale = Vector3.one * 0.01f;
        canvas.AddComponent<MyCanvas>();
        canvas.AddComponent<PrefabManager>();
    }

    [Fact]
    public void CloseKeepsThePathAndReturnRebuildsTheClosedView()
    {
        FirstView.Create();
        Player.Frame();
        MyCanvas.CloseCurrentView();
        Assert.Equal(new[] { FirstView.Path }, MyCanvas.BrowsePath);
        Assert.Equal(0, canvas.transform.childCount);
        SecondView.Create();
        Player.Frame();
        MyCanvas.ReturnLastView();
        Player.Frame();
        Assert.Equal(new[] { FirstView.Path }, MyCanvas.BrowsePath);
        Assert.Single(MyCanvas.Views);
        Assert.Equal("FirstView(Clone)", MyCanvas.CurrentViewName);
        Assert.Equal(1, canvas.transform.childCount);
    }

    [Fact]
    public void AfterInitOnlyListedPathsLoad()
    {
        Assert.Same(Resources.Load<GameObject>(SecondView.Path), PrefabManager.Load(SecondView.Path));
        // The game's main menu prefab exists under Resources but is not in the list.
        Assert.NotNull(Resources.Load<GameObject>("View/MainMenuView"));
        Assert.Throws<KeyNotFoundException>(() => PrefabManager.Load("View/MainMenuView"));
    }

    [Fact]
    public void FadeAskedWhileOneRunsReusesIt()
    {
        var done = new List<string>();
        ViewTransition first = ViewTransition.Fade(() => done.Add("first"));
        Player.Wait(0.1f);
        Assert.Same(first, ViewTransition.Fade(() => done.Add("second")));
        Assert.Equal(1, canvas.transform.childCount);
        Player.Wait(1);
        Assert.Equal(new[] { "second" }, done);
        Assert.Equal(0, canvas.transform.childCount);

        // Asked twice before its first frame (a quick double tap), only the last action runs, once.
        ViewTransition.Fade(() => done.Add("third"));
        ViewTransition.Fade(() => done.Add("fourth"));
        Player.Wait(1);
        Assert.Equal(new[] { "second", "fourth" }, done);
        Assert.Equal(0, canvas.transform.childCount);
    }
}
