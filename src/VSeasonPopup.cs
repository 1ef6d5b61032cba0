/*
 * Shows the player's current season with a translated name, a description and a matching picture,
 * and keeps itself in the shared PopupList while enabled. Closing it deactivates the object.
 * Outside the tutorial, disabling also destroys the popup and opens the event package popup with
 * the player's stored package data.
 */
using UnityEngine;
using Util;

public class VSeasonPopup : MonoBehaviour
{
	private UIImageButton _closeBtn;

	private UISprite _seasonSprite;

	private UILabel[] _lbs;

	private int _sId;

	private void Awake()
	{
		_lbs = base.gameObject.GetComponentsInChildren<UILabel>();
		_closeBtn = base.transform.Find("CloseBtn").GetComponent<UIImageButton>();
		_seasonSprite = base.transform.Find("Image/SeasonSprite").GetComponent<UISprite>();
	}

	private void Start()
	{
		UIEventListener.Get(_closeBtn.gameObject).onClick += OnClickEvent;
		_sId = UserDataManager.GetInstance().Player.GetESeasonID();
		// The language keys are built from the season id, so id 3 gives UI_SEASON_3 and
		// UI_SEASON_DESP3.
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SEASON_1").text = GameDataManager.GetInstance().GetLang("UI_SEASON_" + _sId);
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SEASON_DESP1").text = GameDataManager.GetInstance().GetLang("UI_SEASON_DESP" + _sId);
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_SEASON_Title").text = GameDataManager.GetInstance().GetLang("UI_SEASON_Title");
		// Ids 1 to 4 map to the four season sprites. Any other id leaves the sprite that was set
		// in the prefab.
		if (_sId == 1)
		{
			_seasonSprite.spriteName = "spring";
		}
		if (_sId == 2)
		{
			_seasonSprite.spriteName = "summer";
		}
		if (_sId == 3)
		{
			_seasonSprite.spriteName = "autumn";
		}
		if (_sId == 4)
		{
			_seasonSprite.spriteName = "winter";
		}
	}

	private void OnClickEvent(GameObject go)
	{
		if (go.name == "CloseBtn")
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
		}
		// In the tutorial the popup is only hidden, so it stays in the scene and no package popup
		// follows.
		if (!Config.isTutorial)
		{
			Object.Destroy(base.gameObject);
			PopupEventDispatcher.GetInstance().OpenEventPackageItemPopupAction(UserDataManager.GetInstance().Player._eventPackageData);
		}
	}

	private void OnDestroy()
	{
		UIEventListener.Get(_closeBtn.gameObject).onClick -= OnClickEvent;
	}
}
