/*
 * Plays a one-shot burst from eight child images named effect_0 to effect_7. They start
 * transparent at the centre, fly out to their editor positions while fading to 0.8 alpha, then
 * fade out. The object destroys itself about one second after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;
public class CoinEffect : MonoBehaviour
{

    UnityEngine.UI.Image[] stars = new UnityEngine.UI.Image[8];
    Vector3[] pos = new Vector3[8];
    Color initColor = new Color(1, 1, 1, 0);
    Color endColor = new Color(1, 1, 1, 1);
    private void Awake()
    {
        for (int i = 0; i < stars.Length; ++i)
        {
            stars[i] = transform.Find("effect_" + i).GetComponent<Image>();
            // The editor-placed position is stored before the star is moved to the centre, so it
            // can serve as the tween target in Show.
            pos[i] = stars[i].transform.localPosition;
            stars[i].color = initColor;
            stars[i].transform.localPosition = Vector3.zero;
        }
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        for (int i = 0; i < stars.Length; ++i)
        {
            stars[i].transform.DOLocalMove(pos[i], 0.5f).SetEase(Ease.OutCubic);
            stars[i].DOFade(0.8f, 0.5f).SetEase(Ease.Linear);
        }
        // Both waits match the 0.5 s tween length, so each fade starts as the one before it ends.
        yield return new WaitForSeconds(0.5f);
        for (int j = 0; j < stars.Length; ++j)
        {
            stars[j].DOFade(0, 0.5f).SetEase(Ease.Linear);
        }
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

}
