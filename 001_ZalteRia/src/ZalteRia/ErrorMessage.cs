/*
 * Holds an internal constant message text for the no-network case.
 */
namespace ZalteRia
{
    internal static class ErrorMessage
    {
        public const string NoNet = "No Internet";
    }
}
