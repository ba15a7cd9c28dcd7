/*
 * Names its table by prefixing the given name with BaseName, then loads it through the base
 * class's LoadData.
 */
namespace CyriNia.SQL
{
    internal class SqlCommonData : SqlData
    {
        private const string BaseName = "MGPVRCommon";
        public SqlCommonData(string name)
        {
            this.tableName = BaseName + name;
            LoadData();
        }
    }
}
