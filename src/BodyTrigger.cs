/*
 * Handles trigger contacts for a body object under a character. A collider tagged Coin adds a
 * coin, shows the coin effect and hides the coin. A collider tagged Spine calls TriggerSpine on
 * the parent's ChickenSoungCtrl, ChickenSoungCtrl2, or both.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyTrigger : MonoBehaviour
{
    Vector3 iniPos;
    // Use this for initialization
    void Awake () {
        iniPos = transform.localPosition;
    }

    void OnTriggerEnter2D (Collider2D other) {
        if (other.CompareTag("Coin")) {
            // 碰到金币
            GameUIScore.Instance.AddCoin();
            GameUIScore.Instance.ShowCoinEffect(other.transform);
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("Spine")) {
            // 碰到弹簧
            if (transform.parent.GetComponent<ChickenSoungCtrl>()) {
                transform.parent.GetComponent<ChickenSoungCtrl>().TriggerSpine();
            }

            if (transform.parent.GetComponent<ChickenSoungCtrl2>()) {
                transform.parent.GetComponent<ChickenSoungCtrl2>().TriggerSpine();
            }
        }
    }

    // Update is called once per frame
    void Update () {
        // Restores the Awake offset every frame, so the body stays pinned to its parent.
        transform.localPosition = iniPos;
	}
}
