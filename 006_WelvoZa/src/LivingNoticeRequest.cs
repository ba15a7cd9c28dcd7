/// <summary>
/// A request whose string form is its notice component's ToString.
/// </summary>
public class LivingNoticeRequest
{
    public ComponentBase livingNoticeComponent;
    public override string ToString()
    {
        return livingNoticeComponent.ToString();
    }
}
