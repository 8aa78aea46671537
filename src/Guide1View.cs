/// <summary>
/// A view that adds nothing to BaseView; its prefab is named Guide1View.
/// </summary>
public class Guide1View : BaseView
{
}
