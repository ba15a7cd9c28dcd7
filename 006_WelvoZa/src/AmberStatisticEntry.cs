/*
 * Plain serializable records whose snake_case string fields become the JSON keys of Amber events.
 * The login and logout statistics build the login record from LoginStatisticData, serialize it
 * with JsonUtility.ToJson and pass the string to the Java method logAmberEvet. Every value is a
 * string, so the caller must format numbers and times before assigning them.
 */
using UnityEngine;

/// <summary>
/// The attribute lets Unity's serializer process instances of this class.
/// </summary>
[System.Serializable]
public class AmberStatisticAngleChangeData
{
    public string account;
    public string account_type;
    public string phone_number;
    public string switch_start_time;
    public string session;
    public string source_id;
    public string source_name;
    public string speed_rate_before;
    public string speed_rate_after;
    public string switch_end_time;
    public string service_ip;
    public string cdn_ip;
    public string switch_angle;
}

/// <summary>
/// LoginQualityStatistic and LogOutStatistic build this record and send its JSON under the event
/// names user_login and user_quit.
/// </summary>
[System.Serializable]
public class AmberStatisticLoginData
{
    /// <summary>
    /// Both account and phone_number receive LoginStatisticData.account, so the two keys always
    /// carry the same value.
    /// </summary>
    public string account;
    /// <summary>
    /// Receives LoginStatisticData.Logintype, where 0 means quick login according to that field's
    /// own comment.
    /// </summary>
    public string account_type;
    public string phone_number;
    /// <summary>
    /// Receives LoginStatisticData.result unchanged.
    /// </summary>
    public string result_code;
}

[System.Serializable]
public class AmberStatisticNatureBufferData
{
    public string account;
    public string account_type;
    public string phone_number;
    public string start_buffer_time;
    public string session;
    public string source_id;
    public string service_ip;
    public string video_rate;
    public string video_resolution;
    public string end_buffer_time;
    public string source_name;
    public string cdn_ip;
}

[System.Serializable]
public class AmberStatisticPlayEndData
{
    public string account;
    public string account_type;
    public string phone_number;
    public string play_end_time;
    public string session;
    public string source_id;
    public string source_name;
    public string service_ip;
    public string cdn_ip;
}

[System.Serializable]
public class AmberStatisticPlayStart
{
    public string account;
    public string account_type;
    public string phone_number;
    public string play_start_time;
    public string session;
    public string source_id;
    public string source_type;
    public string video_duration;
    public string video_code;
    public string video_format;
    public string video_size;
    public string service_ip;
    public string video_rate;
    public string down_tile;
    public string resolution;
    public string source_name;
    public string cdn_ip;
}

[System.Serializable]
public class AmberStatisticVideoLoadData
{
    public string account;
    public string account_type;
    public string phone_number;
    public string start_time;
    public string end_time;
    public string session;
    public string source_id;
    public string source_name;
    public string download_size_high;
    public string download_size_low;
    public string download_time_high;
    public string download_time_low;
    public string service_ip;
    public string cdn_ip;
}

[System.Serializable]
public class AmberStatistucPlayErrorData
{
    public string account;
    public string account_type;
    public string phone_number;
    public string play_error_time;
    public string session;
    public string source_id;
    public string source_name;
    public string error_type;
    public string error_code;
    public string error_detail;
    public string service_ip;
    public string cdn_ip;
}
