/*
 * Runs the bottom navigation bar: it tracks the active view through four flags, answers each
 * footer button click by setting GameDataManager's ScreenChange index, opening popups or sending
 * requests, and redraws the two switchable buttons' sprite and label through ChangeBtn. Screen
 * changes reported by UIEventDispatcher adjust the same flags, so clicks and external screen
 * switches share state. Awake must run before Start because Start's AddEvent wires listeners onto
 * the buttons Awake collected. The three timed event buttons compute a countdown to an opening
 * time and either show it in a popup or, when the player's event flag is set, switch to the event
 * screen.
 */
using System;
using UnityEngine;
using Util;

public class VUIFooter : MonoBehaviour
{
	/// <summary>
	/// All UIButtons under the footer, collected in Awake; AddEvent hooks OnClickEvent onto each,
	/// so any child button click reaches OnClickEvent.
	/// </summary>
	private UIButton[] _btns;

	/// <summary>
	/// Icon and caption of the local/world toggle button and of the battle button, found by global
	/// name through GameObject.Find rather than under this object.
	/// </summary>
	private UISlicedSprite _chgBtnImage;

	private UISlicedSprite _chgBattleImage;

	private UILabel _lbName;

	private UILabel _lbBattleName;

	/// <summary>
	/// View flags: _isCity starts true in Awake and the others false; ChangeBtn reads _isCity and
	/// _isBattle to pick art, and _isResourceProductMap makes the next local click go straight to
	/// ScreenChange 0.
	/// </summary>
	private bool _isCity;

	private bool _isBattle;

	private bool _isResourceProductMap;

	private bool _isWorld;

	/// <summary>
	/// Localized messages loaded once in Awake; the colony level message is reused whenever the
	/// colony level check fails.
	/// </summary>
	private string _strERR_COLONY_LEVEL;

	private string _strUI_WINTEREvent_OPENERROR;

	private string _strUI_AUTUMNEnvent_OPENERROR;

	private void Awake()
	{
		this._isCity = true;
		this._btns = base.gameObject.GetComponentsInChildren<UIButton>();
		// GameObject.Find searches the whole scene and returns only active objects, so these four
		// objects must exist and be active when Awake runs, or GetComponent is called on null and
		// throws.
		this._chgBtnImage = GameObject.Find("footerChangeImg").GetComponent<UISlicedSprite>();
		this._lbName = GameObject.Find("UI_SCENE_3").GetComponent<UILabel>();
		this._chgBattleImage = GameObject.Find("spBattleIcon").GetComponent<UISlicedSprite>();
		this._lbBattleName = GameObject.Find("UI_SCENE_2").GetComponent<UILabel>();
		this._strERR_COLONY_LEVEL = GameDataManager.GetInstance().GetLang("ERR_COLONY_LEVEL");
		this._strUI_WINTEREvent_OPENERROR = GameDataManager.GetInstance().GetLang("UI_WINTEREvent_OPENERROR_GL");
		this._strUI_AUTUMNEnvent_OPENERROR = GameDataManager.GetInstance().GetLang("ArousalBattleMsg");
	}

	private void AddEvent()
	{
		// Subscribing the screen-change handler together with the click handlers keeps the flags
		// in step with both sources.
		UIEventDispatcher.GetInstance().ChangeScreenEvent += new UIEventDispatcher.ChangeScreenDelegate(this.OnChangeScreenEvent);
		UIButton[] btns = this._btns;
		for (int i = 0; i < btns.Length; i++)
		{
			UIButton uIButton = btns[i];
			UIEventListener listener = UIEventListener.Get(uIButton.gameObject);
			listener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(listener.onClick, new UIEventListener.VoidDelegate(this.OnClickEvent));
		}
	}

	/// <summary>
	/// idx 7 and 8 both mark a resource map and show the non-city art; idx 0 restores the city flag
	/// and redraws; idx 13 clears the battle and world flags without redrawing; any other index
	/// only clears the resource-map flag.
	/// </summary>
	private void OnChangeScreenEvent(int idx)
	{
		this._isResourceProductMap = false;
		if (idx == 7)
		{
			this._isResourceProductMap = true;
			this._chgBtnImage.spriteName = "img_bottenniv_01_2";
			this._lbName.text = GameDataManager.GetInstance().GetLang("UI_SCENE_1");
		}
		else if (idx == 8)
		{
			this._isResourceProductMap = true;
			this._chgBtnImage.spriteName = "img_bottenniv_01_2";
			this._lbName.text = GameDataManager.GetInstance().GetLang("UI_SCENE_1");
		}
		if (idx == 0)
		{
			this._isCity = true;
			this.ChangeBtn();
		}
		if (idx == 13)
		{
			this._isBattle = false;
			this._isWorld = false;
		}
	}

