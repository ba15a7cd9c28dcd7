using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// Query builder for fetching app details by one or more package IDs.
    /// </summary>
    public class AppStoreGetAppDetailByPackageIdRequest
    {
        /// <summary>
        /// 套餐ID
        /// </summary>
        public List<int> packageIds;

        /// <summary>
        /// Emits each ID as "packageIds=N&amp;", with a leading '?' before the first, and then drops only the final '&amp;'. For [3, 7]
        /// this gives "?packageIds=3&amp;packageIds=7"; null or empty list gives "".
        /// </summary>
        public override string ToString()
        {
            string temp = "";
            if(packageIds != null)
            {
                foreach(var packageId in packageIds)
                {
                    temp += (temp.Length == 0 ? "?" : "") + "packageIds=" + packageId + "&";
                }
            }

            // Guard keeps Remove from being called with -1 on an empty string, which would throw.
            if (temp.Length == 0)
                return temp;

            return temp.Remove(temp.Length - 1);
        }
    }
}
