// The view-navigation library's example: a Canvas with MyCanvas and PrefabManager, two views, and each way
// of moving between them, printing the current view and the browse path after each step.
using System;
using UnityEngine;

Player.Reset(null);
var canvas = new GameObject("Canvas");
canvas.transform.localScale = Vector3.one * 0.01f;
canvas.AddComponent<MyCanvas>();
canvas.AddComponent<PrefabManager>();

FirstView.Create();
Step("Create", 0.1f);
MyCanvas.IntoView(SecondView.Path);
Step("IntoView", 0.1f);
SecondView.Current.ReturnLastForm();
Step("ReturnLastForm", 1);
MyCanvas.IntoView(SecondView.Path);
Step("IntoView", 0.1f);
MyCanvas.ReturnRoot();
Step("ReturnRoot", 0.1f);

// Start pushes a view onto the stacks one frame after it is created; a fade takes half a second.
void Step(string step, float seconds)
{
    Player.Wait(seconds);
    bool fade = canvas.transform.Find("ViewTransition(Clone)") != null;
    Console.WriteLine($"{step}: current={MyCanvas.CurrentViewName} path=[{string.Join(", ", MyCanvas.BrowsePath)}] fade left={fade}");
}
