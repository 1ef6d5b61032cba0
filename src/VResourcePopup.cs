/*
 * Shows a detail popup for a farm or mine the player clicked, and lets the player start a battle
 * for it, request its occupation or give it up through one button. Awake hooks the resource click
 * events and the server replies. A click event stores the farm or mine data and calls SetData,
 * which fills the labels from whichever data matches the shared ScreenChange value: 7 reads the
 * farm and 8 reads the mine. Update keeps the countdown in step with that same data object every
 * frame and redraws the popup as army-held when time runs out. OnClickEvent picks the request to
 * send from the owner id that SetData cached.
 */
using Model.GameData.vo;
using System;
using UnityEngine;
using Util;

public class VResourcePopup : MonoBehaviour
{
	private string _strUI_MSGBOX_RES_DESP;

	private string _strUI_MSGBOX_RES_Level;

	/// <summary>
	/// Occupant message template. SetData loads the farm or mine version, and both SetData and
	/// Update fill it with an owner name or an army name.
	/// </summary>
	private string _strUI_MSGBOX_RES_OCCUPY;

	/// <summary>
	/// Time template filled with the formatted remaining time, both by SetData and by Update on
	/// every frame.
	/// </summary>
	private string _strUI_MSGBOX_RES_TIME;

	private string _stUI_MSGBOX_RES_TITLE;

	private string _strUI_MSGBOX_RES_YIELD;

	/// <summary>
	/// Error texts shown when the player already owns as many farms (240103) or mines (240203) as
	/// the player's title allows.
	/// </summary>
	private string _strERROR_240103;

	private string _strERROR_240203;

	/// <summary>
	/// Every label under the popup. CommonUtil picks individual labels out of this array using the
	/// names passed to it.
	/// </summary>
	private UILabel[] _lbs;

	private UILabel _lbTime;

	private UIImageButton[] _imgBtns;

	private UISprite[] _sprites;

	private UISprite _mainImage;

	/// <summary>
	/// Last farm or mine passed in by a click event. Only the one matching ScreenChange is read, so
	/// the other may be stale or null.
	/// </summary>
	private VoUdFarm _farmData;

	private VoUdMine _mineData;

	/// <summary>
	/// Record of the player's own city, not the city in the resource's ECityID. It supplies the
	/// production values and the army id used when the owner id is -1.
	/// </summary>
	private VoGdCity _cityData;

	private BattleNpcData _battleArmyData;

	/// <summary>
	/// Owner fields copied from the clicked farm or mine, so the later code treats both kinds
	/// alike.
	/// </summary>
	private double _ownerResID;

	/// <summary>
	/// A value of -1 means no player holds the resource and the city's resource army is shown
	/// instead. Any other value is compared with the local player id to choose between give up and
	/// rush.
	/// </summary>
	private double _ownerPlayerID;

	private int _eResourceProductID;

	private string _name;

	private int _eCityID;

	private int _level;

	private double _ownerGuildID;

	private int _eGuildMarkID;

	private int _eCountryTypeID;

	/// <summary>
	/// Remaining time in the unit ConvertSecToMin takes. Update overwrites it from the data object
	/// on every frame.
	/// </summary>
	private int _remainTime;

	private void Awake()
	{
		// Children are collected only once, here, so labels, buttons or sprites added later are
		// not found by the lookups.
		_lbs = base.gameObject.GetComponentsInChildren<UILabel>();
		_imgBtns = base.gameObject.GetComponentsInChildren<UIImageButton>();
		_sprites = base.gameObject.GetComponentsInChildren<UISprite>();
		_strUI_MSGBOX_RES_Level = GameDataManager.GetInstance().GetLang("UI_MSGBOX_NPC_LEVEL");
		_strUI_MSGBOX_RES_TIME = GameDataManager.GetInstance().GetLang("UI_MSGBOX_FARM_TIME");
		_strUI_MSGBOX_RES_YIELD = GameDataManager.GetInstance().GetLang("UI_MSGBOX_FARM_YIELD");
		_strERROR_240103 = GameDataManager.GetInstance().GetLang("ERROR_240103");
		_strERROR_240203 = GameDataManager.GetInstance().GetLang("ERROR_240203");
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_SETTLEMENT01").text = string.Empty;
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_TOWN_TIME").gameObject.SetActive(false);
		_mainImage = CommonUtil.GetInstance().GetSprite(_sprites, "MainImage");
		_lbTime = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_TIME");
		// Only the button named btn1 can stay visible, and only while currentArerIndex equals the
		// player's city id. Every other button is hidden and gets no click handler, so
		// OnClickEvent fires only for btn1.
		UIImageButton[] imgBtns = _imgBtns;
		foreach (UIImageButton uIImageButton in imgBtns)
		{
			if (UserDataManager.GetInstance().currentArerIndex != UserDataManager.GetInstance().Player.GetECityId() || uIImageButton.name != "btn1")
			{
				uIImageButton.gameObject.SetActive(value: false);
			}
			else
			{
				UIEventListener.Get(uIImageButton.gameObject).onClick += OnClickEvent;
			}
		}
		// These six handlers are the ones OnDestroy removes. Leaving any of them attached would
		// let a dispatcher call into a destroyed popup.
		EventDispatcher.ResourceProductEventDispatcher.GetInstance().FarmClickEvent += OnFarmClickEvent;
		EventDispatcher.ResourceProductEventDispatcher.GetInstance().MineClickEvent += OnMineClickEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFarmOccupationEvent += OnScFarmOccupationEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMineOccupationEvent += OnScMineOccupationEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFarmGiveUpEvent += OnScFarmGiveUpEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMineGiveUpEvent += OnScMineGiveUpEvent;
	}

