/*
 * Defines the app-store page-list query and the paged reply it returns. The request's ToString
 * builds a query string from name, type, subType, pageSize, pageNumber and deviceName, then adds a
 * feeTypes pair that depends on FeeTypes. The reply model carries a list of Record items with
 * total, size, current and pages counters.
 */
using System;
using System.Collections.Generic;

namespace WelvoZa
{
    [Serializable]
    public class AppStorePagelistRequest
    {
        #region 枚举
        public enum FeeType
        {
            NONE,
            FREE,
            CHARGE,
            ALL
        }
        #endregion

        #region 字段、属性（应用查询接口String List对象无法序列化，需改用String属性）
        private string _name;
        private string _type;
        private string _subType;
        private string _deviceName;

        /// <summary>
        /// The getter reads _name, and the setter throws away whatever is assigned, so _name and
        /// the three other string properties below keep their initial null.
        /// </summary>
        public string name
        {
            get { return _name; }

            // 该请求由Request组件发出，无须设置值
            set { }
        }

        public string type
        {
            get { return _type; }

            // 该请求由Request组件发出，无须设置值
            set { }
        }

        public string subType
        {
            get { return _subType; }

            // 该请求由Request组件发出，无须设置值
            set { }
        }

        public string deviceName
        {
            get { return _deviceName; }

            // 该请求由Request组件发出，无须设置值
            set { }
        }

        /// <summary>
        /// FeeTypes is the only request setting here whose setter stores a value; it starts as ALL
        /// through _FeeType.
        /// </summary>
        public FeeType FeeTypes
        {
            get { return _FeeType; }
            set
            {
                _FeeType = value;
            }
        }

        /// <summary>
        /// 页面大小，暂无用
        /// </summary>
        public int pageSize = 8;

        /// <summary>
        /// 页码
        /// </summary>
        public int pageNumber = 1;
        private List<string> feeTypes = new List<string> { "FREE", "CHARGE" };
        private FeeType _FeeType = FeeType.ALL;
        #endregion //字段、属性（应用查询接口String List对象无法序列化，需改用String属性）

        /// <summary>
        /// 重载
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // String interpolation renders null as empty text. With the defaults this produces
            // "?name=&type=&subType=&pageSize=8&pageNumber=1&deviceName=&feeTypes=FREE,CHARGE".
            var result = $"?name={name}&type={type}&subType={subType}&pageSize={pageSize}&pageNumber={pageNumber}&deviceName={deviceName}";
            // FREE and CHARGE each add one value. ALL adds both values, joined by an unencoded
            // comma. NONE and any other enum value add no feeTypes pair at all.
            switch (_FeeType)
            {
                case FeeType.FREE:
                    result += $"&feeTypes={"FREE"}";
                    break;

                case FeeType.CHARGE:
                    result += $"&feeTypes={"CHARGE"}";
                    break;

                case FeeType.ALL:
                    result += $"&feeTypes={"FREE"},{"CHARGE"}";
                    break;

                case FeeType.NONE:
                    break;

                default:
                    break;
            }
            return result;
        }
    }

    /// <summary>
    /// Paged reply: records holds the current page, total counts every matching app, and pages is
    /// the page count the server reports.
    /// </summary>
    [Serializable]
    public class AppStorePagelistModel
    {
        /// <summary>
        /// 应用记录
        /// </summary>
        public List<Record> records;
        /// <summary>
        /// 总数
        /// </summary>
        public int total;
        /// <summary>
        /// 每页大小
        /// </summary>
        public int size;
        /// <summary>
        /// 当前页
        /// </summary>
        public int current;
        public bool searchCount;
        /// <summary>
        /// 总页数
        /// </summary>
        public int pages;
    }

    /// <summary>
    /// AppStorePagelistModel中的records中的元素类型
    /// </summary>
    [Serializable]
    public class Record
    {
        /// <summary>
        /// 应用ID
        /// </summary>
        public int appId;
        /// <summary>
        /// 应用名称
        /// </summary>
        public string name;
        /// <summary>
        /// 平台
        /// </summary>
        public string platform;
        /// <summary>
        /// 应用分类
        /// </summary>
        public string type;
        /// <summary>
        /// 应用子分类
        /// </summary>
        public string subType;
        /// <summary>
        /// 下载量
        /// </summary>
        public int downloadCount;
        /// <summary>
        /// 套餐ID
        /// </summary>
        public int packageId;
        /// <summary>
        /// 图标
        /// </summary>
        public string icon;
        /// <summary>
        /// 计费类型 FREE-免费 CHARGE-收费 NONE-默认
        /// </summary>
        public string feeType;
        /// <summary>
        /// 价格
        /// </summary>
        public decimal price;
        /// <summary>
        /// 应用版本
        /// </summary>
        public string version;
        /// <summary>
        /// 应用发布时间
        /// </summary>
        public long createTime;
        /// <summary>
        /// 应用大小流量
        /// </summary>
        public string printSize;
        /// <summary>
        /// 应用大小
        /// </summary>
        public float size;

        /// <summary>
        /// 应用packagename
        /// </summary>
        public string packageName;

        /// <summary>
        /// 应用版本编号
        /// </summary>
        public int? versionCode;
    }
}
