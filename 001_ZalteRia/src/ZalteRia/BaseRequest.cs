/*
 * Builds a URL query string from the fields reflection finds on T, including static and non-public
 * ones, as "name=value&" pairs after a leading "?", each value percent-escaped by
 * Uri.EscapeDataString. Auto-property backing fields, whose names look like
 * "<Name>k__BackingField", are written under the property name.
 */
using System;
using System.Reflection;
using System.Text;

namespace ZalteRia
{
    public class BaseRequest<T>
    {
        public string ToStringUri(BaseRequest<T> baseRequest)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("?");
            FieldInfo[] infos = typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Static |
                                                    BindingFlags.NonPublic | BindingFlags.Public);
            foreach (var field in infos)
            {
                // For "<Page>k__BackingField" the first character is dropped and the suffix
                // removed, leaving "Page".
                if (field.Name[0] == '<')
                {
                    stringBuilder.Append(field.Name.Substring(1).Replace(">k__BackingField", "") + "=" +
                                         Uri.EscapeDataString(Convert.ToString(field.GetValue(baseRequest))) + "&");
                }
                else
                {
                    stringBuilder.Append(field.Name + "=" + Uri.EscapeDataString(Convert.ToString(field.GetValue(baseRequest))) + "&");
                }
            }

            string str = stringBuilder.ToString();
            // The substring covers the whole string, so the '&' after the last pair remains; with
            // no fields the result is just "?".
            return str.Substring(0, str.Length);
        }
    }
}
