/*
 * Serializable history response: a code and a body holding resultCode, count and the PHList
 * entries.
 */
using System.Collections.Generic;
using Object = UnityEngine.Object;

[System.Serializable]
public class HistoryResponseData
{
    public int code;
    public HistoryResponseBodyData body;
}


[System.Serializable]
public class HistoryResponseBodyData
{
    public string resultCode;
    public int count;
    public List<HistoryPHListData> PHList;
}
