/*
 * Web view popup that hides itself when its close button is clicked. When disabled after being
 * registered in PopupList, it removes itself from the list and raises the web view destroy action.
 */
using UnityEngine;

public class VWebViewPopup : MonoBehaviour
{
	private void Awake()
	{
		UIEventListener.Get(base.transform.Find("Button/Close").gameObject).onClick += OnClickEvent;
	}

	private void OnDestroy()
	{
		UIEventListener.Get(base.transform.Find("Button/Close").gameObject).onClick -= OnClickEvent;
	}

	private void OnClickEvent(GameObject go)
	{
		if (go.name == "Close")
		{
			base.gameObject.SetActive(value: false);
		}
	}

	private void OnEnable()
	{
		if (!UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Add(base.gameObject);
		}
	}

	private void OnDisable()
	{
		if (UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Remove(base.gameObject);
			// Runs only when the object was listed, so the action fires once for each enable and
			// disable pair.
			UIEventDispatcher.GetInstance().OnWebviewDestroyAction();
		}
	}
}
