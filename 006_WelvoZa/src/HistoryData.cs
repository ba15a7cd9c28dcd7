/*
 * Serializable record of one history entry: current time, contId, mId, name, update and total
 * time, lowResolutionV, sourceType.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[System.Serializable]
public class HistoryData
{
    public int currTime;
    public long contId;
    public long mId;
    public string contName;
    public string updateTime;
    public string lowResolutionV;
    public string totalTime;
    public string sourceType;
}
