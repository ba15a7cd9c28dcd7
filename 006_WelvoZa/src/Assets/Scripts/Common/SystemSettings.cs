/*
 * Declares the app's server base URLs as settings properties, each annotated with a default and
 * per-environment alternatives, plus the attribute types that carry that data. The Environment
 * property is the only one marked Configurable and defaults to Production. Each URL property pairs
 * one DefaultValue with up to three EnvironmentValue entries keyed by SystemEnvironment. The
 * attributes only hold data, with untyped object values, so any reader must look them up by
 * reflection and cast the value to the property type.
 */
using UnityEngine;

using IxvoRa;
using ZalteRia;

using System;

namespace Assets.Scripts.Common
{
    public class SystemSettings : BaseSettings
    {
        /// <summary>
        /// The default is a boxed enum, and none of the URL properties below are marked
        /// Configurable.
        /// </summary>
        [Configurable]
        [DefaultValue(Value = SystemEnvironment.Production)]
        public SystemEnvironment Environment { get; set; }

        /// <summary>
        /// Only Production and Release are listed here; Development has no entry of its own.
        /// </summary>
        [DefaultValue(Value = "https://api.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Production, Value = "https://api.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Release, Value = "https://api.mediaportal.example/")]
        public string MgvrAPIHttpsServerUrl { get; set; }

        [DefaultValue(Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Production, Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Release, Value = "http://test.mediaportal.example:8084/")]
        [EnvironmentValue(Environment = SystemEnvironment.Development, Value = "http://203.0.113.10:381/")]
        public string MgvrHttpServerUrl { get; set; }

        /// <summary>
        /// Matches the previous property except that the default and the Production value use
        /// https.
        /// </summary>
        [DefaultValue(Value = "https://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Production, Value = "https://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Release, Value = "http://test.mediaportal.example:8084/")]
        [EnvironmentValue(Environment = SystemEnvironment.Development, Value = "http://203.0.113.10:381/")]
        public string MgvrHttpsServerUrl { get; set; }

        /// <summary>
        /// Release and Development share one host and port here.
        /// </summary>
        [DefaultValue(Value = "https://search.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Production, Value = "https://search.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Release, Value = "http://search.mediaportal.example:8030/")]
        [EnvironmentValue(Environment = SystemEnvironment.Development, Value = "http://search.mediaportal.example:8030/")]
        public string MgSearchHttpsServerUrl { get; set; }

        //应用市场链接
        [DefaultValue(Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Production, Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Release, Value = "http://test.mediaportal.example:8084/")]
        [EnvironmentValue(Environment = SystemEnvironment.Development, Value = "http://203.0.113.10:381/")]
        public string MgvrAppMarketHttpServerUrl { get; set; }

        //挂件url

        [DefaultValue(Value = "http://www.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Production, Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Release, Value = "http://test.mediaportal.example:8084/")]
        [EnvironmentValue(Environment = SystemEnvironment.Development, Value = "http://203.0.113.10:381/")]
        public string MgvrPendantHttpServerUrl { get; set; }

        /// <summary>
        /// Carries the same four values as the app market property. The pendant property above
        /// differs from them only in its default, which does not equal its own Production value.
        /// </summary>
        [DefaultValue(Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Production, Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Release, Value = "http://test.mediaportal.example:8084/")]
        [EnvironmentValue(Environment = SystemEnvironment.Development, Value = "http://203.0.113.10:381/")]
        public string MgvrSubscriptHttpServerUrl { get; set; }

        /// <summary>
        /// Unlike its neighbours, the Development value points at a different host.
        /// </summary>
        [DefaultValue(Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Production, Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Release, Value = "http://test.mediaportal.example:8084/")]
        [EnvironmentValue(Environment = SystemEnvironment.Development, Value = "http://partner.example:381/")]
        public string MgvrUnsubscribeHttpServerUrl { get; set; }

        //Lego服务器url

        [DefaultValue(Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Production, Value = "http://vr.mediaportal.example/")]
        [EnvironmentValue(Environment = SystemEnvironment.Release, Value = "http://test.mediaportal.example:8084/")]
        [EnvironmentValue(Environment = SystemEnvironment.Development, Value = "http://vr.mediaportal.example/")]

        public string MgvrLegoServerUrl { get; set; }

    }

    /// <summary>
    /// Allowed at most once per property, since AllowMultiple is left false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultValueAttribute : Attribute
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// AllowMultiple lets one property carry one instance per environment; nothing in this type
    /// prevents two entries from naming the same environment.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class EnvironmentValueAttribute : Attribute
    {

        public SystemEnvironment Environment { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// A marker only, with no data; in this file it appears on Environment alone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ConfigurableAttribute : Attribute
    {
    }
}
