/// <summary>
/// A view with no members of its own; everything comes from View&lt;FirstView&gt;.
/// </summary>
public class FirstView : View<FirstView>
{
}
