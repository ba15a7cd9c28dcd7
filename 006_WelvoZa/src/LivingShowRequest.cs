/// <summary>
/// A request whose string form is its show component's ToString.
/// </summary>
public class LivingShowRequest
{
    public ComponentBase livingShowComponent;
    public override string ToString()
    {
        return livingShowComponent.ToString();
    }
}
