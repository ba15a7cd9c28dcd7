/*
 * Holds the library version string and a global switch for log output.
 */
namespace IxvoRa
{
    public class Info
    {
        public static string version { get { return "1.4.4"; } }
        internal static bool isOpenLog = false;
        public static void enableLog(bool isOpen)
        {
            isOpenLog = isOpen;
        }
    }
}
