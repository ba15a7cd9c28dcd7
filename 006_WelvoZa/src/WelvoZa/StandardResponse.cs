/*
 * Holds the common response envelope and several configuration-record shapes.
 * StandardResponse.isSuccess decides success from resultCode alone. PlayCfg, PlayerCfg and
 * ProductPkgCfg have the same eight properties but sit under different wrapper keys: playCfg,
 * playerCfg and body.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// 一期标准的返回数据
    /// </summary>
    public class StandardResponse
    {
        public string resultCode = null;//返回状态码
        public string resultDesc = null;//返回结果描述
        public JObject data = null;//返回数据

        /// <summary>
        /// 判断是否成功
        /// </summary>
        /// <returns></returns>
        public bool isSuccess()
        {
            // Ignore-case comparison, so "SUCCESS" and "Success" also return true. A null
            // resultCode compares as unequal here and falls through to parsing.
            if (string.Compare(resultCode, "success", true) == 0)
                return true;
            if (string.Compare(resultCode, "failed", true) == 0)
                return false;

            // Any other code succeeds only if it parses as the integer 0. "0" and "00" give true,
            // and "1001" gives false. Null throws ArgumentNullException, "abc" throws
            // FormatException, and "99999999999" throws OverflowException; the catch turns each of
            // these into false.
            try
            {
                // Throws for non-numeric or out-of-range text before the comparison below runs.
                int.Parse(resultCode);
                return int.Parse(resultCode) == 0;
            }
            catch (Exception e)
            {
                return false;
            }
        }
    }

    public class PlayCfgModel
    {
        public PlayCfg playCfg;
    }

    public class PlayCfg
    {
        public string paramKey { get; set; }
        public string paramValue { get; set; }
        public string grayValues { get; set; }
        public int type { get; set; }
        public string sysType { get; set; }
        public string extData { get; set; }
        public string desc { get; set; }
        public int status { get; set; } = 0;
    }


    public class PlayerCfgModel
    {
        public PlayerCfg playerCfg;
    }

    public class PlayerCfg
    {
        public string paramKey { get; set; }
        public string paramValue { get; set; }
        public string grayValues { get; set; }
        public int type { get; set; }
        public string sysType { get; set; }
        public string extData { get; set; }
        public string desc { get; set; }
        public int status { get; set; } = 0;
    }

    public class ProductPkgCfgModel
    {
        public ProductPkgCfg body;
    }

    public class ProductPkgCfg
    {
        public string paramKey { get; set; }
        public string paramValue { get; set; }
        public string grayValues { get; set; }
        public int type { get; set; }
        public string sysType { get; set; }
        public string extData { get; set; }
        public string desc { get; set; }
        public int status { get; set; } = 0;
    }

    public class ProductPkgInfoModel
    {
        public string paidProductPackage { get; set; }
        public string freeProductPackage { get; set; }
        public string bigdataStatisticalChannels { get; set; }
    }
    /// <summary>
    /// The body key here holds a list of product records instead of a single configuration object.
    /// </summary>
    public class ProductPkgListCfgModel
    {
        public List<ProductPkgListCfg> body;
    }
    public class ProductPkgListCfg
    {
        public int id { get; set; }
        public string appId { get; set; }
        public string productId { get; set; }
        public string productName { get; set; }
    }
}
