// Stand-in for the unity-webview plug-in's WebViewObject: a web view is a device, so this one only prints
// the page it is asked to load. No page runs, so the callback given to Init is never called and the
// margins and visibility have nothing to show.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public void Init(Action<string> cb)
	{
	}

	public void LoadURL(string url, string referer = null)
	{
		Debug.Log("[WebView] load " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
	}
}
