/*
 * Builds one featured carousel page from a list of BranchMarkItem, making one child item for each
 * entry with its name and icon. A click sends a version-info request with a one-element appIds
 * list and the device name. The first NewRecoder that comes back is passed to OnItemClick. A
 * failed request is only logged.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;

/// <summary>
/// 应用市场精选页的一页（一个分众分组）：每个精选应用一个条目，点击后按 appid 查询应用的最新版本信息，
/// 再把查到的记录交给 OnItemClick。
/// </summary>
public class AppStoreSelectPageMarqueeCell : MarqueeCellBase
{
    public GameObject itemPrefab;

    public Transform itemContainer;

    public Text PageText;

    /// <summary>
    /// 分组名称
    /// </summary>
    public Text PageName;

    /// <summary>
    /// 本页在轮播中的序号，回包时用来判断 Cell 是否仍显示同一页
    /// </summary>
    public int Index { get; set; }

    public Action<NewRecoder> OnItemClick { get; set; }

    public void SetPage(int page, int totalpage)
    {
        if (null != PageText)
        {
            // page counts from zero: page 0 of 3 shows "1/3".
            this.PageText.text = string.Format("{0}/{1}", page + 1, totalpage);
        }
    }

    /// <summary>
    /// 复用的 Cell 先清掉旧条目再按本页数据创建
    /// </summary>
    public void SetData(List<BranchMarkItem> dataList)
    {
        UiTools.CleanChild(itemContainer);
        if (dataList == null)
        {
            return;
        }
        for (int i = 0; i < dataList.Count; i++)
        {
            BranchMarkItem data = dataList[i];
            GameObject go = Instantiate(itemPrefab);
            UiTools.InitGameObject(itemContainer.gameObject, go);

            Text nameText = UiTools.GetComponentFromChildren<Text>(go.transform, "Name");
            if (nameText != null)
            {
                nameText.text = data.appname;
            }
            RawImage icon = UiTools.GetComponentFromChildren<RawImage>(go.transform, "Icon");
            // Featured items take their picture from lowResolutionH, not from an icon field, and
            // the callback checks both the RawImage and the texture.
            HTTPController.Instance.GetPicture(data.lowResolutionH, (Texture2D texture) =>
            {
                if (icon != null && texture != null)
                {
                    icon.texture = texture;
                }
            });
            OnPointerClickEvent.Get(go).onPointerClick = (GameObject target, ClickType clickType) =>
            {
                OnItemClickCallback(data);
            };
        }
    }

    /// <summary>
    /// 精选条目只带 appid，点击时查询该应用的最新版本记录；没有记录时不回调
    /// </summary>
    private void OnItemClickCallback(BranchMarkItem data)
    {
        // This is checked before sending, so no request goes out when there is no listener or the
        // appid is empty.
        if (null == OnItemClick || string.IsNullOrEmpty(data.appid))
        {
            return;
        }
        AppStoreGetAppNewVersionInfoRequest request = new AppStoreGetAppNewVersionInfoRequest();
        request.appIds = new List<string>();
        request.appIds.Add(data.appid);
        request.deviceName = CommonUtils.GetDeviceName();
        HTTPController.Instance.AppStoreGetAppVersionInfo(request, (JsonData jsonData) =>
        {
            // The reply is turned back into json text so it can be mapped to a typed list.
            List<NewRecoder> recorders = JsonMapper.ToObject<List<NewRecoder>>(jsonData.ToJson());
            // OnItemClick is checked again because it may have been cleared while the request was
            // out.
            if (recorders.Count > 0 && recorders[0] != null && null != OnItemClick)
            {
                OnItemClick(recorders[0]);
            }
        }, (string fail) =>
        {
            // A failure is only logged and OnItemClick is not called, so the click has no visible
            // effect.
            Debug.Log("获取精选应用信息失败: " + fail);
        });
    }
}
