/// <summary>
/// 播放前处理: 直接播放, 或先定位到断点
/// </summary>
public enum PreTreatTypeEnum
{
    Normal,
    Seek,
}
