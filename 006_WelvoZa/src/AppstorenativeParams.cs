/*
 * Page location, id, name and index, shared by the Appstore event records.
 */
using System;

/// <summary>
/// Appstore公共参数
/// </summary>
[System.Serializable]
public class AppstorenativeParams
    {
        public string location;
        public string pageID;
        public string pageName;
        public string index;
    }
