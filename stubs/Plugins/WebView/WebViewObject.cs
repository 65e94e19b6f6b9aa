// Stand-in for the unity-webview plug-in's WebViewObject: a web view is a device, so this one only remembers
// the page and whether it is shown, and prints the page it is asked to load. No page runs, so the
// callback given to Init is never called and the margins have nothing to place.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Url { get; private set; }
	public bool Visibility { get; private set; }

	public void Init(Action<string> cb)
	{
	}

	public void LoadURL(string url, string referer = null)
	{
		Url = url;
		Debug.Log("[WebView] load " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
		Visibility = v;
	}
}
