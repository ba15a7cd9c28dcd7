/*
 * Shows the info panel for a live program that has not started, or a no-data placeholder when
 * there is no program. Assigning Data runs SetData. SetData first runs Init, which caches
 * LivingBusiness once and re-initialises the controller on every call. It then copies the
 * countdown visibility flag from the card-board UI manager and shows either the controller or the
 * placeholder.
 */
using WelvoZa;
using UnityEngine;
using UnityEngine.UI;

public class LivingUnStartInfoUIManager : MonoBehaviour
{
    public LivingUnStartInfoUIController livingUnStartInfoUIController;
    private LivingBusiness livingBusiness;
    public GameObject noData;
    private bool showTime = false;

    public bool ShowTime
    {
        get { return showTime; }
        set { showTime = value; }
    }
    private PendantProgramModel _data;

    public PendantProgramModel Data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
            SetData(_data);
        }
    }

    public void Init()
    {
        if (livingBusiness == null)
        {
            livingBusiness = IxvoRa.Class.Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        }
        livingUnStartInfoUIController.Init();
    }

    public void SetData(PendantProgramModel liveData)
    {
        Init();
        noData.SetActive(false);
        livingUnStartInfoUIController.isShowTime = VideoWindowManager.Instance.CardBoardUIManager.ShowRightTime;
        // The controller is hidden first so it only shows again once real data is applied below.
        livingUnStartInfoUIController.gameObject.SetActive(false);
        if (liveData == null)
        {
            noData.SetActive(true);
            livingUnStartInfoUIController.gameObject.SetActive(false);
            // With no data, the controller's finish callback is set to deactivate and destroy this
            // whole object. It is assigned only in this branch.
            livingUnStartInfoUIController.OnTimeFinished = () =>
            {
                gameObject.SetActive(false);
                Destroy(gameObject);
            };
            return;
        }
        noData.SetActive(false);
        livingUnStartInfoUIController.gameObject.SetActive(true);
        SetLivingUnStartInfoData(liveData);
    }

    public void SetLivingUnStartInfoData(PendantProgramModel data)
    {
        livingUnStartInfoUIController.SetLivingUnStartData(data);
    }

    /// <summary>
    /// 是否显示
    /// </summary>
    /// <param name="isShow"></param>
    public void IsShowPage(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}
