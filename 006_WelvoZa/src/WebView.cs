/*
 * Shows a titled web page while the object is enabled. Each enable creates a UniWebView from the
 * prefab, loads url and places the view below a 260-pixel top strip. Each disable destroys that
 * view and clears url and titleName, so both must be set again before the next enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class WebView : MonoBehaviour
{
    public string  url;
    public string  titleName;

    public Button  backBtn;
    public Text    titleText;
    public GameObject uniWebViewPrefab;
    
    private UniWebView uniWebView;
    
    void Start()
    {
        backBtn.onClick.AddListener(OnClickBackButton);
    }

    private void OnEnable()
    {
        titleText.text = titleName;
        uniWebView = Instantiate(uniWebViewPrefab).GetComponent<UniWebView>();
        uniWebView.Load(url);
        // The view starts 260 pixels from the top and fills the rest of the screen.
        uniWebView.Frame = new Rect(0,260,Screen.width,Screen.height - 260);
        uniWebView.Show();
        uniWebView.OnKeyCodeReceived += OnKeyCodeReceived;
    }
    
    private void OnDisable()
    {
        url = string.Empty;
        titleName = string.Empty;
        titleText.text = "";
        
        
        if (uniWebView != null)
        {
            uniWebView.OnKeyCodeReceived -= OnKeyCodeReceived;
            Destroy(uniWebView.gameObject);
        }
    }
    

    private void OnClickBackButton()
    {
        // Disabling the object runs OnDisable, which destroys the web view.
        gameObject.SetActive(false);
    }
    
    private void OnKeyCodeReceived(UniWebView webView, int keyCode)
    {
        // For key code 4 with no page history the window closes; otherwise this handler does
        // nothing.
        if (keyCode == 4)
        {
            if (!webView.CanGoBack)
            {
                OnClickBackButton();
            }
        }
    }
}
