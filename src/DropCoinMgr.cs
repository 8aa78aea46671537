/*
 * Spawns a DropCoin under this object every 4 to 7 seconds while ChickenFactory reports the game
 * started. The random x runs from -120 to 119, since the integer Random.Range excludes its
 * maximum. The loop ends for good once isStart is false when checked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropCoinMgr : MonoBehaviour
{
    public DropCoin dropCoinPre;
    private DropCoin dropCoinTmp;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Create());
    }

    private IEnumerator Create()
    {
        while (ChickenFactory.Instance.isStart)
        {
            yield return new WaitForSeconds(Random.Range(4f, 7f));
            // This is checked again after the wait, so no coin appears if the game stopped during
            // it.
            if (ChickenFactory.Instance.isStart)
            {
                float x = Random.Range(-120, 120);
                dropCoinTmp = Instantiate(dropCoinPre);
                dropCoinTmp.transform.SetParent(transform);
                dropCoinTmp.transform.localPosition = new Vector3(x, 0, 0);
                dropCoinTmp.transform.localScale = Vector3.one;
            }
        }
    }
}
