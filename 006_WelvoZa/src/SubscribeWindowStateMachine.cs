/*
 * Holds the shared state and server calls behind the booking window. SubscribeStateMachine binds
 * the generic state machine base to SubscribeWindow and SubscribeStateEnum.
 * SubscribeWindowBusinessManager is a singleton carrying the current item and program, a texture
 * cache and a layout offset. Each of its request methods sends one MobileRequest and reports the
 * outcome through a public Action field the window attaches to, so callers start a request and
 * wait for that Action instead of a return value.
 */
using IxvoRa.Class;
using System.Collections.Generic;
using WelvoZa;
using UnityEngine;

public class SubscribeStateMachine : StateMachineBase<SubscribeWindow, SubscribeStateEnum>
{

}


public class SubscribeWindowBusinessManager : Singleton<SubscribeWindowBusinessManager>
{
    public ComponentDataModel CurSubscribeItem;
    public PendantProgramModel CurSubscribeProgram;
    public string msgtype;
    private string productCode;
    public System.Action<PendantProgramModel> GetSubscribePid;
    /// <summary>
    /// IsSubscribe, AddSubscribeDone and DelSubscribeDone receive true or false; because they are
    /// invoked with ?., a reply that arrives while nothing is attached is dropped.
    /// </summary>
    public System.Action<bool> IsSubscribe;
    public System.Action<bool> AddSubscribeDone;
    public System.Action<bool> DelSubscribeDone;
    public System.Action<SubscribeModel> SubscribeNumCallBack;
    public float offsetHeight;
    /// <summary>
    /// Cover textures keyed by picture url, filled by SubscribeWindow.Load and emptied when a
    /// window is destroyed.
    /// </summary>
    public Dictionary<string, Texture> SubscribeWindowPictures = new Dictionary<string, Texture>();
    /// <summary>
    /// 加载预约界面挂件拿节目ID
    /// </summary>
    public void ReadyGetProgramId(string mgdbID)
    {
        // Cleared before the request so that the previous program does not stay in place while the
        // lookup is pending; on error it stays null and GetSubscribePid receives null.
        CurSubscribeProgram = null;
        MobileRequest.GetProgramByPendantId(mgdbID, (model) =>
        {
            LorroLin.MGPLogger.LogInfo("{0}挂件获取节目为: {1}", mgdbID, model.pId);
            CurSubscribeProgram = model;
            GetSubscribePid?.Invoke(model);
        }, (error) =>
        {
            GetSubscribePid?.Invoke(null);
            LorroLin.MGPLogger.LogInfo("GetProgramId: " + error);
        });
    }
    
    
    /// <summary>
    /// 查看当前sourceId是否预约
    /// </summary>
    /// <param name="sourceID"></param>
    public void ReadyCheckSubscribeStatus(string sourceID)
    {
        MobileRequest.QuerySubscribeStatus(sourceID, (isYes) =>
        {
            LorroLin.MGPLogger.LogInfo("节目 {0}预约状态为: {1}",sourceID, isYes);
            IsSubscribe?.Invoke(isYes);
        },(error) =>
        {
            IsSubscribe?.Invoke(false);
            LorroLin.MGPLogger.LogInfo("SubscribeStatus: " + error);
        });
    }

    /// <summary>
    /// 准备加载预约播放内容作为请求的信息
    /// </summary>
    /// <param name="addSubscribeRequest"></param>
    public void ReadyAddSubscribe(AddSubscribeRequest addSubscribeRequest)
    {
        // A reply without a body is only logged and AddSubscribeDone is not called, while an error
        // reports false.
        MobileRequest.AddSubscribe(addSubscribeRequest, model =>
        {
            if (model == null)
            {
                LorroLin.MGPLogger.LogInfo("添加预约后响应无BODY");
                return;
            }
            LorroLin.MGPLogger.LogInfo("添加预约后的预约数为: "+model.Count);
            AddSubscribeDone?.Invoke(true);
        }, (error) =>
        {
            AddSubscribeDone?.Invoke(false);
            LorroLin.MGPLogger.LogInfo("AddSubscribe: " + error);
        });
    }
    /// <summary>
    /// 删除订阅
    /// </summary>
    public void ReadyDelSubscribe(string sourceID)
    {
        // Unlike adding, here a reply without a body counts as a failure.
        MobileRequest.DelSubscribe(sourceID, (model) =>
        {
            if (model == null)
            {
                DelSubscribeDone?.Invoke(false);
                LorroLin.MGPLogger.LogInfo("删除预约响应没有BODY");
                return;
            }
            LorroLin.MGPLogger.LogInfo("删除预约后的预约数为: "+model.Count);
            DelSubscribeDone?.Invoke(true);
        }, (error) =>
        {
            DelSubscribeDone?.Invoke(false);
            LorroLin.MGPLogger.LogInfo("DelSubscribe: " + error);
        });
    }

    /// <summary>
    /// 预约次数
    /// </summary>
    public void CheckSubscribeNum(string sourceID)
    {
        // A reply without a body calls nothing, while an error passes null to
        // SubscribeNumCallBack.
        MobileRequest.GetAppointmentCountInfoData(sourceID, (model) =>
        {
            if(model == null)
            {
                LorroLin.MGPLogger.LogInfo("查看节目被预约的次数: Response no body");
                return;
            }
            SubscribeNumCallBack?.Invoke(model);
        }, (error) =>
        {
            SubscribeNumCallBack?.Invoke(null);
            LorroLin.MGPLogger.LogInfo("SubscribeNum: " + error);
        });
    }

    /// <summary>
    /// The result goes only to the given callback, as false on error, and no field of the manager
    /// changes.
    /// </summary>
    public void ReayAddUserFavorites(AddUserFavoritesRequest addUserFavoritesRequest,System.Action<bool> standard)
    {
        MobileRequest.AddUserFavorites(addUserFavoritesRequest,(isSuccess)=>{
            standard?.Invoke(isSuccess);
        },(error)=>{
            standard?.Invoke(false);
        });
    }
}
