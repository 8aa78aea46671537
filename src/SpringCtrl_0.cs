/*
 * When triggered, plays the spring sound through the SoundMgr singleton.
 */
using UnityEngine;

public class SpringCtrl_0 : MonoBehaviour
{
    public void TriggerSpring()
    {
        SoundMgr.Instance.PlaySound(SoundMgr.springName);
    }
}
