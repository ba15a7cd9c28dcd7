/*
 * Home-page item read from LitJson data, carrying a vid taken from extraData.
 */
using LitJson;
using System.Linq;

public class HRContentData : ContentDataBase
{
    public string vid;

    public HRContentData() { }

    public HRContentData(JsonData jsonData)
    {
        name = (string)jsonData["name"];
        picture_H_low = (string)jsonData["pics"]["lowResolutionH"];
        // Missing extraData gives an empty vid and type; name and pics are read without any such
        // check.
        vid = jsonData.Keys.Contains("extraData") ? (string)jsonData["extraData"]["url"] : "";
        ContentType = jsonData.Keys.Contains("extraData")? (string)jsonData["extraData"]["type"]:"";//内容类型
    }
}
