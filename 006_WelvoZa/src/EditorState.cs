/// <summary>
/// 历史/收藏列表的编辑状态
/// </summary>
public enum EditorState
{
    DEFAULT,
    EDITTING,
    SELECTALL,
    CANCLEAll
}
