/*
 * Adds a click-sound listener to a Button on the same GameObject at start. Without a Button it
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonSound : MonoBehaviour
{
    static UnityAction be;
    void Start()
    {
        if (GetComponent<Button>())
        {
            GetComponent<Button>().onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayBtnSound();
            });
        }
    }
}
