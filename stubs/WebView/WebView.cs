// Stand-in for the web view plug-ins (WebViewObject, UniWebView, UniWebViewEdgeInsets). There is
// no browser here: WebViewObject records the page it was asked to load and prints
// it when shown or hidden.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    string url;

    public void Init(Action<string> cb, bool transparent, string ua, Action<string> err, Action<string> ld, bool enableWKWebView) { }

    public void SetMargins(int left, int top, int right, int bottom) { }

    public void SetVisibility(bool v)
    {
        Console.WriteLine("web view " + (v ? "shown" : "hidden") + (url == null ? "" : ": " + url));
    }

    public void LoadURLWithData(string u) => url = u;
}

public class UniWebView : MonoBehaviour { }

public class UniWebViewEdgeInsets { }