	private void Start()
	{
		this.AddEvent();
	}

	/// <summary>
	/// Resets the flags to the city state without calling ChangeBtn, so the button art changes on
	/// the next redraw.
	/// </summary>
	public void SetCityFlagInit()
	{
		this._isCity = true;
		this._isBattle = false;
		this._isWorld = false;
	}

	/// <summary>
	/// Every click first closes any small popup, plays the button sound and clears both
	/// event-battle click flags, so an event button sets its own flag fresh. Button names are
	/// distinct, so at most one branch below matches.
	/// </summary>
	private void OnClickEvent(GameObject go)
	{
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		GameDataManager.IsWBattleClick = false;
		GameDataManager.IsAutmnBattleClick = false;
		if (go.name == "VBtnLocal")
		{
			this._isBattle = false;
			// On a resource map the local button returns to ScreenChange 0 and paints the city art
			// by hand, returning before the toggle and ChangeBtn.
			if (this._isResourceProductMap)
			{
				GameDataManager.GetInstance().ScreenChange = 0;
				this._isResourceProductMap = false;
				this._chgBtnImage.spriteName = "img_bottenniv_02";
				this._lbName.text = GameDataManager.GetInstance().GetLang("UI_SCENE_3");
				return;
			}
			// Otherwise the button toggles: from the city it stores the player's city id and page
			// index and requests ScreenChange 1, from anywhere else it requests 0 and sets the
			// city flag.
			if (this._isCity)
			{
				UserDataManager.GetInstance().currentArerIndex = UserDataManager.GetInstance().Player.GetECityId();
				UserDataManager.GetInstance().currentAreaPageIndex = UserDataManager.GetInstance().Player.GetCurrentPageIndex();
				GameDataManager.GetInstance().ScreenChange = 1;
				this._isCity = false;
			}
			else
			{
				GameDataManager.GetInstance().ScreenChange = 0;
				this._isCity = true;
			}
			// Runs after the toggle and overrides it: if the world view was active, ScreenChange
			// is forced to 0 and the flag cleared, e.g. _isCity true with _isWorld true first
			// picks 1, then ends on 0 with _isCity false.
			if (this._isWorld)
			{
				GameDataManager.GetInstance().ScreenChange = 0;
				this._isWorld = false;
			}
			this.ChangeBtn();
		}
		if (go.name == "VBtnWorld")
		{
			this._isWorld = true;
			this._isBattle = false;
			this._isCity = false;
			this._chgBtnImage.spriteName = "img_bottenniv_01_2";
			this._lbName.text = GameDataManager.GetInstance().GetLang("UI_SCENE_1");
			GameDataManager.GetInstance().ScreenChange = 2;
			this.ChangeBtn();
		}
		if (go.name == "VBtBattle")
		{
			this._isCity = false;
			// A first battle click requests ScreenChange 3 and sets _isBattle; a repeat click
			// while still flagged opens large popup 55 when the battle city id exceeds 21,
			// otherwise popup 41.
			if (this._isBattle)
			{
				if (UserDataManager.GetInstance().Player.GetEBattleCityID() > 21)
				{
					PopupEventDispatcher.GetInstance().OpenLargePopAction(55);
				}
				else
				{
					PopupEventDispatcher.GetInstance().OpenLargePopAction(41);
				}
			}
			else
			{
				GameDataManager.GetInstance().IsOpenNpcClearAlarm = true;
				GameDataManager.GetInstance().ScreenChange = 3;
				this._isBattle = true;
			}
			this.ChangeBtn();
		}
		if (go.name == "VBtnColony")
		{
			// Below level 2 during tutorial steps under 10 the level-25 check is skipped;
			// otherwise players under level 25 get the colony error and no request is sent.
			if (UserDataManager.GetInstance().Player.GetLevel() < 2 && GameConfig.GetInstance().Tutorial < 10)
			{
			}
			else if (UserDataManager.GetInstance().Player.GetLevel() < 25)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, this._strERR_COLONY_LEVEL, string.Empty, null);
				return;
			}
			this._isCity = false;
			SMSendManager.GetInstance().RequestColonyInfo();
			this.ChangeBtn();
		}
		if (go.name == "VBtAreaBattle")
		{
			string text = string.Empty;
			text = GameDataManager.GetInstance().GetLang("UI_WINTEREvent_OPENERROR_GL");
			// Both times come from GameTime conversions of millisecond values; only the Hours and
			// Minutes components of the span are read below, so whole days are not shown.
			DateTime dateTime = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime2(GameDataManager.GetInstance().BattleArmyResetTime);
			DateTime presentTime = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
			TimeSpan timeSpan = dateTime - presentTime;
			// The level-40 check comes first, so low-level players see the level error even while
			// the event is closed.
			if (UserDataManager.GetInstance().Player.GetLevel() < 40)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_EVENTBATTLE_ERROR"), string.Empty, null);
				return;
			}
			// With the winter flag at 0 or below a countdown popup is built: e.g. 2 h 5 min left
			// gives the hours part, a space, then the minutes part, while 0 h 0 min 40 s shows 1
			// minute through Minutes + 1.
			if (UserDataManager.GetInstance().Player._winterFlg <= 0)
			{
				string text2 = string.Empty;
				if (timeSpan.Hours > 0)
				{
					if (text2.Length > 0)
					{
						text2 += " ";
					}
					text2 += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_WINTEREvent_OPENERROR3_GL"), new object[]
					{
						timeSpan.Hours
					});
				}
				if (timeSpan.Minutes > 0)
				{
					if (text2.Length > 0)
					{
						text2 += " ";
					}
					text2 += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_WINTEREvent_OPENERROR4_GL"), new object[]
					{
						timeSpan.Minutes
					});
				}
				if (timeSpan.Hours == 0 && timeSpan.Minutes == 0)
				{
					if (text2.Length > 0)
					{
						text2 += " ";
					}
					text2 += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_WINTEREvent_OPENERROR4_GL"), new object[]
					{
						timeSpan.Minutes + 1
					});
				}
				// A negative hour or minute part, or a season id different from the temporary
				// season id, replaces the countdown with the OPENERROR5 message.
				if (timeSpan.Hours < 0 || timeSpan.Minutes < 0 || UserDataManager.GetInstance().Player.GetESeasonID() != UserDataManager.GetInstance().Player.GetETempSeasonID())
				{
					text = GameDataManager.GetInstance().GetLang("UI_WINTEREvent_OPENERROR5_GL");
				}
				else
				{
					text = CommonUtil.GetInstance().ConvTagMsg(text, new object[]
					{
						text2
					});
				}
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, text, string.Empty, null);
			}
			else
			{
				// When the flag is set, the view flags are cleared and redrawn, IsWBattleClick is
				// set after the reset at the top of the handler, and ScreenChange 3 is requested.
				this._isWorld = false;
				this._isCity = false;
				this._isBattle = false;
				this.ChangeBtn();
				GameDataManager.IsWBattleClick = true;
				GameDataManager.GetInstance().IsOpenNpcClearAlarm = true;
				GameDataManager.GetInstance().ScreenChange = 3;
			}
		}
		// Same flow as the area battle button, using the autumn flag, the ArousalBattleMsg texts
		// and IsAutmnBattleClick.
		if (go.name == "VBtArousalBattle")
		{
			DateTime dateTime2 = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime2(GameDataManager.GetInstance().BattleArmyResetTime);
			DateTime presentTime2 = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
			TimeSpan timeSpan2 = dateTime2 - presentTime2;
			string text3 = string.Empty;
			text3 = GameDataManager.GetInstance().GetLang("ArousalBattleMsg_GL");
			if (UserDataManager.GetInstance().Player.GetLevel() < 40)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_EVENTBATTLE_ERROR"), string.Empty, null);
				return;
			}
			if (UserDataManager.GetInstance().Player._autumnFlg <= 0)
			{
				string text4 = string.Empty;
				if (timeSpan2.Hours > 0)
				{
					if (text4.Length > 0)
					{
						text4 += " ";
					}
					text4 += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ArousalBattleMsg1_GL"), new object[]
					{
						timeSpan2.Hours
					});
				}
				if (timeSpan2.Minutes > 0)
				{
					if (text4.Length > 0)
					{
						text4 += " ";
					}
					text4 += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ArousalBattleMsg2_GL"), new object[]
					{
						timeSpan2.Minutes
					});
				}
				if (timeSpan2.Hours == 0 && timeSpan2.Minutes == 0)
				{
					if (text4.Length > 0)
					{
						text4 += " ";
					}
					text4 += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ArousalBattleMsg2_GL"), new object[]
					{
						timeSpan2.Minutes + 1
					});
				}
				if (timeSpan2.Hours < 0 || timeSpan2.Minutes < 0 || UserDataManager.GetInstance().Player.GetESeasonID() != UserDataManager.GetInstance().Player.GetETempSeasonID())
				{
					text3 = GameDataManager.GetInstance().GetLang("ArousalBattleMsg3_GL");
				}
				else
				{
					text3 = CommonUtil.GetInstance().ConvTagMsg(text3, new object[]
					{
						text4
					});
				}
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, text3, string.Empty, null);
			}
			else
			{
				this._isWorld = false;
				this._isCity = false;
				this._isBattle = false;
				this.ChangeBtn();
				GameDataManager.IsAutmnBattleClick = true;
				GameDataManager.GetInstance().IsOpenNpcClearAlarm = true;
				GameDataManager.GetInstance().ScreenChange = 3;
			}
		}
		if (go.name == "VBtGuildBattle")
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_430401"), string.Empty, null);
		}
		if (go.name == "VBtEventBattle")
		{
			DateTime presentTime3 = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
			// The target is 20:00 on the date of the converted present time; DateTime subtraction
			// ignores Kind, so e.g. 18:30 gives 1 h 30 min, and any time after 20:00 gives
			// negative parts and the TIP3 message.
			DateTime dateTime3 = new DateTime(presentTime3.Year, presentTime3.Month, presentTime3.Day, 20, 0, 0, DateTimeKind.Utc);
			TimeSpan timeSpan3 = dateTime3 - presentTime3;
			string text5 = GameDataManager.GetInstance().GetLang("EventBattleTIP_GL");
			// Under level 30 the message is shown and the button art redrawn before returning.
			if (UserDataManager.GetInstance().Player.GetLevel() < 30)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("EventBattleMessag19"), string.Empty, null);
				this.ChangeBtn();
				return;
			}
			if (UserDataManager.GetInstance().Player._eventFlg <= 0)
			{
				string text6 = string.Empty;
				if (timeSpan3.Hours > 0)
				{
					if (text6.Length > 0)
					{
						text6 += " ";
					}
					text6 += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleTIP1_GL"), new object[]
					{
						timeSpan3.Hours
					});
				}
				if (timeSpan3.Minutes > 0)
				{
					if (text6.Length > 0)
					{
						text6 += " ";
					}
					text6 += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleTIP2_GL"), new object[]
					{
						timeSpan3.Minutes
					});
				}
				if (timeSpan3.Hours == 0 && timeSpan3.Minutes == 0)
				{
					if (text6.Length > 0)
					{
						text6 += " ";
					}
					text6 += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleTIP2_GL"), new object[]
					{
						timeSpan3.Minutes + 1
					});
				}
				if (timeSpan3.Hours < 0 || timeSpan3.Minutes < 0)
				{
					text5 = GameDataManager.GetInstance().GetLang("EventBattleTIP3_GL");
				}
				else
				{
					text5 = CommonUtil.GetInstance().ConvTagMsg(text5, new object[]
					{
						text6
					});
				}
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, text5, string.Empty, null);
			}
			else
			{
				// When the event flag is set, the view flags are cleared and the scene loader is
				// asked for scene 16 instead of a ScreenChange; ChangeBtn is not called here.
				this._isWorld = false;
				this._isCity = false;
				this._isBattle = false;
				UIEventDispatcher.GetInstance().OnShowLoadChangeSceneAction(16);
			}
		}
		if (go.name == "VBtWorldBattle")
		{
			// An already joined room stops the harbor join request and shows an error popup
			// instead.
			if (UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom() != null)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_350211"), string.Empty, null);
				return;
			}
			SMSendManager.GetInstance().RequestHarborJoin();
		}
	}

	/// <summary>
	/// Picks the local button art from _isCity, then the battle button art from _isBattle; when
	/// _isBattle is true it also forces the local button to the non-city art, overriding the first
	/// step.
	/// </summary>
	private void ChangeBtn()
	{
		if (this._isCity)
		{
			this._chgBtnImage.spriteName = "img_bottenniv_02";
			this._lbName.text = GameDataManager.GetInstance().GetLang("UI_SCENE_3");
		}
		else
		{
			this._chgBtnImage.spriteName = "img_bottenniv_01_2";
			this._lbName.text = GameDataManager.GetInstance().GetLang("UI_SCENE_1");
		}
		if (this._isBattle)
		{
			this._chgBattleImage.spriteName = "img_bottenniv_00";
			this._lbBattleName.text = GameDataManager.GetInstance().GetLang("UI_SCENE_6");
			this._chgBtnImage.spriteName = "img_bottenniv_01_2";
			this._lbName.text = GameDataManager.GetInstance().GetLang("UI_SCENE_1");
		}
		else
		{
			this._chgBattleImage.spriteName = "img_bottenniv_03";
			this._lbBattleName.text = GameDataManager.GetInstance().GetLang("UI_SCENE_2");
		}
	}
}
