/*
 * Web view popup with a close button and a checkbox, whose labels are translated in Awake. Closing
 * it hides the popup. On disable it leaves PopupList, tells the server select popup to deactivate
 * its web view, and destroys itself.
 */
using UnityEngine;

public class VWebViewPopup2 : MonoBehaviour
{
	private UILabel[] _lbs;

	private UIImageButton _closeButton;

	private UICheckbox _checkBox;

	private UISlicedSprite _background;

	private void Awake()
	{
		_checkBox = base.transform.Find("Button/TodayNoView/TodayButton").GetComponent<UICheckbox>();
		_closeButton = base.transform.Find("Button/End/Close").GetComponent<UIImageButton>();
		_background = base.transform.Find("SlicedSprite (syspopup)").GetComponent<UISlicedSprite>();
		_lbs = base.transform.GetComponentsInChildren<UILabel>();
		GameDataManager.GetInstance().SetLang(_lbs);
	}

	private void Start()
	{
		// The checkbox starts unticked. Its clicks reach OnClickEvent but are ignored there, since
		// only the object named Close is handled.
		_checkBox.isChecked = false;
		_checkBox.startsChecked = false;
		UIEventListener.Get(_checkBox.gameObject).onClick += OnClickEvent;
		UIEventListener.Get(_closeButton.gameObject).onClick += OnClickEvent;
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
			// The web view is deactivated before this object is destroyed, and only when the
			// object was listed in PopupList.
			GameObject.Find("ServerSelectPopup(Clone)").GetComponent<VChannelSelect>().DeactivateWebView();
			Object.Destroy(base.gameObject);
		}
	}

	private void OnDestroy()
	{
		UIEventListener.Get(_checkBox.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get(_closeButton.gameObject).onClick -= OnClickEvent;
	}
}
