/// <summary>
/// 直播推荐页签类型: 相关推荐、更多视角、解说
/// </summary>
public enum LivingRecommandTypeEnum
{
    recommand,
    explanation,
    commentary,
}
