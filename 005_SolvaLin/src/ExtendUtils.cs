/*
 * Turns a statistic event object or a string dictionary into a java.util.HashMap through JNI and
 * passes that map to a callback. Both overloads return before doing any work when
 * JavaObjectContainer.Instance.Statistic is null. Otherwise they post the conversion to
 * WorkHandler, so the callback runs inside the posted work, not during the call. Each entry is
 * added by calling HashMap.put through its JNI method id. The argument arrays built for each put
 * are kept until the callback returns and are released only after that.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using IxvoRa.Class;
using UnityEngine;

namespace SolvaLin
{
    public static class ExtendUtils
    {
        internal static void TransferStatisticData(this AbstractStatisticEvent obj, Action<AndroidJavaObject> caller)
        {
            if (JavaObjectContainer.Instance.Statistic == null) return;

            WorkHandler.Post(() =>
            {
                AndroidJavaObject dataMap = new AndroidJavaObject("java.util.HashMap");
                IntPtr methodPointer = AndroidJNIHelper.GetMethodID(dataMap.GetRawClass(), "put",
                    "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
                List<object[]> rows = new List<object[]>();
                List<jvalue[]> jniArgs = new List<jvalue[]>();
                // Only public fields are read, so properties never reach the map, and each field
                // name becomes the key; for example, the @params field of an event is sent under
                // the key params.
                var memberInfos = obj.GetType().GetFields();
                foreach (var item in memberInfos)
                {
                    object[] data = new object[2];
                    object fieldValue = item.GetValue(obj);
                    // A null field produces no entry at all, so unset fields are left out rather
                    // than sent empty.
                    if (fieldValue == null)
                    {
                        continue;
                    }
                    data[0] = item.Name;
                    if (fieldValue.GetType().IsPrimitive || fieldValue is string)
                    {
                        data[1] = fieldValue.ToString();
                    }
                    else
                    {
                        // Nested objects such as params go out as a JSON string with each double
                        // quote preceded by a backslash, so {"a":"b"} is stored as {\"a\":\"b\"}.
                        data[1] = JsonMapper.ToJson(fieldValue).Replace("\"", "\\\"");
                    }
                    var jvalues = AndroidJNIHelper.CreateJNIArgArray(data);
                    AndroidJNI.CallObjectMethod(dataMap.GetRawObject(), methodPointer, jvalues);
                    rows.Add(data);
                    jniArgs.Add(jvalues);
                }
                caller?.Invoke(dataMap);
                for (int i = 0, rowCount = rows.Count; i < rowCount; i++)
                {
                    // Rows and argument arrays are paired by index, which is why both lists are
                    // appended together in the loop.
                    AndroidJNIHelper.DeleteJNIArgArray(rows[i], jniArgs[i]);
                }
            });
        }

        internal static void TransferStatisticData(this Dictionary<string, string> obj, Action<AndroidJavaObject> caller)
        {
            if (JavaObjectContainer.Instance.Statistic == null) return;
            WorkHandler.Post(() =>
            {
                AndroidJavaObject dataMap = new AndroidJavaObject("java.util.HashMap");
                IntPtr methodPointer = AndroidJNIHelper.GetMethodID(dataMap.GetRawClass(), "put",
                    "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
                List<object[]> rows = new List<object[]>();
                List<jvalue[]> jniArgs = new List<jvalue[]>();

                foreach (var key in obj.Keys)
                {

                    object[] data = new object[2];
                    // Keys with a null value are skipped, and values go in as they are, with no
                    // quote escaping, unlike the object overload.
                    if (obj[key] == null) continue;
                    data[0] = key;
                    data[1] = obj[key];
                    var jvalues = AndroidJNIHelper.CreateJNIArgArray(data);
                    AndroidJNI.CallObjectMethod(dataMap.GetRawObject(), methodPointer, jvalues);
                    rows.Add(data);
                    jniArgs.Add(jvalues);
                }
                caller?.Invoke(dataMap);
                for (int i = 0, rowCount = rows.Count; i < rowCount; i++)
                {
                    AndroidJNIHelper.DeleteJNIArgArray(rows[i], jniArgs[i]);
                }
            });
        }

    }
}
