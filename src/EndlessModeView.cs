using UnityEngine;

public class EndlessModeView : BaseView
{
    public override void OnEnter(BaseContext context)
    {
        // The view was just instantiated, so the chicken's Awake has already set Instance.
        ChickenSoungCtrl2.Instance.isStart = true;
    }

    public void ShowBG(bool show)
    {
        transform.Find("Panel/BG0").gameObject.SetActive(show);
    }
}
