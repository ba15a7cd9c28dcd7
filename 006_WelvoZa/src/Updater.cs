using System;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;
using WelvoZa;

/// <summary>
/// Asks the server whether a newer app version exists and offers it: a forced update can only be
/// accepted, any other can be declined (OnCancleUpdate).
/// </summary>
public static class Updater
{
    /// <summary>
    /// Raised when the user declines the offered update.
    /// </summary>
    public static event Action OnCancleUpdate;

    /// <summary>
    /// Whether the last check showed the update prompt.
    /// </summary>
    public static bool IsShowUpdateTps { get; private set; }

    /// <param name="isAuto">checked by the app itself (not asked by the user): a prompt the server
    /// marks as not to pop up is then skipped</param>
    /// <param name="showLatestTips">tell the user when the app is already the latest</param>
    /// <param name="callback">gets whether a newer version exists</param>
    public static void CheckUpdate(bool isAuto, bool showLatestTips = false, Action<bool> callback = null)
    {
        long currentVersion;
        long.TryParse(GlobalConstant.APP_VERSION_CODE, out currentVersion);
        MobileRequest.GetUpdateInfo(currentVersion.ToString(), model =>
        {
            bool hasUpdate = model != null && !model.latestVersion;
            bool force = hasUpdate && model.ForceUpdate(currentVersion);
            IsShowUpdateTps = hasUpdate && (force || !isAuto || model.popupPrompt);
            if (IsShowUpdateTps)
            {
                ShowUpdateDialog(model, force);
            }
            else if (!hasUpdate && showLatestTips)
            {
                Toast.Instance.ShowToast("已是最新版本", 2f);
            }
            callback?.Invoke(hasUpdate);
        }, error =>
        {
            MGPLogger.LogError("CheckUpdate failed: " + error?.Message);
            IsShowUpdateTps = false;
            callback?.Invoke(false);
        });
    }

    private static void ShowUpdateDialog(UpdateModel model, bool force)
    {
        string describe = string.IsNullOrEmpty(model.message) ? "发现新版本 " + model.version + "，是否更新？" : model.message;
        Action update = () =>
        {
            SingletonSuperMono<DialogManager>.Instance.HideDialog();
            Application.OpenURL(model.downloadUrl);
        };
        if (force)
        {
            SingletonSuperMono<DialogManager>.Instance.ShowDialogSingle(describe, update, "立即更新");
            return;
        }
        SingletonSuperMono<DialogManager>.Instance.ShowDialogDouble(describe, update, () =>
        {
            SingletonSuperMono<DialogManager>.Instance.HideDialog();
            OnCancleUpdate?.Invoke();
        }, "立即更新", "以后再说");
    }
}
