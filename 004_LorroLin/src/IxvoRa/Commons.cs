/*
 * Exposes the library version as a fixed string through a static property.
 */
namespace IxvoRa
{
    public class Commons
    {
        public static string version
        {
            get
            {
                return "1.3.3.0";
            }
        }
    }
}
