/// <summary>
/// Hands DynamicSizeScrollRect the blocks that make up its content.
/// </summary>
public interface IDynamicSizeScrollRectDelegate
{
	DynamicRectBlock[] GetDynamicRectLayoutBlockNumber(DynamicSizeScrollRect dynamicSizeScrollRect);
}
