/*
 * Plays a splash frame animation and then runs a first-launch consent flow before removing itself.
 * Awake wires the protocol and permission buttons, picks the background and logo placement for the
 * screen, blocks page movement, and starts LoadAnimation, which cycles frames at 13 per second
 * until the last frame shows. Movement is then allowed again; if the ProtocolInti key is already
 * stored the object is destroyed, otherwise the protocol panel opens. Enter with the toggle on, or
 * Continue, opens the Android permission panel, and either permission choice stores ProtocolInti
 * and destroys the object; OnDestroy then reports consent and invokes LogoDone.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SplashAnimation : MonoBehaviour
{
    /// <summary>
    /// At 13 frames per second each frame is shown for about 0.077 s.
    /// </summary>
    private float fps = 13;
    public Sprite[]   texList;
    public Image    ImageTex;
    
    public Image     texBG;
    
    public Sprite nornaml_sp;
    
    public Sprite normal_sp_android;

    public Sprite large_sp;

    /// <summary>
    /// True while no LoadAnimation coroutine is running; StartLoadingAnimation starts one only in
    /// that state.
    /// </summary>
    private bool _CoroutineDone = true;

    /// <summary>
    /// Invoked from OnDestroy, however the object comes to be destroyed.
    /// </summary>
    public Action LogoDone;

    [Header("协议界面")] 
    public GameObject ProtocolPanel;
    
    [Header("安卓权限")] 
    public GameObject AndroidRoot;

    [Header("简介绍")] 
    public GameObject MaskBgJ;

    [Header("详介绍")] 
    public GameObject ProtocolBgS;

    
    public GameObject LormeroUserProtocolTitle;
    
    public GameObject LormeroUserProtocolScrollView;
    
    public GameObject LormeroPrivacyProtocolTitle;
    
    public GameObject LormeroPrivacyProtocolScrollView;
    
    [Header("示例用户协议简")] 
    public GameObject LormeroUserProtocolJ;

    public Button   LormeroUserProtocolButton;

    public Button   LormeroUserProtocolButtonJ;
    
    [Header("示例隐私权政策")] 
    public GameObject LormeroPrivacyProtocolJ;

    public Button   LormeroPrivacyProtocolButton;

    public Button   LormeroPrivacyProtocolButtonJ;


    
    [Header("返回简洁介绍")] 
    public Button BackProtocolButton;


    [Header("继续")] 
    public Button ConitnueButton;
    
    [Header("同意获取安卓权限")] 
    public Button GetAndroidRootButton;

    [Header("暂时不获取安卓权限")] 
    public Button NoGetAndroidRootButton;

    [Header("同意协议BG")] 
    public Sprite EnterAgreeBg;
    
    [Header("不同意协议BG")] 
    public Sprite EnterUnAgreeBg;

    public Button EnterButton;
    
    public Toggle ProtocolTogle;
    /// <summary>
    /// Shown or hidden to match the toggle by the listener set in Awake.
    /// </summary>
    public GameObject ProtocolTogleIsOn;

    private UnityEngine.UI.ScrollRect LormeroUserProtocolScrollViewSr;

    private UnityEngine.UI.ScrollRect LormeroPrivacyProtocolScrollViewSr;

    /// <summary>
    /// Seeded in Awake from the scrollbar handle's anchored Y; after that it holds the last
    /// vertical scroll value seen, so events with an unchanged Y are ignored.
    /// </summary>
    private float LormeroUserProtocolScrollViewHandle = 0f;

    private float LormeroPrivacyProtocolScrollViewHandle = 0f;
    /// <summary>
    /// PlayerPrefs key whose presence means the consent flow has finished; only its presence is
    /// checked, never its stored value.
    /// </summary>
    private const string ProtocolInti = "ProtocolInti";

    /// <summary>
    /// One hide timer shared by both scroll views; each new scroll stops it and starts another, so
    /// only the view that scrolled last has its bar hidden when the timer ends.
    /// </summary>
    private Coroutine m_delayHideHandle;

    void Awake()
    {
        //强制关闭vr模式
        PlayerPrefs.SetInt(VRmodeOpen, 0);
        // Consent stays false until this object is destroyed; OnDestroy sets it to true once ProtocolInti is recorded.
        MGVRAndroidRouter.SetAgreeProtocol(false);

        EnterButton.onClick.AddListener(EnterScence);
        LormeroUserProtocolButton.onClick.AddListener(ShowLormeroUserProtocolS);
        // The full-text and short-form buttons open the same page.
        LormeroUserProtocolButtonJ.onClick.AddListener(ShowLormeroUserProtocolS);
        
        LormeroPrivacyProtocolButton.onClick.AddListener(ShowLormeroPrivacyProtocolS);
        LormeroPrivacyProtocolButtonJ.onClick.AddListener(ShowLormeroPrivacyProtocolS);
        
        ConitnueButton.onClick.AddListener(Conitnue);
        GetAndroidRootButton.onClick.AddListener(GetAndroidRoot);
        NoGetAndroidRootButton.onClick.AddListener(NoGetAndroidRoot);
        BackProtocolButton.onClick.AddListener(BackToShowJ);

        // The sprite only mirrors the toggle; EnterScence reads ProtocolTogle.isOn itself to
        // decide whether to go on.
        ProtocolTogle.onValueChanged.AddListener((bool ison) =>
        {
            if (ison)
            {
                ProtocolTogleIsOn.SetActive(true);
                EnterButton.GetComponent<Image>().sprite = EnterAgreeBg;
            }
            else
            {
                ProtocolTogleIsOn.SetActive(false);
                EnterButton.GetComponent<Image>().sprite = EnterUnAgreeBg;
            }
        });

  
        // Only an exact match on both width and height selects large_sp.
        if (Screen.width == 1242 && Screen.height == 2208)
        {
            texBG.sprite = large_sp;
        }
        else
        {
            texBG.sprite = normal_sp_android;

        }
        // The logo sits 35 units higher on screens Helper reports as full screen: 185 against 150.
        if (Helper.IsFullScreen())
        {
            ImageTex.transform.localPosition = new Vector3(0.0f, 185, 0.0f);
        }
        else
        {
            ImageTex.transform.localPosition = new Vector3(0.0f, 150, 0.0f);
        }
        
        // Page movement stays off until the splash finishes.
        IxvoRa.Class.Singleton<PilotPageControllerBusiness>.Instance.canMove = false;
        // The stop test compares sprite names, so it turns true once LoadAnimation shows the last
        // frame of texList; the callback then takes the same destroy-or-show branch as the early
        // path in StartLoadingAnimation.
        this.StartLoadingAnimation(() => { return ImageTex.sprite.name == texList[texList.Length - 1].name; }, () =>
        {
            IxvoRa.Class.Singleton<PilotPageControllerBusiness>.Instance.canMove = true;
            // Marks the splash as played, so a later StartLoadingAnimation call applies the
            // outcome at once.
            ApplicationInit.isPlayedSplash = true;
            if(PlayerPrefs.HasKey(ProtocolInti) == true)
            {
                Destroy(this.gameObject);
            }
            else
            {
                ProtocolPanel.SetActive(true);
            }
        });

        LormeroUserProtocolScrollViewSr = LormeroUserProtocolScrollView.GetComponent<UnityEngine.UI.ScrollRect>();
        LormeroUserProtocolScrollViewHandle = LormeroUserProtocolScrollViewSr.verticalScrollbar.targetGraphic.rectTransform.anchoredPosition.y;
        LormeroUserProtocolScrollViewSr.onValueChanged.AddListener(WhenLormeroUserProtocolScrollViewDrag);
        
        LormeroPrivacyProtocolScrollViewSr = LormeroPrivacyProtocolScrollView.GetComponent<UnityEngine.UI.ScrollRect>();
        LormeroPrivacyProtocolScrollViewHandle = LormeroPrivacyProtocolScrollViewSr.verticalScrollbar.targetGraphic.rectTransform.anchoredPosition.y;
        LormeroPrivacyProtocolScrollViewSr.onValueChanged.AddListener(WhenLormeroPrivacyProtocolScrollViewDrag);
    }

    private void WhenLormeroUserProtocolScrollViewDrag(Vector2 value)
    {
        // Exact float comparison: any vertical change shows the bar, while horizontal-only changes
        // are ignored.
        if (LormeroUserProtocolScrollViewHandle == value.y)
        {
            return;
        }

        LormeroUserProtocolScrollViewSr.verticalScrollbar.GetComponent<Image>().enabled = true;
        LormeroUserProtocolScrollViewSr.verticalScrollbar.targetGraphic.GetComponent<Image>().enabled = true;
        // Sets the shared countdown that DelayCheck consumes; the privacy view uses 0.5f instead.
        appearTime = 1f;
        LormeroUserProtocolScrollViewHandle = value.y;
        
        if (m_delayHideHandle != null)
        {
            StopCoroutine(m_delayHideHandle);
        }
        // Type 0 makes DelayCheck hide the user agreement view's bar.
        m_delayHideHandle = StartCoroutine(DelayCheck(0));
    }
    
    private void WhenLormeroPrivacyProtocolScrollViewDrag(Vector2 value)
    {
        if (LormeroPrivacyProtocolScrollViewHandle == value.y)
        {
            return;
        }

        Debug.LogError("显示scrollbar");
        LormeroPrivacyProtocolScrollViewSr.verticalScrollbar.GetComponent<Image>().enabled = true;
        LormeroPrivacyProtocolScrollViewSr.verticalScrollbar.targetGraphic.GetComponent<Image>().enabled = true;
        appearTime = 0.5f;
        LormeroPrivacyProtocolScrollViewHandle = value.y;
        
        if (m_delayHideHandle != null)
        {
            StopCoroutine(m_delayHideHandle);
        }
        // Type 1 makes DelayCheck hide the privacy view's bar.
        m_delayHideHandle = StartCoroutine(DelayCheck(1));
    }

    private float appearTime = 0.1f;

    private IEnumerator DelayCheck(int type = 0)
    {
        // appearTime drops by 0.1 after each 0.01 s wait, so 1f needs about ten waits and 0.5f
        // about five. Each WaitForSeconds lasts at least one frame, so the real time depends on
        // the frame rate.
        while (appearTime > 0f)
        {
            yield return new WaitForSeconds(0.01f);
            appearTime -= 0.1f;
        }

        // Any type other than 0 hides the privacy view's bar.
        if (type == 0)
        {
            LormeroUserProtocolScrollViewSr.verticalScrollbar.GetComponent<Image>().enabled = false;
            LormeroUserProtocolScrollViewSr.verticalScrollbar.targetGraphic.GetComponent<Image>().enabled = false;
        }
        else
        {
            LormeroPrivacyProtocolScrollViewSr.verticalScrollbar.GetComponent<Image>().enabled = false;
            LormeroPrivacyProtocolScrollViewSr.verticalScrollbar.targetGraphic.GetComponent<Image>().enabled = false;
        }

        // Cleared so the next scroll does not try to stop a coroutine that has already finished.
        m_delayHideHandle = null;
    }

    /// <summary>
    /// LoadAnimation polls stopReason every frame and runs stopCallback once, as soon as it returns
    /// true.
    /// </summary>
    public void StartLoadingAnimation(Func<bool> stopReason, Action stopCallback)
    {
        // Once the splash has played, the outcome is applied at once: the object is destroyed or
        // the protocol panel is shown. Execution still falls through to the running check below.
        if (ApplicationInit.isPlayedSplash)
        {
             IxvoRa.Class.Singleton<PilotPageControllerBusiness>.Instance.canMove = true; 
            if(PlayerPrefs.HasKey(ProtocolInti) == true)
            {
                Destroy(this.gameObject);
            }
            else
            {
                ProtocolPanel.SetActive(true);
            }
        }
        // A call while the animation runs is ignored, and the first stop test and callback are
        // kept.
        if (!_CoroutineDone) return;
        _StopReason   = stopReason;
        _StopCallback = stopCallback;
        StartCoroutine(LoadAnimation());
    }

    /// <summary>
    /// Declared as events but assigned with =, so each call replaces the handlers instead of adding
    /// to them.
    /// </summary>
    private event Func<bool> _StopReason;

    private event Action     _StopCallback;

    private IEnumerator LoadAnimation()
    {
        _CoroutineDone = false;
        float time = 0.0f;
        int _picCount = texList.Length;
        int lastIndex = -1;
        while (true)
        {
            time += Time.deltaTime;
            // The index comes from total elapsed time and wraps with modulo: after 1 s at 13 fps
            // with 10 frames, 13 % 10 gives frame 3. Frames are skipped when a frame takes longer
            // than 1/fps, and an empty texList makes % 0 throw.
            int index = (int)(fps * time) % _picCount;
            
            if (index != lastIndex)
            {
                ImageTex.sprite = texList[index];
            }
            lastIndex = index;

            // Checked after the sprite is set, so a name-based test sees the frame just shown.
            if (_StopReason())
            {
                // The loop ends even when no callback is set.
                if (null == _StopCallback) break;
                _StopCallback();
                break;
            }

            yield return null;
        }

        _CoroutineDone = true;
    }


    private void OnDestroy()
    {
        // Runs for every way this object is destroyed; consent is reported as given only when
        // ProtocolInti has been recorded.
        if (PlayerPrefs.HasKey(ProtocolInti))
        {
            MGVRAndroidRouter.SetAgreeProtocol(true);
            MGVRAndroidRouter.SetAgentEngine();
        }
        if (LogoDone != null)
        {
            LogoDone();
        }

        if (ImageTex != null)
        {
            ImageTex = null;
        }
        StopAllCoroutines();
    }
    
    /// <summary>
    /// PlayerPrefs key for the date text written when the user proceeds to the permission panel.
    /// </summary>
    private const string AGREEMENT_VERSION_KEY = "AGREEMENT_VERSION_KEY";


   

    private void EnterScence()
    {
        
        Debug.Log("点击进入按钮");
        // With the toggle off, the click only logs and nothing is stored.
        if (ProtocolTogle.isOn)
        {
            AndroidRoot.SetActive(true);

            // Stores the current local date as an eight-digit year-month-day string;
            // PlayerPrefs.Save writes it to disk at once.
            string version = DateTime.Now.ToString("yyyyMMdd");
            PlayerPrefs.SetString(AGREEMENT_VERSION_KEY, version);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Switches the short-form view to the user agreement and hides the privacy text and its
    /// button.
    /// </summary>
    private void ShowLormeroUserProtocolJ()
    {
        LormeroUserProtocolJ.SetActive(true);
        LormeroUserProtocolButtonJ.gameObject.SetActive(true);
        
        LormeroPrivacyProtocolJ.SetActive(false);
        LormeroPrivacyProtocolButtonJ.gameObject.SetActive(false);
    }


    private void ShowLormeroPrivacyProtocolJ()
    {
        LormeroUserProtocolJ.SetActive(false);
        LormeroUserProtocolButtonJ.gameObject.SetActive(false);
        
        LormeroPrivacyProtocolJ.SetActive(true);
        LormeroPrivacyProtocolButtonJ.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Created on the first protocol page request and reused for both pages afterwards.
    /// </summary>
    private WebViewWindow webWindow;

    private const string VRmodeOpen = "VRmodeOpen";
    private const string agreementURL = "https://passport.example/portal/appprotocol?sourceid=YOUR_SOURCE_ID";
    private const string privacyURL = "https://passport.example/portal/privacy/appprotocol?sourceid=YOUR_SOURCE_ID";
    private void ShowLormeroUserProtocolS()
    {
        // The first request goes through the router, then takes WindowManager's current window as
        // the web window. It is reparented under this object's root transform, reset to identity,
        // and stretched to fill it with zero offsets.
        if (webWindow == null)
        {
            MGVRRouter.PushToWebView(agreementURL, "示例用户服务协议");
            webWindow = IxvoRa.Class.Singleton<WindowManager>.Instance.GetCurrentWindow() as WebViewWindow;
            webWindow.transform.SetParent(transform.root);
            webWindow.transform.localRotation = Quaternion.identity;
            webWindow.transform.localPosition = Vector3.zero;
            webWindow.transform.localScale = Vector3.one;

            RectTransform rect = webWindow.GetComponent<RectTransform>();
            rect.offsetMax = Vector2.zero;
            rect.offsetMin = Vector2.zero;
        }
        else
        {
            // Later requests reuse the window: the title and url keys in the bundle pick the page,
            // and Show displays it.
            Bundle bundle = new Bundle();
            bundle.PutString("title", "示例用户服务协议");
            bundle.PutString("url", agreementURL);
            
            webWindow.param = bundle;
            webWindow.Show();
        }
    }
    
    private void ShowLormeroPrivacyProtocolS()
    {
        
        // Same flow as the user agreement and the same shared webWindow, so whichever page is
        // opened first creates it.
        if (webWindow == null)
        {
            MGVRRouter.PushToWebView(privacyURL, "示例隐私权政策");
            webWindow = IxvoRa.Class.Singleton<WindowManager>.Instance.GetCurrentWindow() as WebViewWindow;
            webWindow.transform.SetParent(transform.root);
            webWindow.transform.localRotation = Quaternion.identity;
            webWindow.transform.localPosition = Vector3.zero;
            webWindow.transform.localScale = Vector3.one;

            RectTransform rect = webWindow.GetComponent<RectTransform>();
            rect.offsetMax = Vector2.zero;
            rect.offsetMin = Vector2.zero;
        }
        else
        {
            Bundle bundle = new Bundle();
            bundle.PutString("title", "示例隐私权政策");
            bundle.PutString("url", privacyURL);
            
            webWindow.param = bundle;
            webWindow.Show();
        }
    }

    private void BackToShowJ()
    {
        // Only hides the detailed view; the short view is left as it is.
        ProtocolBgS.SetActive(false);
    }

    private void Conitnue()
    {
        // Unlike EnterScence, this does not check the toggle before showing the permission panel
        // and storing the date.
        AndroidRoot.SetActive(true);

        string version = DateTime.Now.ToString("yyyyMMdd");
        PlayerPrefs.SetString(AGREEMENT_VERSION_KEY, version);
        PlayerPrefs.Save();
    }
    
    
    
    private void GetAndroidRoot()
    {
        // ProtocolInti is stored before Destroy, so OnDestroy, which runs after the deferred
        // destroy, reports consent.
        MGVRAndroidRouter.accessPermission();
        PlayerPrefs.SetString(ProtocolInti, "Inited");

        Destroy(this.gameObject);
    }

    private void NoGetAndroidRoot()
    {
        // Stored first for the same reason as in GetAndroidRoot, so OnDestroy sees the key.
        PlayerPrefs.SetString(ProtocolInti, "Inited");

        // Hides this object's image and the child found by the name ProtocolPanel at once;
        // CloseWindow then destroys the object.
        this.GetComponent<Image>().enabled = false;
        UiTools.getTransformRecursively(transform, "ProtocolPanel").gameObject.SetActive(false);
        
        StartCoroutine(CloseWindow());
    }

    IEnumerator CloseWindow()
    {
        // Destroy waits for the end of the current frame.
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }
}
