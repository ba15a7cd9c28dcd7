/// <summary>
/// 已购节目的节目类型（PurchasedProgramModel.programType 的取值）：1 子集，3 介绍电影；
/// 篮球对战、直播流、2D/3D 片段另有取值。
/// </summary>
public enum VideoType : long
{
    MovieClip = 1,
    LivingStreamStyle = 2,
    Movie = 3,
    BasketballCombat = 4,
    MovieClip2D_3D = 5
}
