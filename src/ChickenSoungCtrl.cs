using UnityEngine;

public class ChickenSoungCtrl : MonoBehaviour
{
    public void TriggerSprine()
    {
        SoundMgr.Instance.PlaySound(SoundMgr.spineName);
        GlobalData.Instance.isSuccess = false;
    }
}
