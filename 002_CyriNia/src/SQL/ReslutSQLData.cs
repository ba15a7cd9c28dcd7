/*
 * Holds one row returned from a database query: key, value, data type and size in bytes. A new row
 * defaults to the String type, null key and value, and size 0.
 */
using MGPDataType = CyriNia.IXTALORDataType;
using System;

namespace CyriNia.SQL
{
    // 数据库查询返回的对象
    internal class ReslutSQLData
    {
        // 数据类型
        public MGPDataType type;

        // 值
        public object value;

        // 键
        public String key;

        // 表示消耗,单位Byte
        public long size;

        public ReslutSQLData()
        {
            this.type = MGPDataType.String;
            this.value = null;
            this.key = null;
            this.size = 0;
        }
    }
}
