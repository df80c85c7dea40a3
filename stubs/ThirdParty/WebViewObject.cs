// Stand-in for the unity-webview plug-in's WebViewObject: holds the page and its callback; prints when shown or hidden.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private Action<string> callback;
    private string url;
    private bool shown;

    public void Init(Action<string> cb)
    {
        callback = cb;
    }

    public void LoadURL(string url)
    {
        this.url = url;
    }

    public void LoadURLWithData(string url)
    {
        this.url = url;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
    }

    public void SetVisibility(bool v)
    {
        if (v && url != null && !shown)
        {
            shown = true;
            Engine.Print("web: " + url + " shown");
        }
        else if (!v && shown)
        {
            shown = false;
            Engine.Print("web: " + url + " hidden");
        }
    }
}
