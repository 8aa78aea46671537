using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class ViewTransition : MonoBehaviour {

    public static ViewTransition Instance = null;
    public CanvasGroup canvasGroup;
    public Action toDo;
    public Action endToDo;
    /// <summary>
    /// The delay is set only when Fade creates the overlay, and Start waits for it before fading
    /// in.
    /// </summary>
    private float delay = 0;

    void Awake() {
        Instance = this;
    }

    IEnumerator Start() {
        canvasGroup.alpha = 0;
        if(delay > 0) {
            yield return new WaitForSeconds(delay);
        }
        // A fade asked before this one starts is killed, so CompleteToDo runs once.
        canvasGroup.DOKill();
        canvasGroup.DOFade(1, 0.25f).SetUpdate(true).OnComplete(() => { CompleteToDo(); });
    }

    void Update() {
        // Moving the overlay to the last sibling every frame keeps it drawn above views added
        // later under the same canvas.
        this.transform.SetAsLastSibling();
    }

    private void CompleteToDo() {
        if(toDo != null) {
            toDo();
        }
        canvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() => {
            // DestroyImmediate triggers OnDestroy, which clears Instance before endToDo runs, so a
            // Fade call inside endToDo creates a new overlay.
            Object.DestroyImmediate(gameObject);
            if(endToDo != null) {
                endToDo();
            }
        });
    }

    void OnDestroy() {
        Instance = null;
    }

    public static ViewTransition Fade(Action todo) {
        return Fade(todo, 0);
    }

    public static ViewTransition Fade(Action todo ,float t) {
        if(Instance != null) {
            Instance.toDo = todo;
            // The running fade-in or fade-out is killed first, so CompleteToDo runs once and the
            // overlay is not destroyed mid-transition.
            Instance.canvasGroup.DOKill();
            // The duration scales with the remaining opacity; at alpha 0.6, it is (1 - 0.6) * 0.25
            // = 0.1 seconds.
            Instance.canvasGroup.DOFade(1, (1 - Instance.canvasGroup.alpha) * 0.25f).SetUpdate(true).OnComplete(() => {
                Instance.CompleteToDo();
            });
        } else {
            // A new overlay does not fade here; its Start fades it in after any delay.
            Instance = PrefabManager.New("ViewTransition").GetComponent<ViewTransition>();
            Instance.transform.SetParent(MyCanvas.Main.transform, false);
            Instance.toDo = todo;
            Instance.delay = t;
        }
        return Instance;
    }

    /// <summary>
    /// This replaces any earlier end action and is meant to be chained on the instance that Fade
    /// returns.
    /// </summary>
    public void OnEnd(Action todo) {
        endToDo = todo;
    }
}
