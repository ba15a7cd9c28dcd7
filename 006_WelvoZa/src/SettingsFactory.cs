/*
 * Builds a SystemSettings object by reflection over its public instance properties.
 * GenerateSystemSettings first writes each property's DefaultValueAttribute value, then replaces
 * Environment if one is passed. Last, it writes the values of the EnvironmentValueAttribute
 * entries whose Environment equals settings.Environment. The environment must be settled before
 * that last step, because it selects which values apply.
 */
using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Common;
using IxvoRa;
using IxvoRa.Class;

public class SettingsFactory : Singleton<SettingsFactory>
{
    /// <summary>
    /// 生成系统配置
    /// </summary>
    /// <param name="environment"></param>
    /// <param name="configPath"></param>
    /// <returns></returns>
    public SystemSettings GenerateSystemSettings(SystemEnvironment? environment = null, string configPath = null)
    {
        var settings = new SystemSettings();

        this.ApplyDefaultValue(settings);
        this.ApplyConfigFromFile(settings, configPath);

        // Without an argument, Environment keeps whatever ApplyDefaultValue gave it.
        if (environment != null)
        {
            settings.Environment = (SystemEnvironment)environment;
        }

        ApplyEnvironmentValue(settings);

        return settings;
    }

    public void ApplyConfigFromFile(SystemSettings settings, string configPath)
    {
        var path = configPath;

        if (!string.IsNullOrEmpty(configPath))
        {
            System.IO.File.Exists(path);
        }
    }

    /// <summary>
    /// 加载default value 字段
    /// </summary>
    /// <param name="settings"></param>
    public void ApplyDefaultValue(SystemSettings settings)
    {
        PropertyInfo[] properties = settings.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

        foreach (PropertyInfo property in properties)
        {
            // Only the first DefaultValueAttribute is used; properties without one keep their
            // current value.
            DefaultValueAttribute attribute = this.GetAttribute<DefaultValueAttribute>(property);

            if (attribute != null)
            {
                // No conversion happens here; PropertyInfo.SetValue throws if the value does not
                // fit the property type.
                property.SetValue(settings, attribute.Value, null);
            }
        }
    }
    /// <summary>
    /// 加载environment value 字段
    /// </summary>
    /// <param name="settings"></param>
    public void ApplyEnvironmentValue(SystemSettings settings)
    {
        PropertyInfo[] properties = settings.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

        foreach (PropertyInfo property in properties)
        {
            EnvironmentValueAttribute[] atributes = this.GetAttributes<EnvironmentValueAttribute>(property);

            if (atributes == null || atributes.Length == 0)
            {
                continue;
            }

            // Every matching attribute is written in the order GetCustomAttributes returns them,
            // so the last match wins.
            foreach (EnvironmentValueAttribute atribute in atributes)
            {
                if (atribute.Environment == settings.Environment)
                {
                    property.SetValue(settings, atribute.Value, null);
                }
            }
        }
    }

    private TAttribute[] GetAttributes<TAttribute>(MemberInfo member) where TAttribute : Attribute
    {
        // An empty array comes back when the member has none, which GetAttribute turns into null
        // through FirstOrDefault.
        return member.GetCustomAttributes(typeof(TAttribute), true).Select(a => a as TAttribute).ToArray();
    }

    private TAttribute GetAttribute<TAttribute>(MemberInfo member) where TAttribute : Attribute
    {
        return this.GetAttributes<TAttribute>(member).FirstOrDefault();
    }

    private object ChangeType(object value, Type type)
    {
        // Enums are parsed from the value's string form ignoring case; Nullable targets are
        // converted to their underlying type.
        if (type.IsEnum)
        {
            return Enum.Parse(type, value.ToString(), true);
        }

        Type underlyingType = Nullable.GetUnderlyingType(type);

        if (underlyingType != null)
        {
            return Convert.ChangeType(value, underlyingType);
        }

        return Convert.ChangeType(value, type);
    }

    private T GetValue<T>(object value)
    {
        if (value == null)
        {
            return default(T);
        }

        Type type = typeof(T);

        // IsSubclassOf is false when the value's type equals T, so such values also pass through
        // ChangeType.
        if (value.GetType().IsSubclassOf(type))
        {
            return (T)value;
        }
        return (T)this.ChangeType(value, type);
    }
}
