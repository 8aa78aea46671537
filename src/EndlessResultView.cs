using UnityEngine;
using UnityEngine.UI;

public class EndlessResultView : BaseView
{
    public Text scoreText;
    public Text bestText;

    public override void OnEnter(BaseContext context)
    {
        // The chicken commits the score before it pushes this view, so the best score is current.
        scoreText.text = GameUIScore.Instance.GetScoreNum().ToString();
        bestText.text = GlobalData.Instance.bestScore.ToString();
        SoundMgr.Instance.PlaySound(SoundMgr.finishName);
    }

    public void BackBtnClick()
    {
        // Pop removes this view; the switch then replaces the endless mode with the main menu.
        MonoSingleton<ContextManager>.Instance.Pop();
        MonoSingleton<ContextManager>.Instance.SwitchWithAni(new MainMenuContext());
    }
}
