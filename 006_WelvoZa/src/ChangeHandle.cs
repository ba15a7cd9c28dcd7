/*
 * A confirmation panel for switching to the C1 controller. Enabling it asks the Android side for
 * location authorization. Confirming runs Android checks that depend on IsBiprotocolC1Device; if a
 * check fails, the panel shows a toast and closes. When the checks pass, it starts a protocol
 * switch or a scan, waits 1.2 seconds, then reads the connection state from NoloC1Manager. It then
 * either updates the HomeWindow buttons and enables C1 control, or reports failure. Disabling the
 * panel re-enables the home window's exit button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using IxvoRa.Class;
using Nolovr.mgc1;

public class ChangeHandle : MonoBehaviour
{
    public Button cancleBtn;
    public Button confirmBtn;
    private HomeWindow homeWindow;
    public C1SwitchListener c1SwitchListener;
    private bool isChanging = true;
    private bool isChnageSucess = false;


    void Start()
    {

        cancleBtn.onClick.AddListener(OnClickCancleButton);
        confirmBtn.onClick.AddListener(OnClickConfirmButton);

        // homeWindow is set only when the parent has a HomeWindow. WaitChangeResult and OnDisable
        // use it without a check, so the panel needs to sit directly under one.
        if (transform.parent.GetComponent<HomeWindow>() != null)
        {
            homeWindow = transform.parent.GetComponent<HomeWindow>();
        }
    }

    void OnEnable(){
        MGVRAndroidRouter.getLocationAuth();
    }

    private void OnClickCancleButton()
    {
        gameObject.SetActive(false);
    }

    private void OnClickConfirmButton()
    {
        // Outside VR mode, confirming does nothing and the panel stays open.
        if (!LANMETO.Engine.LanmetoManager.SDK.IsVRMode)
        {
            return;
        }

        bool IsBiprotocol = IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper.CallStatic<bool>("IsBiprotocolC1Device");
        AndroidJavaObject activity = IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.CurrentActivity;

        if (IsBiprotocol)
        {
            // On a dual-protocol device that is already connected, only the location permission is
            // checked before the Java helper is asked to switch protocol, with c1SwitchListener
            // passed along.
            if (IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper.CallStatic<bool>("IsC1DeviceConnect"))
            {
                if (!IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper.CallStatic<bool>("checkPermissionAllGranted", activity))
                {
                    Toast.Instance.ShowToastCB("请先开启定位权限", 2);
                    gameObject.SetActive(false);
                    return;
                }
                IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper.CallStatic("switchProveteProtocol", activity, null, c1SwitchListener);
            }
            else
            {

                if (!IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper.CallStatic<bool>("IsBluetoothOpen"))
                {
                    Toast.Instance.ShowToastCB("蓝牙未开启", 2);
                    gameObject.SetActive(false);
                    return;
                }

                // A negative device count ends the attempt, while zero passes this check. No
                // switch or scan call is made in this branch.
                if (IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper.CallStatic<int>("GetBTCDeviceNum") < 0)
                {
                    Toast.Instance.ShowToastCB("未发现可用设备", 2);
                    gameObject.SetActive(false);
                    return;
                }
            }
        }
        else
        {
            if (!IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper.CallStatic<bool>("IsBluetoothOpen"))
            {
                Toast.Instance.ShowToastCB("蓝牙未开启", 2);
                gameObject.SetActive(false);
                return;
            }

            if (!IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper.CallStatic<bool>("checkPermissionAllGranted", activity))
            {
                Toast.Instance.ShowToastCB("请先开启定位权限", 2);
                gameObject.SetActive(false);
                return;
            }

            IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper.CallStatic("scan", activity);
        }



        // isChanging starts true, so any branch that did not return shows a connecting toast and
        // begins the result check.
        if (isChanging)
        {
            Toast.Instance.ShowToastCB("正在连接...", 1.2f);
            StartCoroutine(WaitChangeResult());
        }
    }

    IEnumerator WaitChangeResult()
    {
        // The wait uses the same 1.2 value given to the connecting toast before the connection
        // state is read.
        yield return new WaitForSeconds(1.2f);
        isChnageSucess = NoloC1Manager.Instance.IsNoloC1Connect();
        if (isChnageSucess)
        {
            Toast.Instance.ShowToastCB("切换成功", 2);
            gameObject.SetActive(false);
            // On success the head-change panel opens and the handle button is swapped for its
            // highlighted version.
            homeWindow.changeHeadPanel.SetActive(true);
            homeWindow.handleBtn.gameObject.SetActive(false);
            homeWindow.handleHighlightBtn.gameObject.SetActive(true);
            NoloC1Manager.Instance.IsSetC1Controll = true;
            NoloC1Manager.Instance.SetNoloC1Controll(true);
        }
        else
        {
            Toast.Instance.ShowToastCB("切换失败,请检查手柄设备是否连接正确", 2);
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        homeWindow.ExitBtn.enabled = true;
        homeWindow.ExitBtn.GetComponent<FirstPageBtnThreeState>().enabled = true;
    }

}
