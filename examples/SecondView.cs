/// <summary>
/// An empty view whose Path and Current, used by the example, come from View&lt;SecondView&gt;.
/// </summary>
public class SecondView : View<SecondView>
{
}
