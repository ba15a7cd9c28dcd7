namespace IxvoRa.Method
{
    /// <summary>
    /// 类型转换
    /// </summary>
    public static class ConversionUtils
    {
        /// <summary>
        /// 字符串转整数; 空串或不是整数时为 0
        /// </summary>
        public static int ToInt(this string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }
    }
}
