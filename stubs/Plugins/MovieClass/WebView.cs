// Stand-in for the MovieClass plug-in's WebView (used by Web_View.cs): a component that opens a page in a
// web view; it hands the page on to the WebViewObject stand-in, which only remembers and prints it.
using UnityEngine;

namespace MovieClass
{
	public class WebView : MonoBehaviour
	{
		WebViewObject webViewObject;

		public void Open_WebView(string url)
		{
			if (webViewObject == null)
			{
				webViewObject = gameObject.AddComponent<WebViewObject>();
			}
			webViewObject.LoadURL(url);
			webViewObject.SetVisibility(true);
		}
	}
}
