/*
 * Drives a status bar that shows the clock and icons for Wi-Fi signal, Bluetooth, controller
 * connection and battery level. Init must run first. It looks up the settings business object and
 * hooks four buttons to open the matching system settings. It also subscribes to battery, Wi-Fi
 * and Bluetooth events, registers for controller changes, shows the bar and reads each initial
 * state. Each state handler maps a value or a fresh query to a sprite from the matching array.
 * Release undoes the button and business subscriptions and hides the bar, while enabling and
 * disabling start and stop the clock coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class SettingsBar : MonoBehaviour
{
    /// <summary>
    /// Index 0 means no Wi-Fi and indices 1 to 3 go from weakest to strongest signal, so four
    /// sprites are needed.
    /// </summary>
    public Sprite[] wifiRssiImgs;
    /// <summary>
    /// The Bluetooth and controller arrays use index 0 for off or disconnected and index 1 for on
    /// or connected.
    /// </summary>
    public Sprite[] bluetoothImgs;
    public Sprite[] controllerImgs;

    public Text systemTimeBar;
    public SettingsButton wifiSettingsBtn;
    public SettingsButton blueToothBtn;
    public SettingsButton controllerBtn;
    public SettingsButton settingsBtn;
    public BatteryButton batteryBtn;

    SettingsBusiness settingsBusiness;
    WaitForSecondsRealtime oneSecond;
    Coroutine coroutine;

    public void Init()
    {
        if (settingsBusiness == null)
        {
            // Fetched only once, so later Init calls reuse it.
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }

        wifiSettingsBtn.OnSettingsButtonClick += OnWifiButtonClick;
        blueToothBtn.OnSettingsButtonClick += OnBluetoothButtonClick;
        controllerBtn.OnSettingsButtonClick += OnControllerButtonClick;
        settingsBtn.OnSettingsButtonClick += OnSettingsButtonClick;

        // A realtime wait keeps the clock ticking when Time.timeScale is zero; TimeTick reads this
        // field on every loop.
        oneSecond = new WaitForSecondsRealtime(1);

        int test_level = settingsBusiness.GetBatteryLevel();
        batteryBtn.SetBatteryLevel(test_level);

        settingsBusiness.OnGetBatteryInfo += OnBatteryInfo;
        settingsBusiness.OnWifiRssiChange += OnChangeRssi;
        settingsBusiness.OnWifiChange += OnWifiChange;
        settingsBusiness.OnBluetoothChange += OnBluetoothChange;

        Singleton<SDKEnvironment>.Instance.GetControllerEnvironment().SetOnControllerStateChangeCallback(OnControllerStateChange);

        // If the bar was inactive, activating it triggers OnEnable, which starts the clock.
        Show();

        GetWifiStateFirst();
        GetBluetoothState();
        GetControllerState();
    }

    public void Release()
    {
        wifiSettingsBtn.OnSettingsButtonClick -= OnWifiButtonClick;
        blueToothBtn.OnSettingsButtonClick -= OnBluetoothButtonClick;
        controllerBtn.OnSettingsButtonClick -= OnControllerButtonClick;
        settingsBtn.OnSettingsButtonClick -= OnSettingsButtonClick;
        settingsBusiness.OnGetBatteryInfo -= OnBatteryInfo;
        settingsBusiness.OnWifiRssiChange -= OnChangeRssi;
        settingsBusiness.OnWifiChange -= OnWifiChange;
        settingsBusiness.OnBluetoothChange -= OnBluetoothChange;

        Hide();
    }

    private void OnEnable()
    {
        coroutine = StartCoroutine(TimeTick());
    }

    private void OnDisable()
    {
        // Stops the loop started in OnEnable; the loop restarts on the next enable.
        StopCoroutine(coroutine);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    IEnumerator TimeTick()
    {
        while (true)
        {
            // The text first updates one second after enabling, then once a second.
            yield return oneSecond;

            AndroidJavaObject activity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
            // Asks the Android side on every tick whether the system uses 24-hour time, so a
            // change in that setting shows within a second.
            bool is24 = Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic<bool>("GetTimeFormat24", activity);
            if (is24)
            {
                systemTimeBar.text = System.DateTime.Now.ToString("HH:mm");
            }
            else if (System.DateTime.Now.Hour >= 12)
            {
                // 12-hour form with an afternoon prefix: 14:05 shows the prefix followed by 02:05,
                // and hours before 12 get the morning prefix instead.
                systemTimeBar.text = "下午" + System.DateTime.Now.ToString("hh:mm");
            }
            else
            {
                systemTimeBar.text = "上午" + System.DateTime.Now.ToString("hh:mm");
            }
        }
    }

    #region "WiFi相关逻辑"

    void GetWifiStateFirst()
    {
        if (!settingsBusiness.GetWifiState())
        {
            ChangeNoWifi();
        }
        else
        {
            ChangeConnectWifi();
        }
    }

    void ChangeConnectWifi()
    {
        int Rssivalue = settingsBusiness.GetWifiRssi();
        ChangeWifiRssi(Rssivalue);
    }

    private void ChangeNoWifi()
    {
        wifiSettingsBtn.ChangeImage(wifiRssiImgs[0]);
    }

    /// <summary>
    /// WIFI判断逻辑
    /// </summary>
    /// <param name="value">信号强度</param>
    private void ChangeWifiRssi(int value)
    {
        // Rechecks the connection first, so a signal value that arrives while disconnected still
        // shows the no-Wi-Fi icon.
        if (!settingsBusiness.GetWifiState())
        {
            ChangeNoWifi();
            return;
        }
        // A value of -100 or lower uses sprite 1, above -100 up to -55 uses sprite 2, and above
        // -55 uses sprite 3; for example, -70 picks sprite 2.
        if (value <= -100)
        {
            wifiSettingsBtn.ChangeImage(wifiRssiImgs[1]);
        }
        else if (value > -100 && value <= -55)
        {
            wifiSettingsBtn.ChangeImage(wifiRssiImgs[2]);
        }
        else if (value > -55)
        {
            wifiSettingsBtn.ChangeImage(wifiRssiImgs[3]);
        }
    }
    #endregion

    #region "蓝牙相关逻辑"

    void GetBluetoothState()
    {
        bool isOn = settingsBusiness.GetBluetoothState();
        Debug.Log("GetBluetoothStateFirst:"+ isOn);
        ChangeBluetoothState(isOn);
    }

    void ChangeBluetoothState(bool isOn)
    {
        Debug.Log("OnBluetoothStateChange:" + isOn);
        blueToothBtn.ChangeImage(isOn ? bluetoothImgs[1] : bluetoothImgs[0]);
    }

    #endregion

    #region "控制器相关逻辑"

    void GetControllerState()
    {
        // With no controller environment, the icon is left unchanged.
        if (Singleton<SDKEnvironment>.Instance.GetControllerEnvironment() == null)
        {
            return;
        }
        bool isConnect = Singleton<SDKEnvironment>.Instance.GetControllerEnvironment().GetControllerConnectionState();
        Debug.Log("GetControllerState:" + isConnect);
        ChangeControllerState(isConnect);
    }

    void ChangeControllerState(bool isConnect)
    {
        controllerBtn.ChangeImage(isConnect ? controllerImgs[1] : controllerImgs[0]);
    }

    /// <summary>
    /// The passed flag is ignored and the state is read again.
    /// </summary>
    void OnControllerStateChange(bool isConenct)
    {
        GetControllerState();
    }

    private void OnApplicationPause(bool pause)
    {
        // On resume, the controller icon is refreshed, since its state may have changed while the
        // app was paused.
        if (pause==false)
        {
            GetControllerState();
        }
    }

    #endregion

    void OnBluetoothChange(bool isOn)
    {        
        // Ignores the flag and reads the current state.
        GetBluetoothState();
    }

    void OnWifiChange(bool isConnect)
    {
        if (isConnect == false)
        {
            // The toast says Wi-Fi is disconnected; the other branch shows a connected toast and
            // redraws the signal icon.
            Singleton<WindowManager>.Instance.ShowToast("wifi已断开", 2);
            ChangeNoWifi();
        }
        else
        {
            Singleton<WindowManager>.Instance.ShowToast("Wifi已连接", 2);
            ChangeConnectWifi();
        }
    }

    void OnChangeRssi(int value)
    {
        ChangeWifiRssi(value);
    }

    #region "点击设置/按钮 回调"

    void OnWifiButtonClick()
    {
        settingsBusiness.ShowWifiSettings();
    }

    void OnBluetoothButtonClick()
    {
        settingsBusiness.ShowBluetoothSettings();
    }

    void OnControllerButtonClick()
    {
        settingsBusiness.ShowControllerSettings();
    }

    void OnTVScreeningButtonClick()
    {
        settingsBusiness.ShowTVScreeningSettings();
    }

    void OnSettingsButtonClick()
    {
        settingsBusiness.ShowSettings();
    }
    #endregion

    void OnBatteryInfo(string action, int level, int status)
    {
        // Only the level is used; action and status are ignored.
        batteryBtn.SetBatteryLevel(level);
    }
}
