/*
 * Serializable history-list entry as returned in a response PHList, with an h5pics object holding
 * one more lowResolutionH string.
 */
using Object = UnityEngine.Object;

[System.Serializable]
public class HistoryPHListData
{
    public long contId;
    public long mId;
    public int currTime;
    public string updateTime;
    public string contName;
    public string lowResolutionH;
    public H5PictureData h5pics;
    public string totalTime;
    public string sourceType;
}

[System.Serializable]
public class H5PictureData
{
    public string lowResolutionH;
}
