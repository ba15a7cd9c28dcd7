/*
 * Shows up to four event notice cards and swaps in a different set when the change button is
 * clicked. Initialized wires the button and requests the notice list. CreateItems receives that
 * list, reusing cards from m_UIItemList and instantiating any missing ones from the template.
 * m_data keeps the whole list, while m_ChangeAbleData keeps only notices not yet put on a card.
 * The change button draws from that pool until it is empty, then requests the list again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using IxvoRa.Class;

public class AnnouncementSubWindow : MonoBehaviour
{
    public Text title;
    public Button BtnChange;
    public AnnouncementItem itemTemplate;
    public Transform ContainterTs;

    private LivingBusiness m_business;


    private List<AnnouncementItem> m_UIItemList = new List<AnnouncementItem>();

    //更换的数据源
    private List<LivingNoticePostData> m_ChangeAbleData = new List<LivingNoticePostData>();
    //请求到的数据
    private List<LivingNoticePostData> m_data = new List<LivingNoticePostData>();

    private const int MAX_COL_COUNT = 4;

    public void Initialized()
    {
        BtnChange.onClick.AddListener(OnChangeBtnClick);
        m_business = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        if (m_business != null)
        {
            m_business.GetLivingNoticeData(CreateItems);
        }
    }

    /// <summary>
    /// 释放窗口资源
    /// </summary>
    public void ReleaseWindow()
    {
        // Cards are hidden, not destroyed, so a later CreateItems call can reuse them.
        BtnChange.onClick.RemoveAllListeners();
        foreach (var item in m_UIItemList)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 第一次进入。UI都还未创建
    /// </summary>
    /// <param name="data"></param>
    private void CreateItems(List<LivingNoticePostData> data)
    {
        // Cards made by an earlier call are reused, so a later list with fewer notices hides the
        // surplus cards instead of destroying them.
        bool isUnityObjCreated = false;

        if (m_UIItemList.Count > 0)
        {
            isUnityObjCreated = true;
        }


        if (data == null)
        {
            Debug.Log("DBG CreateItems error as List<LivingNoticePostData> data is Null");
            return;
        }

        m_data = data;
        // The pool starts as a full copy, and each notice put on a card is removed from it below.
        // With six notices, the cards take the first four and the pool keeps the last two.
        m_ChangeAbleData.Clear();
        m_ChangeAbleData.AddRange(data);

        AnnouncementItem item = null;
        //为每个按钮赋值
        for (var i = 0; i < MAX_COL_COUNT; i++)
        {
            //如果已经创建过
            if (isUnityObjCreated && i < m_UIItemList.Count)
            {
                item = m_UIItemList[i];
            }
            else
            {
                item = Instantiate(itemTemplate, ContainterTs);
                m_UIItemList.Add(item);
                item.Initialized();
            }


            // With fewer events than columns, the extra card created or reused
            // in this pass is hidden.
            if (i >= data.Count)
            {
                item.gameObject.SetActive(false);
                continue;
            }
            item.gameObject.SetActive(true);


            // A null entry leaves its card active with whatever it showed before, and because
            // nothing is removed, the null stays in the change pool.
            if (data[i] == null)
            {

                Debug.Log("DBG CreateItems error as data[i] is Null");
            }
            else
            {

                //处理节目预约标题
                item.SetData(data[i]);


                //刷新之后将当前的节目从数据源集合删除
                m_ChangeAbleData.Remove(data[i]);
            }



        }
    }

    public void Refresh()
    {
        if (m_business != null)
        {

            m_business.GetLivingNoticeData(CreateItems);

        }
    }

    private void Refresh(List<LivingNoticePostData> data)
    {
        //赋值
        for (int i = 0; i < data.Count; i++)
        {
            // Only the first data.Count cards are changed; their active state is left as it is.
            m_UIItemList[i].SetData(data[i]);
        }

    }

    private void SetData()
    {

    }

    private void OnChangeBtnClick()
    {
        //如果数据为空。
        if (m_ChangeAbleData.Count == 0)
        {

            // With nothing left to swap in, the list is requested again and CreateItems refills
            // the pool.
            m_business.GetLivingNoticeData(CreateItems);
            return;

        }

        List<LivingNoticePostData> newData = new List<LivingNoticePostData>();

        // Example: six notices and a pool of two. Two random draws empty the pool. The next pass
        // takes the full list minus the two drawn, leaving four, and copies two of them into the
        // result, giving four cards.
        for (var i = 0; i < MAX_COL_COUNT; i++)
        {
            //如果更换数据和数据总集合没有元素
            if (m_ChangeAbleData.Count == 0)
            {
                var set1 = new HashSet<LivingNoticePostData>();
                //top的数据集合赋值为总集合的数据
                set1.UnionWith(m_data);
                //去除top数据集合重复元素，剩余的元素给右边
                set1.ExceptWith(newData);
                //去除重复数据后，刷新按钮用为空的元素作为每个按钮
                LivingNoticePostData[] tmp1 = new LivingNoticePostData[4 - newData.Count];
                set1.CopyTo(tmp1, 0, 4 - newData.Count);
                newData.AddRange(tmp1);
                //如果把替代数据用完，但是相同数据集中还有元素。那么新增元素用相同数据元素赋值
                break;
            }


            //变更数据不为空，那么随机取一个元素为每个按钮赋值
            var index = UnityEngine.Random.Range(0, m_ChangeAbleData.Count);

            newData.Add(m_ChangeAbleData[index]);
            m_ChangeAbleData.RemoveAt(index);


        }

        Refresh(newData);




    }
}
