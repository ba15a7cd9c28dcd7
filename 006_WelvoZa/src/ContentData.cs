/*
 * ContentData holds one home-page content card: ids, a picture address per orientation and
 * resolution, tip text, a location, a type and the bottom-left corner label. Two constructors fill
 * it, one from a ComponentDataModel and one from a LitJson JsonData tree. Each flattens the nested
 * pics, tip, action.params, extraData and subTxt objects into plain string fields. Several fields,
 * such as id, name, picture_H_low, ContentType and extraData, are inherited from ContentDataBase.
 */
using System;
using LitJson;
using Newtonsoft.Json;
using WelvoZa;
using UnityEngine;


[Serializable]
public class ContentData : ContentDataBase
{
    public string assetId;

    public string picture_H_high;
    public string picture_V_low;
    public string picture_V_high;
    public string tip_code;
    public string tip_msg;
    public string programTypeV2;
    public string location;

    public string leftDownConnerText;
    public string leftDownLabType;

    /// <summary>
    /// Address handed to an outside app or page; it is the url of the card's extraData.
    /// </summary>
    public string extraUrl
    {
        // Null when the card has no extraData, so callers should check before using it.
        get { return extraData != null ? extraData.url : null; }
    }

    public ContentData()
    {
    }

    /// <summary>
    /// Card of a lego component item: the component data is taken over field by field (a JSON
    /// round trip, matched by JSON name), then the home-page fields are filled from it the way the
    /// JsonData constructor fills them.
    /// </summary>
    public ContentData(ComponentDataModel data)
    {
        // A null model leaves every field null, whereas a missing part inside a non-null model
        // usually gives "".
        if (data == null)
        {
            return;
        }

        // Copies every member whose JSON name matches, such as the inherited id or name, so the
        // assignments below only handle names that differ.
        JsonConvert.PopulateObject(JsonConvert.SerializeObject(data), this);
        assetId = data.assetID;
        if (data.pics != null)
        {
            // Without pics, all four picture fields stay null rather than becoming "".
            picture_H_low = data.pics.lowResolutionH;
            picture_V_low = data.pics.lowResolutionV;
            picture_H_high = data.pics.highResolutionH;
            picture_V_high = data.pics.highResolutionV;
        }

        tip_code = data.tip != null ? data.tip.code : "";
        tip_msg = data.tip != null ? data.tip.msg : "";
        // Needs both action and its params; if either is absent, location becomes "".
        location = data.action != null && data.action.@params != null ? data.action.@params.location : "";
        ContentType = data.extraData != null ? data.extraData.type : "";
        leftDownConnerText = data.subTxt != null ? data.subTxt.txt : "";
        leftDownLabType = data.subTxt != null ? data.subTxt.subTxtStyle : "";
    }

    public ContentData(JsonData jsonData)
    {
        // name and pics are read without a key check, so the json must carry both.
        id = jsonData.Keys.Contains("pID") ? (string) jsonData["pID"] : "";
        name = (string) jsonData["name"];
        assetId = jsonData.Keys.Contains("assetID") ? (string) jsonData["assetID"] : "";
        programTypeV2 = jsonData.Keys.Contains("programTypeV2") ? (string) jsonData["programTypeV2"] : "";

        picture_H_low =
            jsonData["pics"].Keys.Contains("lowResolutionH") ? (string) jsonData["pics"]["lowResolutionH"] : "";
        picture_V_low =
            jsonData["pics"].Keys.Contains("lowResolutionV") ? (string) jsonData["pics"]["lowResolutionV"] : "";
        picture_H_high =
            jsonData["pics"].Keys.Contains("highResolutionH") ? (string) jsonData["pics"]["highResolutionH"] : "";
        picture_V_high =
            jsonData["pics"].Keys.Contains("highResolutionV") ? (string) jsonData["pics"]["highResolutionV"] : "";

        // Only the outer tip key is checked; once tip is present, code and msg are read directly
        // from it.
        tip_code = jsonData.Keys.Contains("tip") ? ((string) jsonData["tip"]["code"]) : "";
        tip_msg = jsonData.Keys.Contains("tip") ? ((string) jsonData["tip"]["msg"]) : "";
        location = jsonData.Keys.Contains("action") ? (string) (jsonData["action"]["params"]["location"]) : "";

        //编辑标签解析
        ContentType = jsonData.Keys.Contains("extraData") ? (string) jsonData["extraData"]["type"] : "";
        // The outer test checks subTxt and the inner one checks txt. For
        // {"subTxt":{"subTxtStyle":"x"}}, the text is "" and the type is "x".
        leftDownConnerText = jsonData.Keys.Contains("subTxt") ?
            jsonData["subTxt"].Keys.Contains("txt") ?
                (string) jsonData["subTxt"]["txt"]
                : "" : "";
        leftDownLabType = jsonData.Keys.Contains("subTxt") ?
            jsonData["subTxt"].Keys.Contains("subTxtStyle") ?
                (string) jsonData["subTxt"]["subTxtStyle"]
                : "" : "";
    }
}
