/*
 * Runs a first-run guide on the splash screen around the raldavio character. CanOpenGuideOperation
 * checks a PlayerPrefs key. On first run it stops the character and splash screen from taking
 * clicks, and if the network is reachable it opens guide mode and slides the guide and skip
 * buttons in. It writes the key even when offline, so the guide is offered once. On later runs it
 * restores the button group and allows splash clicks again. Losing Wi-Fi, or starting with no
 * network, resets the character to its default state.
 */
using WelvoZa.NetWork;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UserGuideManager : SingletonSuperMono<UserGuideManager>
{
    public GameObject GuaideButtonObj;
    public GameObject GuideUIObj;
    public RaldaVioTalkDialogTalkAnimation UIObjTalkText;
    
    private const string GuideKey = "GuideKey";
    private const string keyValue = "GuideValue";
    
    public Button GuideButton;
    public Button skipButton;
    public RaldaVioManager raldavioManager;
    private Sequence sequence;
    private Image GuideButtonImg;
    private Image SkipButtonImg;
    private void Start()
    {
        NotificationCenter.Instance.AddObsever("Changed_state_wifi_PBRequest",OnWifiChangeCallback);

        GuideButtonImg = GuideButton.GetComponent<UnityEngine.UI.Image>();
        // Taps only register where the image alpha is at least 0.1, so transparent areas of the
        // buttons ignore clicks.
        GuideButtonImg.alphaHitTestMinimumThreshold = 0.1f;
        SkipButtonImg = skipButton.GetComponent<UnityEngine.UI.Image>();
        SkipButtonImg.alphaHitTestMinimumThreshold = 0.1f;
        GuideButton.onClick.AddListener((()  =>
        {
            raldavioManager.SetAnimatorBool(raldavioParam.guideRotate.ToString(),1f);
            GuideUIObj.SetActive(true);
            raldavioManager.talkDialogAnimation.CloseRaldaVioTalkDialog();
            GuaideButtonObj.SetActive(false);
            GuideBtnGroupExit();
        }));

        skipButton.onClick.AddListener(() =>
        {
            raldavioManager.OnCloseRaldavio();
            GuaideButtonObj.SetActive(false);
            ResetRaldavioButtonGroup();
        });

        // Hides the guide UI when RaldavioEvent raises UpdownGuideOverAction.
        raldavioManager.RaldavioEvent.UpdownGuideOverAction += () =>
        {
            GuideUIObj.SetActive(false);
        };
        
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SetRaldavioDefault();
        }
    }

    public void CanOpenGuideOperation()
    {
        if (IsNeedGuide())
        {
            raldavioManager.raldavioCanClick = false;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                raldavioManager.OnOpenRaldavio(raldavioplaymode.guide,LocalizationTextManager.GetInstance().Get("8"));
                GuaideButtonObj.SetActive(true);
                 GuideBtnGroupEnter();
            }
            SetGuideKey();
            // The character's return-to-start event also slides the buttons out.
            // ResetRaldavioButtonGroup removes this subscription.
            raldavioManager.raldavioBackStartAction += GuideBtnGroupExit;
            gameObject.GetComponent<SplashMovieLogicManager>().canSplashClick = false;
        }
        else
        {
            ResetRaldavioButtonGroup();
            gameObject.GetComponent<SplashMovieLogicManager>().canSplashClick = true; 
        }
    }

    private void GuideBtnGroupEnter()
    {
        // A running sequence is jumped to its end state first, so the new tween starts from
        // settled positions and alpha.
        if (sequence != null && !sequence.IsComplete())
        {
            sequence.Complete();
            sequence = null;
        }
        sequence = DOTween.Sequence();
        // Moves the guide button to x = 321 over 0.24 s while fading it in over 0.14 s. After that
        // move, the skip button goes to x = 321 over 0.34 s with the same fade. Each button is not
        // interactable while its own fade runs.
        sequence.Append(((RectTransform)GuideButton.transform).DOAnchorPosX( 321,240f/1000).SetEase(Ease.InOutQuad))
        .Join(GuideButtonImg.DOFade(1f, 140f/1000).SetEase(Ease.InOutQuad).OnStart(()=>
        {
            GuideButton.interactable = false;
        }).OnComplete((() =>
        {
            GuideButton.interactable = true;
        }))).Append(((RectTransform)skipButton.transform).DOAnchorPosX(321, 340f/1000).SetEase(Ease.InOutQuad)).Join(SkipButtonImg.DOFade(1f, 140f/1000).SetEase(Ease.InOutQuad).OnStart(()=>
        {
            skipButton.interactable = false;
        }).OnComplete((() =>
        {
            skipButton.interactable = true;
        })));
    }

    private void GuideBtnGroupExit()
    {
        if (sequence != null && !sequence.IsComplete())
        {
            sequence.Complete();
            sequence = null;
        }
        sequence = DOTween.Sequence();
        // Mirrors the enter sequence: both buttons go to x = 771 and fade to fully transparent,
        // using the same timings.
        sequence.Append(((RectTransform)GuideButton.transform).DOAnchorPosX(771,240f/1000).SetEase(Ease.InOutQuad))
            .Join(GuideButtonImg.DOFade(0f, 140f/1000).SetEase(Ease.InOutQuad).OnStart(()=>
            {
                GuideButton.interactable = false;
            }).OnComplete((() =>
            {
                GuideButton.interactable = true;
            }))).Append(((RectTransform)skipButton.transform).DOAnchorPosX(771, 340f/1000).SetEase(Ease.InOutQuad)).Join(SkipButtonImg.DOFade(0f, 140f/1000).SetEase(Ease.InOutQuad).OnStart(()=>
            {
                skipButton.interactable = false;
            }).OnComplete((() =>
            {
                skipButton.interactable = true;
            })));
    }
    
    bool IsNeedGuide()
    {
        // Only the key's presence is checked and any stored value counts. After SetGuideKey's
        // first call, later launches skip the guide.
        return !PlayerPrefs.HasKey(GuideKey);
    }

    void SetGuideKey()
    {
        PlayerPrefs.SetString(GuideKey,keyValue);
    }

    void OnWifiChangeCallback(AbstractNotificationMessage handler)
    {
        // When the message's value is 0, resets the character and hides the guide UI.
        if ((handler as WiFiChangedMessage).value == 0)
        {
            SetRaldavioDefault();
            GuideUIObj.SetActive(false);
        }
    }

    void SetRaldavioDefault()
    {
        raldavioManager.SetRaldavioPosDefault();

        raldavioManager.raldavioCanClick = true;
        SingletonSuperMono<AudioManager>.Instance.StopPlay();
        raldavioManager.talkDialogAnimation.CloseRaldaVioTalkDialog();
        GuaideButtonObj.SetActive(false);
        ResetRaldavioButtonGroup();
    }

    /// <summary>
    /// Removing a handler that was never added has no effect in C#, so this runs correctly whether
    /// or not the guide subscribed GuideBtnGroupExit.
    /// </summary>
    public void ResetRaldavioButtonGroup()
    {
        raldavioManager.raldavioBackStartAction -= GuideBtnGroupExit;
        gameObject.GetComponent<SplashMovieLogicManager>().SetRaldavioButtonGroupAction();
    }

    private void OnDestroy()
    {
        raldavioManager.RaldavioEvent.UpdownGuideOverAction -= () =>
        {
            GuideUIObj.SetActive(false);
        };

        if (SingletonSuperMono<NotificationCenter>.Instance != null)
        {
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("Changed_state_wifi_PBRequest", OnWifiChangeCallback);
        }
    }
}
