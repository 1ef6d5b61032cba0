/*
 * Shows the player's own guild on a tab: guild details, an emblem-upgrade button and a fixed grid
 * of member-name labels grouped by rank. Awake finds every child label, sprite and button by
 * object name, fills the view from the cached guild data, subscribes to three guild events on a
 * shared dispatcher and then asks the server for fresh guild state. Server replies come back as
 * dispatcher events that re-read the cached guild and redraw. An upgrade goes through a confirm
 * popup, a point check in OnYes and a server request, and the result returns through the
 * mark-level-up event. Disabling the tab destroys it, and OnDestroy drops the subscriptions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Util;
using Model.UserData.vo;
using Model.GameData.vo;

/// <summary>
/// GuildTab 중 GuildInfor
/// </summary>
public class VGuildInforTab : MonoBehaviour {
	
	//UI Sprite
	private UISprite[]	_spr;
	//UI Lable
	private UILabel[]	_lbs;
	//UI Button
	private UIImageButton[] _btns;
	private UILabel _txtLevel;
	private UILabel _txtName;
	private UILabel _txtCreater;
	private UILabel _txtCreateDate;
	private UILabel _txtContrty;
	private UILabel _txtMarkLevel;
	private UILabel _txtNeedGold;
	private UILabel _txtPlusMemer;
	/// <summary>
	/// Holds the 56 member-name labels in display order: the master first, then the rank groups of
	/// 3, 7, 15 and 30. addLabel fills it.
	/// </summary>
	private ArrayList _members;
	
	private UILabel _txtMaser;
	
	/// <summary>
	/// Each _txtMasterN_k label is bound to the object named GuildMemberName plus a running number.
	/// The numbers 2 to 56 continue across the groups, so _txtMaster3_1 is GuildMemberName5 and
	/// _txtMaster5_30 is GuildMemberName56.
	/// </summary>
	private UILabel _txtMaster2_1;
	private UILabel _txtMaster2_2;
	private UILabel _txtMaster2_3;
	
	private UILabel _txtMaster3_1;
	private UILabel _txtMaster3_2;
	private UILabel _txtMaster3_3;
	private UILabel _txtMaster3_4;
	private UILabel _txtMaster3_5;
	private UILabel _txtMaster3_6;
	private UILabel _txtMaster3_7;
	
	private UILabel _txtMaster4_1;
	private UILabel _txtMaster4_2;
	private UILabel _txtMaster4_3;
	private UILabel _txtMaster4_4;
	private UILabel _txtMaster4_5;
	private UILabel _txtMaster4_6;
	private UILabel _txtMaster4_7;
	private UILabel _txtMaster4_8;
	private UILabel _txtMaster4_9;
	private UILabel _txtMaster4_10;
	private UILabel _txtMaster4_11;
	private UILabel _txtMaster4_12;
	private UILabel _txtMaster4_13;
	private UILabel _txtMaster4_14;
	private UILabel _txtMaster4_15;

	
	private UILabel _txtMaster5_1;
	private UILabel _txtMaster5_2;
	private UILabel _txtMaster5_3;
	private UILabel _txtMaster5_4;
	private UILabel _txtMaster5_5;
	private UILabel _txtMaster5_6;
	private UILabel _txtMaster5_7;
	private UILabel _txtMaster5_8;
	private UILabel _txtMaster5_9;
	private UILabel _txtMaster5_10;
	private UILabel _txtMaster5_11;
	private UILabel _txtMaster5_12;
	private UILabel _txtMaster5_13;
	private UILabel _txtMaster5_14;
	private UILabel _txtMaster5_15;
	private UILabel _txtMaster5_16;
	private UILabel _txtMaster5_17;
	private UILabel _txtMaster5_18;
	private UILabel _txtMaster5_19;
	private UILabel _txtMaster5_20;
	private UILabel _txtMaster5_21;
	private UILabel _txtMaster5_22;
	private UILabel _txtMaster5_23;
	private UILabel _txtMaster5_24;
	private UILabel _txtMaster5_25;
	private UILabel _txtMaster5_26;
	private UILabel _txtMaster5_27;
	private UILabel _txtMaster5_28;
	private UILabel _txtMaster5_29;
	private UILabel _txtMaster5_30;	
	

	private UISprite _sprGuildMark;
	private UISprite _sprContyMark;
	private UISprite _sprGuildLevelMark;
	private UIImageButton _btnUpgrade;
	
	
	/// <summary>
	/// 데이터
	/// </summary>
	private VoUdGuild _data;
	/// <summary>
	/// Upgrade-table row. Awake loads the row for the current mark level, and both receive handlers
	/// replace it with the row for the next level.
	/// </summary>
	private VoGdGuildMarkLevel _upgradeData;
	// Use this for initialization
	void Awake()
	{
		// Collects every label, sprite and image button under this object once. Every later name
		// lookup searches these arrays, so a widget must be a child of this object to be found.
		_spr = gameObject.GetComponentsInChildren<UISprite>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		
		// Reads the guild data already cached on the client. The server request at the end of
		// Awake refreshes it later.
		_data = UserDataManager.GetInstance().Guild.GetPlayerGuild();
		_upgradeData = GameDataManager.GetInstance().GetGuildMarkUpgradeInfor(_data.MarkLevel);

		
		_txtLevel = CommonUtil.GetInstance().GetLabel(_lbs,"lb_Guild_lv");
		_txtName = CommonUtil.GetInstance().GetLabel(_lbs,"UI_GuildName");
		_txtCreater = CommonUtil.GetInstance().GetLabel(_lbs,"UI_GROUPINFORMATION_PlayerNAME");
		_txtCreateDate = CommonUtil.GetInstance().GetLabel(_lbs,"UI_GROUPINFORMATION_Day");
		_txtContrty = CommonUtil.GetInstance().GetLabel(_lbs,"UI_GROUPINFORMATION_PlayerCOUNTRY");
		_txtMarkLevel = CommonUtil.GetInstance().GetLabel(_lbs,"UI_GROUPINFORMATION_MarkLEVEL");
		_txtNeedGold = CommonUtil.GetInstance().GetLabel(_lbs,"UI_GROUPINFORMATION_GOLD");
		_txtPlusMemer = CommonUtil.GetInstance().GetLabel(_lbs,"UI_GROUPINFORMATION_LIMITNUM");
	
		// The master label, GuildMasterName1, is the only member label whose name differs from the
		// GuildMemberName series.
		_txtMaser = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMasterName1");
		
		_txtMaster2_1 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName2");
		_txtMaster2_2 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName3");
		_txtMaster2_3 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName4");
		
		_txtMaster3_1 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName5");
		_txtMaster3_2 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName6");
		_txtMaster3_3 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName7");
		_txtMaster3_4 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName8");
		_txtMaster3_5 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName9");
		_txtMaster3_6 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName10");
		_txtMaster3_7 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName11");
		
		_txtMaster4_1 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName12");
		_txtMaster4_2 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName13");
		_txtMaster4_3 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName14");
		_txtMaster4_4 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName15");
		_txtMaster4_5 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName16");
		_txtMaster4_6 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName17");
		_txtMaster4_7 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName18");
		_txtMaster4_8 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName19");
		_txtMaster4_9 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName20");
		_txtMaster4_10 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName21");
		_txtMaster4_11 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName22");
		_txtMaster4_12 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName23");
		_txtMaster4_13 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName24");
		_txtMaster4_14 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName25");
		_txtMaster4_15 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName26");
		
		
		_txtMaster5_1 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName27");
		_txtMaster5_2 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName28");
		_txtMaster5_3 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName29");
		_txtMaster5_4 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName30");
		_txtMaster5_5 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName31");
		_txtMaster5_6 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName32");
		_txtMaster5_7 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName33");
		_txtMaster5_8 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName34");
		_txtMaster5_9 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName35");
		_txtMaster5_10 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName36");
		_txtMaster5_11 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName37");
		_txtMaster5_12 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName38");
		_txtMaster5_13 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName39");
		_txtMaster5_14 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName40");
		_txtMaster5_15 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName41");
		_txtMaster5_16 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName42");
		_txtMaster5_17 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName43");
		_txtMaster5_18 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName44");
		_txtMaster5_19 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName45");
		_txtMaster5_20 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName46");
		_txtMaster5_21 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName47");
		_txtMaster5_22 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName48");
		_txtMaster5_23 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName49");
		_txtMaster5_24 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName50");
		_txtMaster5_25 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName51");
		_txtMaster5_26 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName52");
		_txtMaster5_27 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName53");
		_txtMaster5_28 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName54");
		_txtMaster5_29 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName55");
		_txtMaster5_30 = CommonUtil.GetInstance().GetLabel(_lbs,"GuildMemberName56");
		

		// Sprites are found by object name. The level-mark sprite is looked up by the full name it
		// has in the scene, including the text in parentheses.
		_sprGuildMark = CommonUtil.GetInstance().GetSprite(_spr,"GuildMark");
		_sprContyMark = CommonUtil.GetInstance().GetSprite(_spr,"CountryMark");
		_sprGuildLevelMark = CommonUtil.GetInstance().GetSprite(_spr,"Sprite (GroupLevel_0002)");
		
		_btnUpgrade = CommonUtil.GetInstance().GetImgButton(_btns,"UI_BTN_UPDATE");
		// Clicks on the upgrade button go to OnClickButton. The handler is added once here and is
		// not removed in OnDestroy.
		UIEventListener.Get(_btnUpgrade.gameObject).onClick += OnClickButton;

		// Language text is applied to all labels first. The set methods then write their values,
		// so the labels they own end up showing data rather than the localized default.
		GameDataManager.GetInstance().SetLang(_lbs);
		addLabel();
		// The labels must be resolved above before these calls, because both set methods write
		// straight into them.
		setGuildInforTab();
		setGuildMemberTab();
		// Handlers are attached before RequestGuildState is sent, so the handler is already
		// registered when the reply event is raised.
		GuildEventDispatcher.GetInstance().OnReciveGuildInfor += OnReciveGuildInfor;
		GuildEventDispatcher.GetInstance().OnReciveGuildMarkLevelUp += OnReciveData;
		GuildEventDispatcher.GetInstance().OnReciveGuildBanned += OnBannedGuild;
		SMSendManager.GetInstance().RequestGuildState();
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{	
		
	}
	
	void OnDestroy()
	{
		// The dispatcher is a singleton that outlives this component. Removing the handlers stops
		// later guild events from calling into a destroyed tab.
		GuildEventDispatcher.GetInstance().OnReciveGuildInfor -= OnReciveGuildInfor;
		GuildEventDispatcher.GetInstance().OnReciveGuildMarkLevelUp -= OnReciveData;
		GuildEventDispatcher.GetInstance().OnReciveGuildBanned -= OnBannedGuild;
		_spr = null;
		_lbs = null;
		_btns = null;
		_txtLevel = null;
		_txtName = null;
		_txtCreater = null;
		_txtCreateDate = null;
		_txtContrty = null;
		_txtMarkLevel = null;
		_txtNeedGold = null;
		_txtPlusMemer = null;
		_txtMaser = null;
		_txtMaster2_1 = null;
		_txtMaster2_2 = null; 
		_txtMaster2_3 = null;
		_txtMaster3_1 = null;
		_txtMaster3_2 = null;
		_txtMaster3_3 = null;
		_txtMaster3_4 = null;
		_txtMaster3_5 = null;
		_txtMaster3_6 = null;
		_txtMaster3_7 = null;
		_txtMaster4_1 = null;
		_txtMaster4_2 = null;
		_txtMaster4_3 = null;
		_txtMaster4_4 = null;
		_txtMaster4_5 = null;
		_txtMaster4_6 = null;
		_txtMaster4_7 = null;
		_txtMaster4_8 = null;
		_txtMaster4_9 = null;
		_txtMaster4_10 = null;
		_txtMaster4_11 = null;
		_txtMaster4_12 = null;
		_txtMaster4_13 = null;
		_txtMaster4_14 = null;
		_txtMaster4_15 = null;
		_txtMaster5_1 = null;
		_txtMaster5_2 = null;
		_txtMaster5_3 = null;
		_txtMaster5_4 = null;
		_txtMaster5_5 = null;
		_txtMaster5_6 = null;
		_txtMaster5_7 = null;
		_txtMaster5_8 = null;
		_txtMaster5_9 = null;
		_txtMaster5_10 = null;
		_txtMaster5_11 = null;
		_txtMaster5_12 = null;
		_txtMaster5_13 = null;
		_txtMaster5_14 = null;
		_txtMaster5_15 = null;
		_txtMaster5_16 = null;
		_txtMaster5_17 = null;
		_txtMaster5_18 = null;
		_txtMaster5_19 = null;
		_txtMaster5_20 = null;
		_txtMaster5_21 = null;
		_txtMaster5_22 = null;
		_txtMaster5_23 = null;
		_txtMaster5_24 = null;
		_txtMaster5_25 = null;
		_txtMaster5_26 = null;
		_txtMaster5_27 = null;
		_txtMaster5_28 = null;
		_txtMaster5_29 = null;
		_txtMaster5_30 = null;
		_sprGuildMark = null;
		_sprContyMark = null;
		_sprGuildLevelMark = null;
		_btnUpgrade = null;
	}
	
	/// <summary>
	/// Raised when the player has been removed from the guild. It shows a message popup with no
	/// callback and then closes the large popup that hosts this tab.
	/// </summary>
	public void OnBannedGuild()
	{
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_BANNED_GUILD"),string.Empty,null);
		PopupEventDispatcher.GetInstance().CloseLargePopActiont();
	}

	/// <summary>
	/// Upgrade gate. At mark level 0 to 2 anyone gets the confirm popup. From level 3 up, an EVIPID
	/// below 1 shows an error and returns. With VIP at level 3 to 9 the confirm is shown. At level
	/// 10 nothing happens, and the button is hidden there anyway.
	/// </summary>
	public void OnClickButton(GameObject go)
	{
		if(_data.MarkLevel < 3)
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			// The confirm text is built in two steps. ConvTagMsg fills the template with the next
			// level's NeedPoint, and then "{2}" is replaced by the player's formatted points. For
			// example, at MarkLevel 2 the NeedPoint comes from the level-3 row. OnYes runs if the
			// player accepts.
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPINFORMATION_CONFIRM"), GameDataManager.GetInstance().GetGuildMarkUpgradeInfor(_data.MarkLevel+1).NeedPoint.ToString()).Replace("{2}",CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint())),string.Empty,OnYes);
		}
		else
		{
			int vip = UserDataManager.GetInstance().Player.GetEVIPID();

			if(vip < 1)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_GUILD_MARKLEVEL_VIPLEVEL"),string.Empty,null);
				return;
			}

			if(_data.MarkLevel < 10)
			{
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				// Same confirm popup as the low-level branch. It is reached only by VIP players
				// below mark level 10.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPINFORMATION_CONFIRM"),GameDataManager.GetInstance().GetGuildMarkUpgradeInfor(_data.MarkLevel+1).NeedPoint.ToString()).Replace("{2}",CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint())),string.Empty, OnYes);
			}
		}
	}
	
	/**
	 * 골드 구매창이 열린다
	 * 
	 * */
	private void buyGold()
	{
		// Opens large popup 36, the gold purchase window according to the comment above. It is
		// offered from OnYes when the player lacks points.
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}
	
	/// <summary>
	/// Guild Markb Upgrade 결정 눌렀을때
	/// </summary>
	public void OnYes()
	{
		// Points are checked again when the player confirms, against the next level's NeedPoint.
		// If points are short, an error popup offers buyGold instead of sending the request.
		// Otherwise the request is sent, and the outcome arrives later through OnReciveData.
		if(UserDataManager.GetInstance().Player.GetPoint() < GameDataManager.GetInstance().GetGuildMarkUpgradeInfor(_data.MarkLevel+1).NeedPoint)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_80001"),string.Empty,buyGold);
		}
		else
		{
			SMSendManager.GetInstance().RequestGuildMarkUpgrade();
		}
	}
	
	private void addLabel()
	{
		// A new list is built on each call, so calling addLabel twice does not double the entries.
		// The Add order matches the order in which setGuildMemberTab fills the labels.
		_members = new ArrayList();
		_members.Add(_txtMaser);
		_members.Add(_txtMaster2_1);
		_members.Add(_txtMaster2_2); 
		_members.Add(_txtMaster2_3);
		_members.Add(_txtMaster3_1);
		_members.Add(_txtMaster3_2);
		_members.Add(_txtMaster3_3);
		_members.Add(_txtMaster3_4);
		_members.Add(_txtMaster3_5);
		_members.Add(_txtMaster3_6);
		_members.Add(_txtMaster3_7);
		_members.Add(_txtMaster4_1);
		_members.Add(_txtMaster4_2);
		_members.Add(_txtMaster4_3);
		_members.Add(_txtMaster4_4);
		_members.Add(_txtMaster4_5);
		_members.Add(_txtMaster4_6);
		_members.Add(_txtMaster4_7);
		_members.Add(_txtMaster4_8);
		_members.Add(_txtMaster4_9);
		_members.Add(_txtMaster4_10);
		_members.Add(_txtMaster4_11);
		_members.Add(_txtMaster4_12);
		_members.Add(_txtMaster4_13);
		_members.Add(_txtMaster4_14);
		_members.Add(_txtMaster4_15);
		_members.Add(_txtMaster5_1);
		_members.Add(_txtMaster5_2);
		_members.Add(_txtMaster5_3);
		_members.Add(_txtMaster5_4);
		_members.Add(_txtMaster5_5);
		_members.Add(_txtMaster5_6);
		_members.Add(_txtMaster5_7);
		_members.Add(_txtMaster5_8);
		_members.Add(_txtMaster5_9);
		_members.Add(_txtMaster5_10);
		_members.Add(_txtMaster5_11);
		_members.Add(_txtMaster5_12);
		_members.Add(_txtMaster5_13);
		_members.Add(_txtMaster5_14);
		_members.Add(_txtMaster5_15);
		_members.Add(_txtMaster5_16);
		_members.Add(_txtMaster5_17);
		_members.Add(_txtMaster5_18);
		_members.Add(_txtMaster5_19);
		_members.Add(_txtMaster5_20);
		_members.Add(_txtMaster5_21);
		_members.Add(_txtMaster5_22);
		_members.Add(_txtMaster5_23);
		_members.Add(_txtMaster5_24);
		_members.Add(_txtMaster5_25);
		_members.Add(_txtMaster5_26);
		_members.Add(_txtMaster5_27);
		_members.Add(_txtMaster5_28);
		_members.Add(_txtMaster5_29);
		_members.Add(_txtMaster5_30);
	}
	
	/// <summary>
	/// 패킷받음
	/// </summary>
	public void OnReciveData()
	{
		// Handler for the mark-level-up event. It re-reads the guild and redraws only the info
		// section, leaving the member names unchanged.
		_data = UserDataManager.GetInstance().Guild.GetPlayerGuild();
		_upgradeData = GameDataManager.GetInstance().GetGuildMarkUpgradeInfor(_data.MarkLevel+1);
		
		setGuildInforTab();
	}
	
	/// <summary>
	/// 패킷받음
	/// </summary>
	public void OnReciveGuildInfor()
	{
		// Handler for the guild-state reply requested in Awake. It refreshes both the info section
		// and the member grid.
		_data = UserDataManager.GetInstance().Guild.GetPlayerGuild();
		_upgradeData = GameDataManager.GetInstance().GetGuildMarkUpgradeInfor(_data.MarkLevel+1);
		
		setGuildInforTab();
		setGuildMemberTab();
	}
	
	private void setGuildInforTab()
	{

			_txtLevel.text 		= _data.Level.ToString();
			_txtName.text 		= _data.GuildName;
			_txtCreater.text 	= _data.CreaterNickName;
			// CreateTime is cast to long and converted with GameTime. The date is then shown as
			// month/day/year, joined by slashes with no zero padding.
			System.DateTime dt = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_data.CreateTime);
			_txtCreateDate.text = dt.Month + "/" +dt.Day+"/"+dt.Year;
			// The country text key is built by concatenation: country ID 2 gives
			// "FORCE_0002_NAME". The same ID picks the sprite "GroupMARKBG02" below. Only a fixed
			// "000" or "0" is prefixed, so a two-digit ID gives a longer name.
			_txtContrty.text 	= GameDataManager.GetInstance().GetLang("FORCE_000"+_data.ECountryTypeID + "_NAME");
			_txtMarkLevel.text 	= _data.MarkLevel.ToString();
			// Mark level 10 is handled as the maximum. The cost label is blanked, the limit label
			// shows the max-level text and the upgrade button is hidden. Below 10, both labels
			// show values from the next level's table row: NeedPoint as the cost and IncreaseCount
			// as the added member limit.
			if(_data.MarkLevel == 10)
			{
				_txtNeedGold.text 	= string.Empty;
				_txtPlusMemer.text 	= GameDataManager.GetInstance().GetLang("UI_MAX_GUILD_MARK_LEVEL");
				_btnUpgrade.gameObject.SetActive(false);
			}
			else
			{
				_txtNeedGold.text 	= CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPINFORMATION_GOLD"),GameDataManager.GetInstance().GetGuildMarkUpgradeInfor(_data.MarkLevel+1).NeedPoint.ToString());
				_txtPlusMemer.text 	= CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPINFORMATION_LIMITNUM"),GameDataManager.GetInstance().GetGuildMarkUpgradeInfor(_data.MarkLevel+1).IncreaseCount.ToString());
			}
			
			// The level-mark sprite appears only from mark level 2. Its name is "GroupLevel_00"
			// plus the level padded to two digits, so level 7 gives "GroupLevel_0007" and level 10
			// gives "GroupLevel_0010".
			if(_data.MarkLevel < 2)
			{
				_sprGuildLevelMark.gameObject.SetActive(false);
			}
			else
			{
				_sprGuildLevelMark.gameObject.SetActive(true);
				_sprGuildLevelMark.spriteName = "GroupLevel_00"+ string.Format("{0:D2}", _data.MarkLevel);
			}
			// The emblem sprite is "em" plus the mark ID padded to two digits, so ID 3 gives
			// "em03".
			_sprGuildMark.spriteName 				= "em"+ string.Format("{0:D2}", _data.EGuildMarkID);
			_sprContyMark.spriteName 				= "GroupMARKBG0" + _data.ECountryTypeID;
		
	}
	/// <summary>
	/// Members are fetched by rank, from 7 (one master) down to 3. Each rank list holds 30 entries,
	/// blank-padded, so the fixed indexes up to 30 are always in range.
	/// </summary>
	private void setGuildMemberTab()
	{
		// Ranks are read from 7 down to 3 into label groups of 1, 3, 7, 15 and 30. Each list is
		// indexed from 0 up to its group size minus 1, so each rank's list must hold at least that
		// many entries. The same local variable is reused for each rank.
		List<VoUdGuildMember> list = UserDataManager.GetInstance().Guild.GetGuildMember(7);
		_txtMaser.text = list[0].MemberName;
		list.Clear();
		list = UserDataManager.GetInstance().Guild.GetGuildMember(6);
		_txtMaster2_1.text = list[0].MemberName;
		_txtMaster2_2.text = list[1].MemberName;
		_txtMaster2_3.text = list[2].MemberName;
		list.Clear();
		list = UserDataManager.GetInstance().Guild.GetGuildMember(5);
		_txtMaster3_1.text = list[0].MemberName;
		_txtMaster3_2.text = list[1].MemberName;
		_txtMaster3_3.text = list[2].MemberName;
		_txtMaster3_4.text = list[3].MemberName;
		_txtMaster3_5.text = list[4].MemberName;
		_txtMaster3_6.text = list[5].MemberName;
		_txtMaster3_7.text = list[6].MemberName;
		list.Clear();
		list = UserDataManager.GetInstance().Guild.GetGuildMember(4);
		_txtMaster4_1.text = list[0].MemberName;
		_txtMaster4_2.text = list[1].MemberName;
		_txtMaster4_3.text = list[2].MemberName;
		_txtMaster4_4.text = list[3].MemberName;
		_txtMaster4_5.text = list[4].MemberName;
		_txtMaster4_6.text = list[5].MemberName;
		_txtMaster4_7.text = list[6].MemberName;
		_txtMaster4_8.text = list[7].MemberName;
		_txtMaster4_9.text = list[8].MemberName;
		_txtMaster4_10.text = list[9].MemberName;
		_txtMaster4_11.text = list[10].MemberName;
		_txtMaster4_12.text = list[11].MemberName;
		_txtMaster4_13.text = list[12].MemberName;
		_txtMaster4_14.text = list[13].MemberName;
		_txtMaster4_15.text = list[14].MemberName;
		list.Clear();
		list = UserDataManager.GetInstance().Guild.GetGuildMember(3);
		_txtMaster5_1.text = list[0].MemberName;
		_txtMaster5_2.text = list[1].MemberName;
		_txtMaster5_3.text = list[2].MemberName;
		_txtMaster5_4.text = list[3].MemberName;
		_txtMaster5_5.text = list[4].MemberName;
		_txtMaster5_6.text = list[5].MemberName;
		_txtMaster5_7.text = list[6].MemberName;
		_txtMaster5_8.text = list[7].MemberName;
		_txtMaster5_9.text = list[8].MemberName;
		_txtMaster5_10.text = list[9].MemberName;
		_txtMaster5_11.text = list[10].MemberName;
		_txtMaster5_12.text = list[11].MemberName;
		_txtMaster5_13.text = list[12].MemberName;
		_txtMaster5_14.text = list[13].MemberName;
		_txtMaster5_15.text = list[14].MemberName;
		_txtMaster5_16.text = list[15].MemberName;
		_txtMaster5_17.text = list[16].MemberName;
		_txtMaster5_18.text = list[17].MemberName;
		_txtMaster5_19.text = list[18].MemberName;
		_txtMaster5_20.text = list[19].MemberName;
		_txtMaster5_21.text = list[20].MemberName;
		_txtMaster5_22.text = list[21].MemberName;
		_txtMaster5_23.text = list[22].MemberName;
		_txtMaster5_24.text = list[23].MemberName;
		_txtMaster5_25.text = list[24].MemberName;
		_txtMaster5_26.text = list[25].MemberName;
		_txtMaster5_27.text = list[26].MemberName;
		_txtMaster5_28.text = list[27].MemberName;
		_txtMaster5_29.text = list[28].MemberName;
		_txtMaster5_30.text = list[29].MemberName;
		list.Clear();
	}
	
	/// <summary>
	/// OnDisable 되면 계속 남아있으면 안되니 지우기
	/// 
	/// </summary>
	void OnDisable()
	{
		// Hiding the tab destroys its whole GameObject, which in turn runs OnDestroy and removes
		// the event handlers. Showing the tab again needs a new instance, whose Awake reloads the
		// data and sends a new state request.
		Destroy(this.gameObject);
	}
}
