/*
 * Holds the result of an app update check: version code and name, a renewal flag, the download
 * URL, a list of version ids and latestVersion, which defaults to true.
 */
using System.Collections.Generic;

public class UpdateAppValueObject
{
    public int versionCode;
    public bool reNew;
    public string downloadUrl;
    public List<string> forceVersionId;
    public string version;
    public override string ToString()
    {
        if ("versionCodee:" + versionCode.ToString() + "\nreNew:" + reNew.ToString() + "\nlatestVersion" + latestVersion.ToString() + "\ndownloadUrl" + downloadUrl != null)
        {
            return downloadUrl;
        }
        return string.Empty;
    }
    public bool latestVersion = true;
}
