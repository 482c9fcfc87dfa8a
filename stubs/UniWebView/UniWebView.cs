// Replacement for UniWebView 2 (absent native web view plug-in): a plain stand-in with no view. Load
// raises OnLoadBegin, then fetches the page with WWW and raises OnLoadComplete: success for a file://
// or http(s) URL that WWW could fetch, failure with WWW's error (or for any other scheme) otherwise;
// an HTML string loads at once. Loaded URLs form the back/forward history. Show and Hide call their
// finish action when the transition is over (after duration when it fades or slides, else at once).
// While shown, the Android back key (Escape) raises OnReceivedKeyCode with 4, then, with
// backButtonEnable, goes back in the history or, with none left, closes: OnWebViewShouldClose is
// asked (no listener means yes) and the view is hidden and destroyed. URLs of a scheme added with
// AddUrlScheme are not pages and are not loaded. There is no script engine, cache, cookie store or
// drawing, so the members for those do nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void LoadBeginDelegate(UniWebView webView, string loadingUrl);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);

    public event LoadCompleteDelegate OnLoadComplete;
    public event LoadBeginDelegate OnLoadBegin;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event ReceivedKeyCodeDelegate OnReceivedKeyCode;

    const string DefaultUserAgent = "Mozilla/5.0 (Linux; Android) AppleWebKit/537.36 (KHTML, like Gecko) Mobile UniWebView";
    const int AndroidBackKey = 4;
    static string customUserAgent;

    public string url;
    public bool loadOnStart;
    public bool autoShowWhenLoadComplete;
    public bool toolBarShow;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
    public bool backButtonEnable = true;
    public bool bouncesEnable;
    public bool zoomEnable;
    public bool immersiveMode = true;

    float alphaValue = 1f;
    public float alpha { get { return alphaValue; } set { alphaValue = Mathf.Clamp01(value); } }
    public string currentUrl { get; private set; }
    public string userAgent { get; private set; }

    readonly List<string> history = new List<string>();
    readonly HashSet<string> schemes = new HashSet<string> { "uniwebview" };
    readonly Dictionary<string, string> headers = new Dictionary<string, string>();
    int historyIndex = -1;
    string html;
    bool shown;
    Coroutine loading;

    public static void SetUserAgent(string value) { customUserAgent = value; }
    public static void ResetUserAgent() { customUserAgent = null; }

    void Awake() { userAgent = customUserAgent ?? DefaultUserAgent; }

    void Start() { if (loadOnStart) Load(); }

    public void Load() { Load(url); }

    public void Load(string aUrl)
    {
        if (string.IsNullOrEmpty(aUrl)) return;
        int colon = aUrl.IndexOf(':');
        if (colon > 0 && schemes.Contains(aUrl.Substring(0, colon).ToLowerInvariant())) return;
        history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
        history.Add(aUrl);
        historyIndex = history.Count - 1;
        Navigate(aUrl, null);
    }

    public void LoadHTMLString(string htmlString, string baseUrl) { Navigate(baseUrl, htmlString ?? ""); }

    public void Reload() { if (currentUrl != null || html != null) Navigate(currentUrl, html); }

    public void Stop()
    {
        if (loading != null) StopCoroutine(loading);
        loading = null;
    }

    void Navigate(string target, string htmlString)
    {
        Stop();
        currentUrl = target;
        html = htmlString;
        if (OnLoadBegin != null) OnLoadBegin(this, target);
        loading = StartCoroutine(Fetch(target, htmlString != null));
    }

    // As with the native view, the page loads after the call that asked for it has returned.
    IEnumerator Fetch(string target, bool isHtml)
    {
        yield return null;
        string error = null;
        if (!isHtml && !Fetchable(target)) error = "Unsupported URL: " + target;
        else if (!isHtml)
        {
            var www = new WWW(target, null, new Dictionary<string, string>(headers));
            yield return www;
            error = www.error;
        }
        loading = null;
        if (OnLoadComplete != null) OnLoadComplete(this, error == null, error);
        if (error == null && autoShowWhenLoadComplete) Show();
    }

    static bool Fetchable(string target)
    {
        foreach (var scheme in new[] { "file://", "http://", "https://" })
            if (target.StartsWith(scheme, StringComparison.OrdinalIgnoreCase)) return true;
        return false;
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        shown = true;
        Transition(fade, direction, duration, finishAction);
    }

    public void Hide(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        shown = false;
        Transition(fade, direction, duration, finishAction);
    }

    void Transition(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
    {
        if (finishAction == null) return;
        if ((fade || direction != UniWebViewTransitionEdge.None) && duration > 0f) StartCoroutine(After(duration, finishAction));
        else finishAction();
    }

    static IEnumerator After(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    void Update()
    {
        if (!shown || !Input.GetKeyDown(KeyCode.Escape)) return;
        if (OnReceivedKeyCode != null) OnReceivedKeyCode(this, AndroidBackKey);
        if (!backButtonEnable) return;
        if (CanGoBack()) GoBack();
        else Close();
    }

    void Close()
    {
        bool close = true;
        if (OnWebViewShouldClose != null) close = OnWebViewShouldClose(this);
        if (!close) return;
        Hide();
        Destroy(this);
    }

    public bool CanGoBack() { return historyIndex > 0; }
    public bool CanGoForward() { return historyIndex < history.Count - 1; }
    public void GoBack() { if (CanGoBack()) Navigate(history[--historyIndex], null); }
    public void GoForward() { if (CanGoForward()) Navigate(history[++historyIndex], null); }

    public void AddUrlScheme(string scheme) { if (!string.IsNullOrEmpty(scheme)) schemes.Add(scheme.ToLowerInvariant()); }
    public void RemoveUrlScheme(string scheme) { if (scheme != null) schemes.Remove(scheme.ToLowerInvariant()); }

    // Sent with every page request; a null value removes the field.
    public void SetHeaderField(string key, string value)
    {
        if (string.IsNullOrEmpty(key)) return;
        if (value == null) headers.Remove(key);
        else headers[key] = value;
    }

    public void ShowToolBar(bool animate) { toolBarShow = true; }
    public void HideToolBar(bool animate) { toolBarShow = false; }

    public void EvaluatingJavaScript(string javaScript) { }
    public void AddJavaScript(string javaScript) { }
    public void CleanCache() { }
    public void CleanCookie(string key = null) { }
    public void SetBackgroundColor(Color color) { }
    public void SetShowSpinnerWhenLoading(bool show) { }
    public void SetSpinnerLabelText(string text) { }
    public void SetUseWideViewPort(bool use) { }
    public void AddPermissionRequestTrustSite(string url) { }
}
