/*
 * When triggered, plays the spine sound through SoundMgr and clears GlobalData's success flag.
 */
using UnityEngine;

public class ChickenSoungCtrl : MonoBehaviour
{
    public void TriggerSpine()
    {
        SoundMgr.Instance.PlaySound(SoundMgr.spineName);
        GlobalData.Instance.isSuccess = false;
    }
}
