/// <summary>
/// One tab of the live recommendation page: the shown name and the list kind it opens.
/// </summary>
public class LivingRecommendTabData
{
    public string tabName;

    public LivingRecommandTypeEnum tabEnum;
}
