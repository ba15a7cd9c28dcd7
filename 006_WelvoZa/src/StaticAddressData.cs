/*
 * Home-page item holding a static address, read from LitJson data like the other item types.
 */
using System.Security.Cryptography.X509Certificates;
using LitJson;
using System.Linq;

public class StaticAddressData : ContentDataBase
{
    public string staticUrl;

    public StaticAddressData() { }

    public StaticAddressData(JsonData jsonData)
    {
        name = (string)jsonData["name"];
        picture_H_low = (string)jsonData["pics"]["lowResolutionH"];
        // staticUrl and ContentType fall back to empty strings when extraData is missing; name and
        // pics have no such fallback.
        staticUrl = jsonData.Keys.Contains("extraData") ? (string)jsonData["extraData"]["url"] : "";
        ContentType = jsonData.Keys.Contains("extraData")? (string)jsonData["extraData"]["type"]:"";//内容类型
    }
}
