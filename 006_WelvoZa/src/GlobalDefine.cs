/// <summary>
/// Resources folders of the dialog and component prefabs; the prefab name follows the slash.
/// </summary>
public class GlobalDefine
{
    public const string DialogPath = GlobalResourceName.DIALOG_RESOURCE_DIR;
    public const string CompPath = GlobalResourceName.WINDOW_RESOURCE_DIR + "Prefabs/CardBoardPrefabs/Comp/";
    public const string StyleCompPath = GlobalResourceName.WINDOW_RESOURCE_DIR + "Prefabs/CardBoardPrefabs/StyleComp/";
}
