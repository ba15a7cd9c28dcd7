/*
 * Holds the static switch that Logger checks before each log call, plus a constant SDK version
 * string.
 */
namespace CyriNia
{
    public class Info
    {
        // 是否打开Log，默认是开启的
        internal static bool isOpenLog = true;

        // SDK版本，注意，只能U3D能看到
        public static string version
        {
            get => "1.1.0.0";
        }

        // 打开或关闭Log，在SDK初始化之前，可先进行设置是否打开Log
        public static void enableLog(bool isOpen)
        {
            isOpenLog = isOpen;
        }
    }
}
