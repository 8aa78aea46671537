/*
 * Keeps a stack of BaseContext entries whose top is the active screen, and finds each entry's view
 * through UIManager.GetSingleUI by ViewType. Push pauses the top view and enters the new one.
 * Switch exits the top entry and replaces it, and Pop exits the top and resumes the one beneath.
 * SwitchWithAni does a Switch hidden behind a fade of a full-screen black mask. Each operation
 * ends with a forced garbage collection.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class ContextManager : MonoSingleton<ContextManager>
{
    /// <summary>
    /// The last element is the top of the stack, and every operation reads or changes only that
    /// end.
    /// </summary>
    private List<BaseContext> contextList = new List<BaseContext>();
    private Image mask;
    private Transform canvas;

    private BaseContext curContext;
    private BaseView curView;
    private BaseView nextView;
    private BaseContext lastContext;

    private void Awake()
    {
        base.Awake();
        // A GameObject named Canvas must exist when this awakes, otherwise Find returns null and
        // reading its transform throws.
        canvas = GameObject.Find("Canvas").transform;
        GameObject ob = new GameObject("Mask");
        mask = ob.AddComponent<Image>();
        DontDestroyOnLoad(mask);
        mask.transform.SetParent(canvas);
        mask.transform.localScale = Vector3.one;
        mask.transform.localPosition = Vector3.zero;
        // Anchors from 0,0 to 1,1 with a zero sizeDelta stretch the mask over the whole canvas.
        mask.transform.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
        mask.transform.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
        mask.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        mask.color = new Color(0, 0, 0, 0);
    }

    /// <summary>
    /// Unlike Switch, the previous top stays on the stack and only gets OnPause, so a later Pop can
    /// resume it.
    /// </summary>
    public void Push(BaseContext nextContext)
    {
        if (contextList.Count != 0)
        {
            curContext = contextList[contextList.Count - 1];
            curView = Singleton<UIManager>.Instance.GetSingleUI(curContext.ViewType).GetComponent<BaseView>();
            curView.OnPause(curContext);
        }
        contextList.Add(nextContext);
        nextView = Singleton<UIManager>.Instance.GetSingleUI(nextContext.ViewType).GetComponent<BaseView>();
        nextView.OnEnter(nextContext);
        GC.Collect();
    }

    public void Switch(BaseContext nextContext)
    {
        if (contextList.Count != 0)
        {
            curContext = contextList[contextList.Count - 1];
            contextList.Remove(curContext);
            curView = Singleton<UIManager>.Instance.GetSingleUI(curContext.ViewType).GetComponent<BaseView>();
            curView.OnExit(curContext);
        }
        contextList.Add(nextContext);
        nextView = Singleton<UIManager>.Instance.GetSingleUI(nextContext.ViewType).GetComponent<BaseView>();
        nextView.OnEnter(nextContext);
        GC.Collect();
    }

    /// <summary>
    /// The swap runs only in the fade-in callback 0.3 s later, so the stack is still unchanged when
    /// this method returns.
    /// </summary>
    public void SwitchWithAni(BaseContext nextContext) //遮罩切换界面方法
    {
        // As the last sibling the mask draws above every other canvas child. It is raised again
        // after OnEnter because the new view may have been added above it.
        mask.transform.SetSiblingIndex(canvas.childCount - 1);
        mask.color = new Color(0, 0, 0, 0);
        mask.DOFade(1, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (contextList.Count != 0)
            {
                curContext = contextList[contextList.Count - 1];
                contextList.Remove(curContext);
                curView = Singleton<UIManager>.Instance.GetSingleUI(curContext.ViewType).GetComponent<BaseView>();
                curView.OnExit(curContext);
            }
            contextList.Add(nextContext);
            nextView = Singleton<UIManager>.Instance.GetSingleUI(nextContext.ViewType).GetComponent<BaseView>();
            nextView.OnEnter(nextContext);
            mask.transform.SetSiblingIndex(canvas.childCount - 1);
            mask.DOFade(0, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
            {
                // Once transparent, the mask is moved back to the first sibling so it sits behind
                // the other canvas children.
                mask.transform.SetSiblingIndex(0);
            });
        });
        // This collection runs at once, before the deferred swap rather than after it.
        GC.Collect();
    }

    public void Pop()
    {
        if (contextList.Count != 0)
        {
            curContext = contextList[contextList.Count - 1];
            contextList.Remove(curContext);
            curView = Singleton<UIManager>.Instance.GetSingleUI(curContext.ViewType).GetComponent<BaseView>();
            curView.OnExit(curContext);
        }
        // With one entry, the stack is now empty and no view is resumed. On an empty stack Pop
        // only runs the collection.
        if (contextList.Count != 0)
        {
            lastContext = contextList[contextList.Count - 1];
            curView = Singleton<UIManager>.Instance.GetSingleUI(lastContext.ViewType).GetComponent<BaseView>();
            curView.OnResume(lastContext);
        }
        GC.Collect();
    }

    public BaseContext PeekOrNull()
    {
        if (contextList.Count != 0)
        {
            return contextList[contextList.Count - 1];
        }
        return null;
    }

    public static int tjmini = 0;
}
