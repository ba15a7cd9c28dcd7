/*
 * Base for settings objects whose ToTraceString lists every public instance property of the
 * runtime subclass as "| Name = value" lines between dashed rules, printing "[NULL]" for null
 * values.
 */
using System.Reflection;
using System.Text;
using UnityEngine;

namespace ZalteRia
{
    public abstract class BaseSettings
    {
        public string ToTraceString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            // GetType returns the runtime type even through base, so subclass properties are
            // included; fields are not listed.
            PropertyInfo[] properties = base.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("--------------");
            foreach (PropertyInfo propertyInfo in properties)
            {
                object value = propertyInfo.GetValue(this, null);
                stringBuilder.AppendLine($"| {propertyInfo.Name} = {((value == null) ? "[NULL]" : value)}");
            }
            stringBuilder.Append("--------------");
            return stringBuilder.ToString();
        }
    }

}
