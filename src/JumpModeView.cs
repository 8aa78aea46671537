/*
 * Entering the view sets ChickenFactory.Instance.isStart, which marks the jump mode as running.
 */
using UnityEngine;

public class JumpModeView : BaseView
{
    public override void OnEnter(BaseContext context)
    {
        ChickenFactory.Instance.isStart = true;
    }
}
