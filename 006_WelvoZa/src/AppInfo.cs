/*
 * Holds one app record's id, names and two timestamps for Newtonsoft.Json, with custom converters
 * attached to the id and both times.
 */
using IxvoRa.Json;
using Newtonsoft.Json;
using System;

public class AppInfo
{
    [JsonConverter(typeof(ValueTypeNullToDefaultConverter))]
    public int Id;
    public string AppName;
    public string PackageName;
    [JsonConverter(typeof(MyUnixDateTimeConverter))]
    public DateTime CreateTime;
    [JsonConverter(typeof(MyUnixDateTimeConverter))]
    public DateTime UpdateTime;
}
