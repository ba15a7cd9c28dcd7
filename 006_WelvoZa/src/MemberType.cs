/// <summary>
/// 会员类型，由服务端会员类型字符串映射（MemberInfoModel.GetMemberType）。
/// </summary>
public enum MemberType
{
    /// <summary>
    /// Unknow is the first value, so it is the default of any unset MemberType.
    /// </summary>
    Unknow,
    Member_VR,
    Member_5G,
    Member_VR_Trial,
    Member_Not,
    Not_Login
}