	/// <summary>
	/// A successful occupation reply only sets ScreenChange to 4. The popup itself is not closed
	/// here.
	/// </summary>
	private void OnScFarmOccupationEvent()
	{
		GameDataManager.GetInstance().ScreenChange = 4;
	}

	private void OnScMineOccupationEvent()
	{
		GameDataManager.GetInstance().ScreenChange = 4;
	}

	/// <summary>
	/// A give-up reply closes the small popup and sets ScreenChange to 7 for farms, or to 8 in the
	/// mine handler below. These are the values SetData and Update test.
	/// </summary>
	private void OnScFarmGiveUpEvent()
	{
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
		GameDataManager.GetInstance().ScreenChange = 7;
	}

	private void OnScMineGiveUpEvent()
	{
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
		GameDataManager.GetInstance().ScreenChange = 8;
	}

	/// <summary>
	/// The data is stored before SetData runs, because SetData takes no parameter and reads
	/// _farmData or _mineData depending on ScreenChange.
	/// </summary>
	private void OnFarmClickEvent(VoUdFarm data)
	{
		_farmData = data;
		SetData();
	}

	private void OnMineClickEvent(VoUdMine data)
	{
		_mineData = data;
		SetData();
	}

	/// <summary>
	/// Fills the popup in three steps. First it copies the owner fields and the type-specific texts
	/// from the data matching ScreenChange. Next it writes the level and the time. Last it picks
	/// the occupant text and the button label from _ownerPlayerID. If ScreenChange is neither 7 nor
	/// 8, the copy step is skipped and the labels use whatever the fields already hold.
	/// </summary>
	private void SetData()
	{
		int num = 0;
		_cityData = GameDataManager.GetInstance().GetCity(UserDataManager.GetInstance().Player.GetECityId());
		// Built fresh on each call from the city's resource army id. OnClickEvent hands it to the
		// player before a battle.
		_battleArmyData = new BattleNpcData(_cityData.ResourceEBattleArmyID, (VoGdBattleBoss)null);
		if (GameDataManager.GetInstance().ScreenChange == 7)
		{
			_ownerResID = _farmData.OwnerFarmID;
			_ownerPlayerID = _farmData.OwnerPlayerID;
			_eResourceProductID = _farmData.EResourceProductID;
			_name = _farmData.Name;
			_eCityID = _farmData.ECityID;
			_level = _farmData.Level;
			_ownerGuildID = _farmData.OwnerGuildID;
			_eGuildMarkID = _farmData.EGuildMarkID;
			_eCountryTypeID = _farmData.ECountryTypeID;
			_remainTime = _farmData.RemainTime;
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_TITLE").text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_FARM_TITLE");
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_DESP").text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_FARM_DESP");
			_strUI_MSGBOX_RES_OCCUPY = GameDataManager.GetInstance().GetLang("UI_MSGBOX_FARM_OCCUPY");
			// Yield is the city's food value scaled by the product's farm rate. The int cast
			// truncates any fraction toward zero, so a product of 155.5 shows as 155.
			num = (int)(_cityData.FoodProductValue * GameDataManager.GetInstance().GetResourceProduct(_eResourceProductID).FarmProductPN);
			// The sprite name is the prefix plus the type number, so FarmType 2 gives farm02.
			_mainImage.spriteName = "farm0" + _farmData.FarmType;
			// A positive bonus is added in brackets after the base yield, so 155 with a bonus of
			// 20 shows 155(+20). Mines have no bonus branch.
			if (_farmData.BonusValue > 0)
			{
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_YIELD").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_YIELD, num + "(+" + _farmData.BonusValue + ")");
			}
			else
			{
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_YIELD").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_YIELD, num.ToString());
			}
		}
		if (GameDataManager.GetInstance().ScreenChange == 8)
		{
			_ownerResID = _mineData.OwnerMineID;
			_ownerPlayerID = _mineData.OwnerPlayerID;
			_eResourceProductID = _mineData.EResourceProductID;
			_name = _mineData.Name;
			_eCityID = _mineData.ECityID;
			_level = _mineData.Level;
			_ownerGuildID = _mineData.OwnerGuildID;
			_eGuildMarkID = _mineData.EGuildMarkID;
			_eCountryTypeID = _mineData.ECountryTypeID;
			_remainTime = _mineData.RemainTime;
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_TITLE").text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MINE_TITLE");
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_DESP").text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MINE_DESP");
			_strUI_MSGBOX_RES_OCCUPY = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MINE_OCCUPY");
			num = (int)(_cityData.CoinProductValue * GameDataManager.GetInstance().GetResourceProduct(_eResourceProductID).MineProductPN);
			_mainImage.spriteName = "mine0" + _mineData.MineType;
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_YIELD").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_YIELD, num.ToString());
		}
		string text = GameTime.GetInstance().ConvertSecToMin(_remainTime);
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_Level").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_Level, _level.ToString());
		_lbTime.text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_TIME, text);
		// An owner id of -1 shows the resource army's translated name as occupant and the hold
		// label. Otherwise the cached name is shown, and the button reads give up for the local
		// player's own resource or rush for anyone else's. Farms use the same mine button texts.
		if (_ownerPlayerID == -1.0)
		{
			// The army name is itself a language key, so it is translated in a second step.
			string text2 = GameDataManager.GetInstance().GetBattleArmyData(_cityData.ResourceEBattleArmyID).Name;
			text2 = GameDataManager.GetInstance().GetLang(text2);
			Debug.Log(text2);
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_OCCUPY").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_OCCUPY, text2);
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_Resbtn1Name").text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MINE_BTN_HOLD");
		}
		else
		{
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_OCCUPY").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_OCCUPY, _name);
			if (_ownerPlayerID == UserDataManager.GetInstance().Player.GetPlayerID())
			{
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_Resbtn1Name").text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MINE_BTN_GIVUP");
			}
			else
			{
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_Resbtn1Name").text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MINE_BTN_RUSH");
			}
		}
	}

	/// <summary>
	/// Counts the strictly positive entries, so {0, 3, -2, 5} gives 2. A null array returns -1,
	/// while an empty one returns 0.
	/// </summary>
	private int GetOwnResCount(int[] list)
	{
		int num = 0;
		if (list == null)
		{
			return -1;
		}
		foreach (int num2 in list)
		{
			if (num2 > 0)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Acts only on btn1 and branches on the owner id cached by SetData or reset by Update. An id
	/// of -1 starts a battle, the local player's id sends a give-up, and any other id sends an
	/// occupation request. Battle and occupation both first compare the title's farm or mine limit
	/// with the number the player already owns.
	/// </summary>
	private void OnClickEvent(GameObject go)
	{
		if (go.name == "btn1")
		{
			if (_ownerPlayerID == -1.0)
			{
				UserDataManager.GetInstance().Player.SetPlayBattleEArmyData(_battleArmyData);
				if (GameDataManager.GetInstance().ScreenChange == 7)
				{
					int farmCount = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID()).FarmCount;
					// The limit check uses <=, so a player at the limit is refused. With FarmCount
					// 3 and three owned farms, 3 <= 3 shows the error and returns before any
					// request is made.
					if (farmCount <= UserDataManager.GetInstance().ResourceProduct.GetOwnFarmList().Count)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_240103);
						return;
					}
					// The first argument differs by type: 1 here and 3 for mines. The resource id
					// comes from the data object, not from the cached _ownerResID.
					Check.GetInstance().CheckBattleTimeAcc(1, _farmData.OwnerFarmID);
				}
				if (GameDataManager.GetInstance().ScreenChange == 8)
				{
					int mineCount = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID()).MineCount;
					if (mineCount <= UserDataManager.GetInstance().ResourceProduct.GetOwnMineList().Count)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_240203);
						return;
					}
					Check.GetInstance().CheckBattleTimeAcc(3, _mineData.OwnerMineID);
				}
			}
			else if (_ownerPlayerID == UserDataManager.GetInstance().Player.GetPlayerID())
			{
				// Giving up needs no capacity check. The popup closes, and ScreenChange is set,
				// only when the matching give-up reply arrives.
				if (GameDataManager.GetInstance().ScreenChange == 7)
				{
					SMSendManager.GetInstance().SendResourceProduct.CsFarmGiveUp(_farmData.OwnerFarmID);
				}
				if (GameDataManager.GetInstance().ScreenChange == 8)
				{
					SMSendManager.GetInstance().SendResourceProduct.CsMineGiveUp(_mineData.OwnerMineID);
				}
			}
			else
			{
				if (GameDataManager.GetInstance().ScreenChange == 7)
				{
					int farmCount2 = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID()).FarmCount;
					if (farmCount2 <= UserDataManager.GetInstance().ResourceProduct.GetOwnFarmList().Count)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_240103);
						return;
					}
					SMSendManager.GetInstance().SendResourceProduct.CsFarmOccupation(_farmData.OwnerFarmID);
				}
				if (GameDataManager.GetInstance().ScreenChange == 8)
				{
					int mineCount2 = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID()).MineCount;
					if (mineCount2 <= UserDataManager.GetInstance().ResourceProduct.GetOwnMineList().Count)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_240203);
						return;
					}
					SMSendManager.GetInstance().SendResourceProduct.CsMineOccupation(_mineData.OwnerMineID);
				}
			}
		}
	}

	private void BuySolder()
	{
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
		PopupEventDispatcher.GetInstance().OpenSolderPopupAction();
	}

	private void Start()
	{
	}

	/// <summary>
	/// Runs every frame while the popup is active and re-reads RemainTime from the stored data, so
	/// the label follows any change to that object without another click. Once the time is zero or
	/// below, the popup is redrawn as army-held: the hold label, the translated name, the level and
	/// 00:00. It also sets _ownerPlayerID to -1, so the next btn1 click takes the battle path.
	/// </summary>
	private void Update()
	{
		if (GameDataManager.GetInstance().ScreenChange == 7)
		{
			_remainTime = _farmData.RemainTime;
			if (_remainTime > 0)
			{
				string time = GameTime.GetInstance().ConvertSecToMin(_remainTime);
				_lbTime.text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_TIME, time);
			}
			else
			{
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_Resbtn1Name").text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MINE_BTN_HOLD");
				// Here the name goes through GetLang, unlike in SetData, which shows _name as
				// given.
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_OCCUPY").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_OCCUPY, GameDataManager.GetInstance().GetLang(_farmData.Name));
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_Level").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_Level, _farmData.Level.ToString());
				_lbTime.text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_TIME, "00:00");
				_ownerPlayerID = -1.0;
			}
		}
		if (GameDataManager.GetInstance().ScreenChange == 8)
		{
			_remainTime = _mineData.RemainTime;
			if (_remainTime > 0)
			{
				string time2 = GameTime.GetInstance().ConvertSecToMin(_remainTime);
				_lbTime.text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_TIME, time2);
			}
			else
			{
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_Resbtn1Name").text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MINE_BTN_HOLD");
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_OCCUPY").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_OCCUPY, GameDataManager.GetInstance().GetLang(_mineData.Name));
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_Level").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_Level, _mineData.Level.ToString());
				_lbTime.text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_RES_TIME, "00:00");
				_ownerPlayerID = -1.0;
			}
		}
	}

	/// <summary>
	/// Detaches the same six handlers Awake attached and drops the references to the UI and data
	/// objects.
	/// </summary>
	private void OnDestroy()
	{
		EventDispatcher.ResourceProductEventDispatcher.GetInstance().FarmClickEvent -= OnFarmClickEvent;
		EventDispatcher.ResourceProductEventDispatcher.GetInstance().MineClickEvent -= OnMineClickEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFarmOccupationEvent -= OnScFarmOccupationEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMineOccupationEvent -= OnScMineOccupationEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFarmGiveUpEvent -= OnScFarmGiveUpEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMineGiveUpEvent -= OnScMineGiveUpEvent;
		_lbs = null;
		_imgBtns = null;
		_sprites = null;
		_mainImage = null;
		_farmData = null;
		_mineData = null;
		_cityData = null;
		_battleArmyData = null;
	}
}
