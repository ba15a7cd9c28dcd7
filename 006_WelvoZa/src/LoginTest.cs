/*
 * Parses a fixed login JSON into SecondaryTokenValueObject with JsonUtility and logs its userInfo.
 * It then swaps in an empty UserInfoValueObject and logs how a freshly built, empty token
 * serializes.
 */
using System;
using UnityEngine;

public class LoginTest : MonoBehaviour
{
    public string appid = "YOUR_APP_ID"; // 分配的appId
    public string appkey = "YOUR_APP_KEY"; // 分配给应用的私钥

    void Start()
    { 
        string authToken = "{\"resultCode\":\"LOGIN_SUCCESS\",\"resultDesc\":\"login success\",\"loginId\":\"10000000000\",\"loginType\":\"SMS_CODE\",\"extInfo\":{\"userNum\":\"000000000000\",\"implicit\":\"1\",\"2\":\"1000000000\",\"loginId\":\"10000000000\",\"17\":\"1000000000\",\"nickname\":\"\",\"headimageurl\":\"\"},\"userInfo\":{\"userId\":\"1000000000\",\"userNum\":\"000000000000\",\"mobile\":\"10000000000\",\"areaId\":\"240\",\"cityId\":\"0290\",\"carrierCode\":\"CU\",\"passId\":\"000000000000000000\",\"userToken\":\"USER_TOKEN_PLACEHOLDER\",\"expiredOn\":\"1570266212528\"},\"sign\":\"SIGN_PLACEHOLDER\"}";

        var loginInfo = JsonUtility.FromJson<SecondaryTokenValueObject>(authToken);

        Debug.Log(loginInfo.userInfo);

        UserInfoValueObject userInfoValueObject = new UserInfoValueObject();

        SecondaryTokenValueObject emptyToken = new SecondaryTokenValueObject();
        // This assignment comes after the log, so the logged value is still the parsed one.
        loginInfo.userInfo = userInfoValueObject; 

        // This logs emptyToken, not loginInfo, so the output shows the default field values of a
        // new object.
        Debug.Log(JsonUtility.ToJson(emptyToken));

    }

    /// <summary>
    /// Counts whole seconds from 1970-01-01 using local clock time. Convert.ToInt64 rounds to the
    /// nearest value, so 90.6 seconds gives "91".
    /// </summary>
    private string GetTimeStamp()
    {
        // 获取时间戳
        TimeSpan timeSpan = (DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)); // 当地时区
        return Convert.ToInt64(timeSpan.TotalSeconds).ToString();
    }
}
