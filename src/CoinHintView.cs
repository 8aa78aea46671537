/// <summary>
/// A coin hint view whose close button calls Pop on the ContextManager singleton.
/// </summary>
public class CoinHintView : BaseView
{
    public void CloseBtnClick()
    {
        MonoSingleton<ContextManager>.Instance.Pop();
    }
}
