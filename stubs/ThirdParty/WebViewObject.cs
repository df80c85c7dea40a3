// Stand-in for the unity-webview plug-in's WebViewObject: holds the page, margins and visibility; prints when shown.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private Action<string> callback;
    private string url;
    private bool visible;
    private bool shown;
    private int marginLeft, marginTop, marginRight, marginBottom;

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
        marginLeft = left;
        marginTop = top;
        marginRight = right;
        marginBottom = bottom;
    }

    public void SetVisibility(bool v)
    {
        visible = v;
        if (visible && url != null && !shown)
        {
            shown = true;
            Engine.Print("web: " + url + " shown");
        }
        else if (!visible && shown)
        {
            shown = false;
            Engine.Print("web: " + url + " hidden");
        }
    }
}
