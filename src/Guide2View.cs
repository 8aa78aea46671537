/// <summary>
/// A view that adds nothing to BaseView; its prefab is named Guide2View.
/// </summary>
public class Guide2View : BaseView
{
}
