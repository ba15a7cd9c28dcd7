/*
 * Runs an Apple in-app purchase through Unity IAP and reports each stage to the server. The store
 * is initialized once, guarded by IOSPayDataManager.IsInit. Showing the window either opens a
 * confirmation dialog (UNLOCK) or starts buying at once. ProcessPurchase leaves the transaction
 * pending and reports the receipt. On an ACCEPTED answer, OrderCheck polls the order while
 * TimeStart counts 30 seconds; either one confirms the pending purchase, picks the result panel
 * and broadcasts final results as PayCallbaclMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelvoZa;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using ZalteRia;

public class IOSPayMentWindow : WindowBase,IStoreListener
{
   
   public GameObject PayDialogObj;
   public Text D_GoodName;
   public Text D_userfulTime;
   public Text D_goodPrice;
   public Button D_CancleBtn;
   public Button D_BuyBtn;
   
   
   public List<IOSResultPanel> ResultStatusPanelList = new List<IOSResultPanel>();
   public GameObject PayResultGameObj;
   public Button R_rebuyBtn;
   public Button R_orderCheckBtn;
   public Button R_successSureBtn;
   public Button R_failSureBtn;
   
   #region 购买相关的成员变量和方法
   
   private ConfigurationBuilder builder;
   private IStoreController m_Controller;
   private IAppleExtensions m_AppleExtension;
   
   /// <summary>
   /// Products registered with the store; the id bought is IOSPayDataManager.CurrentProductId,
   /// looked up among these.
   /// </summary>
   private string productId0 = "vr.live.single_1";
   private string productId1 = "vr.live.single_3";
   private string productId2 = "vr.single_1";
   private string productId3 = "vr.30vip.auto.renewal_28";

   private PayResultStatus currentResultStatus = PayResultStatus.other;
   
   #endregion
   
   #region 上报数据

   /// <summary>
   /// Sent as strings with every reverse-order report, so they are set before each
   /// ReverseOrderCreat call.
   /// </summary>
   private Step currentStep;
   private TransactionState currentTransactionState;

   #endregion

   private string _transactionID;
   private string _receipt;
   private Product _product;
   

   public void Start(){
      
      PurchaseInit();
      
      D_CancleBtn.onClick.AddListener(OnDialogCancleBtn);
      D_BuyBtn.onClick.AddListener(OnDialogBuyBtn);
      
      R_rebuyBtn.onClick.AddListener(OnRebuyBtn);
      R_orderCheckBtn.onClick.AddListener(OnOrderCheckBtn);
      R_successSureBtn.onClick.AddListener(OnDialogCancleBtn);
      R_failSureBtn.onClick.AddListener(OnDialogCancleBtn);
   }

   protected override void OnWindowShow()
   {
      SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(1));
      // UNLOCK waits for the buy button in the dialog; any other type starts buying at once with
      // both panels hidden.
      if (Singleton<IOSPayDataManager>.Instance.CurrentType == IOSPayType.UNLOCK)
      {
         PayDialogObj.gameObject.SetActive(true);
         PayResultGameObj.SetActive(false);
      }
      else
      {
         PayDialogObj.gameObject.SetActive(false);
         PayResultGameObj.SetActive(false);
         StartCoroutine(Purchase());
      }
      SetPayDialogUIData();
   }
   
   /// <summary>
   /// 设置弹窗显示数据
   /// </summary>
   private void SetPayDialogUIData()
   {
      D_GoodName.text = Singleton<IOSPayDataManager>.Instance.CurrentGoodName;
      D_userfulTime.text = Singleton<IOSPayDataManager>.Instance.CurrentAuthTime;
      D_goodPrice.text = $"{Singleton<IOSPayDataManager>.Instance.CurrentGoodsPrice}元购买";
      foreach (var item in ResultStatusPanelList)
      {
         item.GoodName.text = Singleton<IOSPayDataManager>.Instance.CurrentGoodName;
         item.R_CancleBtn.onClick.AddListener(OnResultBackBtn);
      }
   }
   
   /// <summary>
   /// Each panel shows itself only if its status matches. other and wait_status are interim and
   /// post nothing; every other status posts PayCallbaclMessage, true only for success_status.
   /// </summary>
   private void SetPayResultStatus(PayResultStatus status)
   {
      PayResultGameObj.SetActive(true);
      for (int i =  0;i< ResultStatusPanelList.Count;i++)
      {
         ResultStatusPanelList[i].SetStatusShowHidden(status);
      }
      if (status != PayResultStatus.other && status != PayResultStatus.wait_status)
      {
         SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PayCallbaclMessage(status == PayResultStatus.success_status));
      }
   }

   private void OnDialogCancleBtn()
   {
      Singleton<WindowManager>.Instance.ReturnToPrevious();
   }

   private void OnResultBackBtn()
   {
      Singleton<WindowManager>.Instance.ReturnToPrevious();
   }
   
   private void OnOrderCheckBtn()
   {
      Singleton<WindowManager>.Instance.ShowPage(PageID.PurchaseHistoryWindow);
   }

   /// <summary>
   /// SetPayResultStatus(other) hides every status panel but turns the result root on, so the root
   /// is switched off after it.
   /// </summary>
   private void OnRebuyBtn()
   {
      StartCoroutine(Purchase());
      PayDialogObj.SetActive(false);
      SetPayResultStatus(PayResultStatus.other);
      PayResultGameObj.SetActive(false);
   }
   
   /// <summary>
   /// Step and state are set first so the report below carries step_start_purchase and Purchasing,
   /// with no transaction id yet.
   /// </summary>
   private void OnDialogBuyBtn()
   {
      Debug.Log("zzz click buy btn");
      currentStep = Step.step_start_purchase;
      currentTransactionState = TransactionState.SKPaymentTransactionStatePurchasing;
      PayDialogObj.SetActive(false);
      StartCoroutine(Purchase());
      //上报点击购买
      ReverseOrderCreat("","","");
   }
   
   #region 购买相关的成员变量和方法
   
   
   /// <summary>
   /// Skipped while IsInit is true. Initialization is asynchronous and ends in OnInitialized or
   /// OnInitializeFailed.
   /// </summary>
   public void PurchaseInit()
   {
      if (Singleton<IOSPayDataManager>.Instance.IsInit)
      {
         return;
      }
      var module = StandardPurchasingModule.Instance();
      builder =  ConfigurationBuilder.Instance(module);
      builder.AddProduct(productId0,ProductType.Consumable);
      builder.AddProduct(productId1,ProductType.Consumable);
      builder.AddProduct(productId2,ProductType.Consumable);
      builder.AddProduct(productId3,ProductType.Subscription);
      
      UnityPurchasing.Initialize(this,builder);
   }
   
   /// <summary>
   /// Stores the controller and Apple extension that Purchase waits for.
   /// </summary>
   public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
   {
      currentStep = Step.step_start_purchase;
      Singleton<IOSPayDataManager>.Instance.IsInit = true;
      Debug.Log("zzz purchase initialized success");
      m_Controller = controller;
      m_AppleExtension = extensions.GetExtension<IAppleExtensions>();
      
   }

   public void OnInitializeFailed(InitializationFailureReason error)
   {
      Singleton<IOSPayDataManager>.Instance.IsInit = false;
      currentResultStatus = PayResultStatus.fail_status;
      SetPayResultStatus(currentResultStatus);
      Debug.Log("zzz OnInitializeFailed error=="+error);
   }
   
   IEnumerator Purchase()
   {
      if (!Singleton<IOSPayDataManager>.Instance.IsInit)
      {
         StopCoroutine(Purchase());
      }
         
      // Waits for OnInitialized, then starts buying and keeps the Product for the later
      // ConfirmPendingPurchase.
      yield return new WaitUntil(() => m_Controller != null && m_AppleExtension != null);
      m_Controller.InitiatePurchase(Singleton<IOSPayDataManager>.Instance.CurrentProductId);
      _product = m_Controller.products.WithID(Singleton<IOSPayDataManager>.Instance.CurrentProductId);
      currentStep = Step.step_purchasing;
      StopCoroutine(Purchase());
   }

   /// <summary>
   /// Returning Pending keeps the transaction open in Unity IAP until ConfirmPendingPurchase is
   /// called after the server check or the timeout. The transaction id and receipt are kept for
   /// OrderCheck.
   /// </summary>
   public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs e)
   {
      Debug.Log( "zzz iosPurchase success");
      currentTransactionState = TransactionState.SKPaymentTransactionStatePurchased;
      currentStep = Step.step_purchase_state;
      // 上报点击购买成功但未支付
      ReverseOrderCreat(e.purchasedProduct.transactionID,e.purchasedProduct.receipt,"");
      _transactionID = e.purchasedProduct.transactionID;
      _receipt = e.purchasedProduct.receipt;
      return PurchaseProcessingResult.Pending;
   }
   
   public void OnPurchaseFailed (Product product, PurchaseFailureReason reason)
   {
      Debug.Log( "zzz iosPurchase failed");
      currentTransactionState = TransactionState.SKPaymentTransactionStateFailed;
      currentResultStatus = PayResultStatus.fail_status;
      SetPayResultStatus(currentResultStatus);
     
   }

   /// <summary>
   /// (1)当用户可以看到Apple系统弹框的时候上报,
   /// (4)点击Apple系统弹框购买按钮
   /// (6) 发起苹果内购支付，成功则上报
   /// </summary>
   /// <param name="transactionid"></param>
   /// <param name="receipt"></param>
   private void ReverseOrderCreat(string transactionid,string receipt,string sKErrorCode)
   {
      // Only a resultCode of exactly ACCEPTED moves on: the wait panel appears, polling starts and
      // the timer coroutine is kept so OrderCheck can stop it. Any other code or a failed request
      // only logs.
      MobileRequest.IOSCreatReverseOrder(new IOSResverOrderRequest(transactionid,receipt,currentStep.ToString(),currentTransactionState.ToString(),sKErrorCode), (IOSResverOrderResponseModel model) =>
      {
         Debug.Log("zzz resultCode=="+model.resultCode);
         if (!string.IsNullOrEmpty(model.resultCode) && model.resultCode.Equals("ACCEPTED"))
         {
            Debug.Log("zzz creatreverseOrder success and inTo ordercheck");
            currentResultStatus = PayResultStatus.wait_status;
            SetPayResultStatus(currentResultStatus);
            OrderCheck();
            timeStartCoroutine = StartCoroutine(TimeStart());
         }
      },(RestException fail) =>
      {
         Debug.LogError("zzz IOSCreatReverseOrder fail res=>" + fail.InnerException);
      });
   }

   /// <summary>
   /// 查询订单状态码 0： 拉起苹果IAP界面，3： 检验订单， 4：校验失败 5：校验成功 6：isFamilySharableProduct 是否可以分享
   /// </summary>
   private void OrderCheck()
   {
      // Queries only the transaction id saved by ProcessPurchase and reads just the first record.
      IOSOrderCheckClass iosbody = new IOSOrderCheckClass();
      List<string> ids = new List<string>();
      ids.Add(_transactionID);
      iosbody.transactionids = ids;
      MobileRequest.IOSCheckOrder(iosbody, (IOSOrderCheckResponseModel result) =>
         {
            if (result.iapReceiptRecords != null && result.iapReceiptRecords.Count != 0)
            {
               if (!string.IsNullOrEmpty(result.iapReceiptRecords[0].status))
               {
                  // 5 and 4 are final: both stop the timer, set stopTimePiece and confirm the
                  // purchase, showing success or fail. Other non-empty statuses re-query at once
                  // until stopTimePiece is set. An empty list or status ends polling, leaving the
                  // timer to decide.
                  if (result.iapReceiptRecords[0].status == "5")
                  {
                     currentResultStatus = PayResultStatus.success_status;
                     SetPayResultStatus(currentResultStatus);
                     if (timeStartCoroutine != null)
                        StopCoroutine(timeStartCoroutine);
                     stopTimePiece = true;
                     // apple_receipt_confirm 接口
                     m_Controller.ConfirmPendingPurchase(_product);
                  }else if (result.iapReceiptRecords[0].status == "4")
                  {
                     currentResultStatus = PayResultStatus.fail_status;
                     SetPayResultStatus(currentResultStatus);
                     if (timeStartCoroutine != null)
                        StopCoroutine(timeStartCoroutine);
                     // apple_receipt_confirm 接口
                     m_Controller.ConfirmPendingPurchase(_product);
                     stopTimePiece = true;
                  }
                  else if (!stopTimePiece)
                  {
                     OrderCheck();
                  }
               }
              
            }
         },
         (RestException fail) =>
         {
            Debug.Log("zzz OrderCheck fail res==>" + fail.Body);
         });
   }
   
   
   
   /// <summary>
   /// Shared by OrderCheck and TimeStart; once true, no further status query is sent.
   /// </summary>
   private bool stopTimePiece;
   private Coroutine timeStartCoroutine;

   /// <summary>
   /// 发送核对订单数据之后，30s还没有返回成功&失败的话就报超时
   /// </summary>
   /// <returns></returns>
   private IEnumerator TimeStart(){
      stopTimePiece = false;
      yield return new WaitForSeconds(30);
      Debug.Log("zzz  timeer over 30s ");
      stopTimePiece = true;
      m_Controller.ConfirmPendingPurchase(_product);
      currentResultStatus = PayResultStatus.unferch_status;
      SetPayResultStatus(currentResultStatus);
      StopCoroutine(TimeStart());
   }

   #endregion
   
   
   public override void OnWindowResume()
   {
   }

   protected override void OnWindowHide()
   {
      gameObject.SetActive(false);
   }

   public override void OnWindowDestory()
   {
      // Cleared so the next window instance runs PurchaseInit again and gets its own controller.
      Singleton<IOSPayDataManager>.Instance.IsInit = false;
      D_CancleBtn.onClick.RemoveListener(OnDialogCancleBtn);
      D_BuyBtn.onClick.RemoveListener(OnDialogBuyBtn);
      
      R_rebuyBtn.onClick.RemoveListener(OnRebuyBtn);
      R_orderCheckBtn.onClick.RemoveListener(OnOrderCheckBtn);
      R_successSureBtn.onClick.RemoveListener(OnDialogCancleBtn);
      R_failSureBtn.onClick.RemoveListener(OnDialogCancleBtn);
      for (int i = 0; i < ResultStatusPanelList.Count; i++)
      {
         ResultStatusPanelList[i].GoodName.text = "";
         ResultStatusPanelList[i].R_CancleBtn.onClick.RemoveListener(OnResultBackBtn);
      }
      Object.Destroy(gameObject);
   }
}
