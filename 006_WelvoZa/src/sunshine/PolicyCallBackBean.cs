/*
 * Plain data holder of four public fields with no methods or validation.
 */
using System;

namespace sunshine
{
  /// <summary>
  /// 计费策略查询结果，在线程间传递给应用回调。
  /// </summary>
  public class PolicyCallBackBean
  {
    public int resultCode;
    public String statusCode;
    public String message;
    public Boolean redFlagOpen;
  }
}
