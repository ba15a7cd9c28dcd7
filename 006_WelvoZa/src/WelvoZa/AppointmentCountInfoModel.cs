/*
 * Carries two integer counts, count and countTo, with no behavior.
 */
namespace WelvoZa
{
    public class AppointmentCountInfoModel
    {
        public int count;
        public int countTo;
    }
}
