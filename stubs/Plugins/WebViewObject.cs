// Stand-in for unity-webview's WebViewObject: there is no browser here, so it keeps what it is told (callback, URL, margins, visibility), logs the URL it would show and runs no script.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> callback;
	bool transparent, visible;
	string url;
	int left, top, right, bottom;

	public void Init(Action<string> cb = null, bool transparent = false)
	{
		callback = cb;
		this.transparent = transparent;
	}

	public void LoadURL(string url)
	{
		this.url = url;
		Debug.Log("WebViewObject: would show " + url);
	}

	public void EvaluateJS(string js) { }

	public void SetVisibility(bool v) { visible = v; }

	public void SetMargins(int left, int top, int right, int bottom)
	{
		this.left = left; this.top = top; this.right = right; this.bottom = bottom;
	}
}
