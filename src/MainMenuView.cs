/// <summary>
/// The main menu view starts tjminiCon's show when it is entered and stops it when paused or
/// exited. Its endless-mode button switches, with animation, to a new EndlessModeContext.
/// </summary>
public class MainMenuView : BaseView
{
    public TjminiCon tjminiCon;

    public override void OnEnter(BaseContext context)
    {
        tjminiCon.StartShow();
    }

    public override void OnPause(BaseContext context)
    {
        tjminiCon.StopCon();
    }

    public override void OnExit(BaseContext context)
    {
        tjminiCon.StopCon();
        base.OnExit(context);
    }

    public void EndlessModeBtnClick()
    {
        ContextManager.Instance.SwitchWithAni(new EndlessModeContext());
    }
}
