/*
 * Shows up to three recommended movie posters. Init gets TheatreBusiness, subscribes RefreshPage
 * to its OnMovieRecommendData event and wires the refresh button to request a new batch; Release
 * removes both. Each RefreshPage call destroys the previous tiles and instantiates a new tile for
 * each entry, up to the limit. It parents each tile under itemRoot and routes its clicks to
 * OnItemClick. Release uses the business fetched in Init, so Init must come first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;

public class MovieRecommendPage : MonoBehaviour
{
    [SerializeField]
    private Transform itemRoot;

    [SerializeField]   //换一批按钮
    private Button refreshBtn;

    private TheatreBusiness threatreBusiness;

    public GameObject MovieRecommendPrefab;

    /// <summary>
    /// Holds the tiles this page created, so ClearPage can destroy them on the next refresh.
    /// </summary>
    private List<GameObject> movieRecommendItemList = new List<GameObject>();

    private int showItemCount = 3;

    public System.Action<PortalContentVO> OnItemClick { get; set; }  //点击推荐电影海报事件

    public void Init()
    {
        if (threatreBusiness == null)
        {
            threatreBusiness = BusinessManager.Instance.GetBusiness<TheatreBusiness>(BusinessName.TheatreBusiness);
        }

        threatreBusiness.OnMovieRecommendData += RefreshPage;
        refreshBtn.onClick.AddListener(OnClickRefrshButton);
    }

    public void Release()
    {
        threatreBusiness.OnMovieRecommendData -= RefreshPage;
        refreshBtn.onClick.RemoveListener(OnClickRefrshButton);


    }
    //显示电影栏目的3个海报
    public void RefreshPage(List<PortalContentVO> dataList)
    {
        // Old tiles are destroyed first, so repeated refreshes never pile up posters.
        ClearPage();

        for (int i = 0; i < dataList.Count; i++)
        {
            // For example, 5 entries shows only entries 0, 1 and 2; fewer than 3 shows them all.
            if (i >= showItemCount) //最大允许显示3个海报
            {
                break;
            }
            var item = GameObject.Instantiate(MovieRecommendPrefab);    //根据预制件生成一个对象
            movieRecommendItemList.Add(item);                           //添加到列表中
            var itemBehaviour = item.GetComponent<movieRecommendItem>(); //获取脚本
            itemBehaviour.SetData(dataList[i]);                         //给对象设置data值，使其显示
            itemBehaviour.SetOnItemClick(OnItemClickCallback);          //设置对象数据显示完成后点击事件的回调
            // The local position, rotation and scale are set after parenting, so every tile sits
            // at the origin of itemRoot with no offset from its old world placement.
            item.transform.SetParent(itemRoot);                         //将当前item加入itemRoot的字节点
            item.transform.localPosition = Vector3.zero;                //坐标设定为0
            item.transform.localRotation = Quaternion.identity;
            item.transform.localScale = Vector3.one;
        }
    }

    private void ClearPage()
    {
        for (int i = 0; i < movieRecommendItemList.Count; i++)
        {
            // Unity's Destroy removes the objects at the end of the frame, while the list is
            // emptied at once below.
            Destroy(movieRecommendItemList[i]);                         //删除所有对象资源
        }
        movieRecommendItemList.Clear();
    }

    private void OnItemClickCallback(PortalContentVO data)             //海报点击事件
    {
        if (OnItemClick != null)
        {
            OnItemClick(data);
        }
    }

    private void OnClickRefrshButton()
    {
        // Only sends the request; the page changes when RefreshPage runs again, as it does through
        // the subscribed event.
        threatreBusiness.GetMovieRecommend();
    }
}
