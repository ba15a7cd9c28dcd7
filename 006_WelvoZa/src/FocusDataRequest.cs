public class FocusDataRequest
{
    /// <summary>
    /// 分组ID
    /// </summary>
    public string groupId;
    /// <summary>
    /// 组件ID
    /// </summary>
    public string compId;
    /// <summary>
    /// Produces two path segments, e.g. groupId "g1" and compId "c2" give "g1/c2".
    /// </summary>
    public override string ToString()
    {
        return string.Format("{0}/{1}", groupId, compId);
    }
}
