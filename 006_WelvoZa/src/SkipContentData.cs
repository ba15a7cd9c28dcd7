/*
 * Home-page item that jumps elsewhere, built from LitJson data with its target URL taken from
 * extraData.
 */
using LitJson;
using System.Linq;

public class SkipContentData : ContentDataBase
{
    public string skipUrl;//跳转URL

    public SkipContentData() { }

    public SkipContentData(JsonData jsonData)
    {
        name = (string)jsonData["name"];
        picture_H_low = (string)jsonData["pics"]["lowResolutionH"];
        // Without extraData, both skipUrl and ContentType become empty strings.
        skipUrl = jsonData.Keys.Contains("extraData")? (string)jsonData["extraData"]["url"]:"";
        ContentType = jsonData.Keys.Contains("extraData")? (string)jsonData["extraData"]["type"]:"";//内容类型
    }

}
