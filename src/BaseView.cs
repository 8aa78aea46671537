/*
 * Base class for stacked UI screens. ContextManager calls the enter, pause, resume and exit hooks,
 * and by default exiting destroys this view's GameObject at once.
 */
using UnityEngine;

public abstract class BaseView : MonoBehaviour
{
    //Enter
    public virtual void OnEnter(BaseContext context)
    {
    }

    //退出时，进行显示层面的数据重置
    public virtual void OnExit(BaseContext context)
    {
        DestroySelf();
    }

    //进入后台，进行相应的操作
    public virtual void OnPause(BaseContext context)
    {
    }

    //进入前台，进行相应的操作
    public virtual void OnResume(BaseContext context)
    {
    }

    public void DestroySelf()
    {
        DestroyImmediate(gameObject);
    }
}
