/// <summary>
/// Argument keys for passing a page id and an index between lego pages.
/// </summary>
public sealed class LegoConstans {
    private LegoConstans() { }

    public sealed class Args {
        public const string PageId = "Lego_PageId";
        public const string Index = "Lego_Index";
    }
}
