/// <summary>
/// 场景加载方式: single 替换当前场景，Additive 叠加在当前场景上
/// </summary>
public enum LoadModel
{
    single,
    Additive,
}
