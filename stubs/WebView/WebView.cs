// Stand-in for the web view plug-ins (WebViewObject, UniWebView, UniWebViewEdgeInsets). There is
// no browser here: WebViewObject records the page it was asked to load and whether it is visible,
// and prints both.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string url { get; private set; }
    public bool visible { get; private set; }

    public void Init(Action<string> cb, bool transparent, string ua, Action<string> err, Action<string> ld, bool enableWKWebView) { }

    public void SetMargins(int left, int top, int right, int bottom) { }

    public void SetVisibility(bool v)
    {
        visible = v;
        Console.WriteLine("web view " + (v ? "shown" : "hidden") + (url == null ? "" : ": " + url));
    }

    public void LoadURLWithData(string u) => url = u;
}

public class UniWebView : MonoBehaviour { }

public class UniWebViewEdgeInsets { }
