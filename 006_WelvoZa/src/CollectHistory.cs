/*
 * Collection history type adding nothing to CollectHistoryModel.
 */
using WelvoZa;

public class CollectHistory : CollectHistoryModel
{
}
