/*
 * Holds the data the iOS payment window displays and buys. ShowIOSPay records the purchase type
 * before opening the window. SetIOSPricingData turns a PricingModel into the name, price in yuan,
 * Apple product id and validity text exposed by the Current properties. IsInit is set and cleared
 * by the payment window to record store initialization.
 */
using System;
using WelvoZa;
using IxvoRa.Class;
using UnityEngine;

public class IOSPayDataManager : Singleton<IOSPayDataManager>{

   
   public IOSPayType  CurrentType = IOSPayType.OTHER;
   
   public void ShowIOSPay(IOSPayType paytype)
   {
      // Set before ShowPage because IOSPayMentWindow reads CurrentType when it shows.
      CurrentType = paytype;
      Singleton<WindowManager>.Instance.ShowPage(PageID.IOSPayMentWindow);
   }
   
   
   private PricingModel CurrenPriceingData;
   
   public void SetIOSPricingData(PricingModel Data)
   {
      CurrenPriceingData = Data;
      if (CurrenPriceingData != null)
      {
         Debug.Log("zzz SetIOSPricingData");
         if (CurrenPriceingData != null && CurrenPriceingData.serviceInfo !=null )
         {
            goodname = CurrenPriceingData.serviceInfo?.name;
            // price is in hundredths of a yuan: 1990 gives 19.9, 50 gives 0.5, 5 gives 0.05, and a
            // negative price gives 0.
            var price = Convert.ToInt32(CurrenPriceingData.serviceInfo.price);
            // 将价格转换为以元为单位
            if (price >= 100)
            {
               goodPrice =price / 100.0f;
            }
            else if (price >= 10)
            {
               goodPrice = (float)Math.Round(price / 100.0f,1);
            }
            else if (price >= 0)
            {
               goodPrice = (float)Math.Round(price / 100.0f,2);
            }
            else
            {
               goodPrice = 0;
            }
         }
         if (CurrenPriceingData.payments != null && CurrenPriceingData.payments.Count != 0)
         {
            // If several payments have code APPLE_PAY, the last one's operCode is kept.
            for (int i = 0; i < CurrenPriceingData.payments.Count; i++)
            {
               if (CurrenPriceingData.payments[i].code == "APPLE_PAY")
               {
                  prodectId = CurrenPriceingData.payments[i].charge.operCode;
               }
            }
         }
         if (CurrenPriceingData.mainDeliveryItem != null && CurrenPriceingData.mainDeliveryItem.authorization !=null )
         {
            var authorization = CurrenPriceingData.mainDeliveryItem.authorization;
            var augustName = "小时";
            switch (authorization.periodUnit)
            {
               case "HOUR": augustName= "小时";break;
               case "DAY":augustName= "天"; break;
               case "MONTH": augustName="月";break;
            }
            authTime = $"购买后有效期：{authorization.amount}{augustName}";
         }
      }
     
   }
   /// <summary>
   /// Each field is overwritten only when its part of the data is present, so values from an
   /// earlier call can remain.
   /// </summary>
   private string  goodname;
   private float goodPrice;
   private string prodectId;
   private string authTime;
   
   public string CurrentGoodName => goodname;
   
   public float CurrentGoodsPrice => goodPrice;
   
   public string CurrentProductId => prodectId;
   
   public string CurrentAuthTime => authTime;
   
   public bool IsInit;
}
