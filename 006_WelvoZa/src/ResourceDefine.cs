/// <summary>
/// Declares an empty class with no fields, members or behavior.
/// </summary>
public class ResourceDefine
{
}
