/// <summary>
/// A view that adds nothing to BaseView; its prefab is named RunModeView.
/// </summary>
public class RunModeView : BaseView
{
}
