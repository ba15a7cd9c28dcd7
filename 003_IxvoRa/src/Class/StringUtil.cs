using System;
using System.Text;

namespace IxvoRa.Class
{
    /// <summary>
    /// Hands out one shared StringBuilder per thread, emptied on each call, so building SQL text
    /// does not allocate a new builder every time.
    /// </summary>
    public static class StringUtil
    {
        [ThreadStatic]
        private static StringBuilder shareStringBuilder;

        public static StringBuilder GetShareStringBuilder()
        {
            if (shareStringBuilder == null)
            {
                shareStringBuilder = new StringBuilder();
            }
            shareStringBuilder.Length = 0;
            return shareStringBuilder;
        }
    }
}
