/*
 * Keeps one instance of each business class in a dictionary keyed by BusinessName and hands them
 * out by key. Init registers every business before it calls Init on any of them. So a business
 * whose Init fetches another through GetBusiness, as PaymentBusiness and SearchBusiness do for
 * LoginBusiness, finds it whatever the order. GetBusiness needs Init to have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 业务管理中心
/// </summary>
public class BusinessManager: Singleton<BusinessManager>
{
    private Dictionary<BusinessName, BusinessBase> businessDic;
    /// <summary>
    /// 添加业务
    /// </summary>
    public void Init()
    {
        // Init is meant to run once. On a second call the dictionary survives, and the Add calls
        // below throw because the keys are already present.
        if(null == businessDic)
        {
            businessDic=new Dictionary<BusinessName, BusinessBase>();
        }
        //注册业务
        businessDic.Add(BusinessName.LoginBusiness, new LoginBusiness());
        businessDic.Add(BusinessName.LocalDataBusiness, new LocalDataBusiness());
        businessDic.Add(BusinessName.HistoryBusiness, new HistoryBusiness());
        businessDic.Add(BusinessName.SettingsBusiness, new SettingsBusiness());
        businessDic.Add(BusinessName.MovieDataBusiness, new MovieDataBusiness());
        businessDic.Add(BusinessName.TheatreBusiness, new TheatreBusiness());
        businessDic.Add(BusinessName.StatisticBusiness, new StatisticBusiness());
        businessDic.Add(BusinessName.SearchBusiness, new SearchBusiness());
        businessDic.Add(BusinessName.TextBusiness, new TextBussiness());
        businessDic.Add(BusinessName.AppStoreBusiness, new AppStoreBusiness());
        businessDic.Add(BusinessName.AppManagerBusiness, new AppManagerBusiness());
        businessDic.Add(BusinessName.LivingBusiness, new LivingBusiness());
        businessDic.Add(BusinessName.MoreFilterBussiness, new MoreFilterBusiness());
        businessDic.Add(BusinessName.PaymentBusiness, new PaymentBusiness());
        businessDic.Add(BusinessName.CloudOnSchoolBusiness, new CloudOnSchoolBusiness());
        businessDic.Add(BusinessName.CloudMovieDataBusiness, new CloudMovieDataBusiness());
        businessDic.Add(BusinessName.RecommendBusiness, new RecommendBusiness());
        //初始化业务
        foreach (var v in businessDic.Values)
        {
            v.Init();
        }
    }


    public T GetBusiness<T>(BusinessName businessName)where T : BusinessBase
    {
        if(!businessDic.ContainsKey(businessName))
        {
            Debug.LogError("this business do not exist "+businessName);
            return null;
        }
        // Returns null for an unknown key, after logging it. It also returns null when the stored
        // business is not a T, since as does not throw.
        return businessDic[businessName] as T;
    }
}
