// Stand-in for UniWebView: the web view holds the url, frame and visibility it is given; it loads and draws
// nothing, has no history (CanGoBack is false) and raises no event by itself.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void KeyCodeReceivedDelegate(UniWebView webView, int keyCode);
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);

    public event KeyCodeReceivedDelegate OnKeyCodeReceived;
    public event PageFinishedDelegate OnPageFinished;

    public string Url { get; private set; }
    public Rect Frame { get; set; }
    public RectTransform ReferenceRectTransform { get; set; }
    public bool IsShowing { get; private set; }
    public bool CanGoBack => false;
    public bool CanGoForward => false;

    public void Load(string url, bool skipEncoding = false, string readAccessURL = null) => Url = url;
    public void Reload() { }
    public void Stop() { }
    public void GoBack() { }
    public void GoForward() { }
    public bool Show(bool fade = false, float duration = 0.4f, Action completionHandler = null) { IsShowing = true; completionHandler?.Invoke(); return true; }
    public bool Hide(bool fade = false, float duration = 0.4f, Action completionHandler = null) { IsShowing = false; completionHandler?.Invoke(); return true; }
    public void UpdateFrame() { }
    public void CleanCache() { }
}
