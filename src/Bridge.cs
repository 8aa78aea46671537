/*
 * Collapses a bridge once the player triggers it: the sprite shakes, then the bridge falls under
 * physics.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Bridge : MonoBehaviour
{
    bool isEnter = false;
    // Use this for initialization
    void Start () {
        gameObject.layer = 9;
    }

    public void TriggerPlayer () {
        // isEnter makes repeat triggers do nothing.
        if (!isEnter) {
            isEnter = true;
            // After a 0.8s delay the sprite shakes for 0.8s. Then the added Rigidbody2D drops the
            // bridge, and it is destroyed 5 seconds later.
            transform.Find("sprite").DOShakePosition(0.8f, new Vector3(15, 10, 0), 120, 90, true).SetDelay(0.8f).OnComplete(delegate {
                gameObject.AddComponent<Rigidbody2D>();
                Destroy(gameObject,5);
            });
        }
    }
}
