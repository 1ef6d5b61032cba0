/*
 * Shows a popup for a clicked colony city and lets the player attack or bomb it. Awake looks up
 * the popup's labels, sprites and image buttons by name, blanks or hides the parts this popup does
 * not use, wires the buttons to OnClickButton and subscribes OnShow to the colony click event;
 * OnDestroy removes both subscriptions. OnShow stores the clicked colony in _data, which the
 * labels, background and both checks read, so a show has to come before any button click. Attack
 * and bomb each require the target to be one of the six move cities of the player's own colony
 * city and not one of three excluded cities.
 */
using UnityEngine;
using Util;

using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;

public class VColonyListPopup : MonoBehaviour
{
	private UILabel[] _lbs;
	private UISprite[] _sprs;
	private UIImageButton[] _btns;

	private UILabel _txtName;
	private UILabel _txtLevel;
	private UILabel _txtBtn1;
	private UILabel _txtBtn2;

	private UIImageButton _btnAttack;
	private UIImageButton _btnBomb;

	private UISprite _sprBg;

	/// <summary>
	/// Colony last passed to OnShow; the label, background, checks and both requests all read from
	/// it.
	/// </summary>
	private VoUdPlayerColony _data;

		// Use this for initialization
	void Awake ()
	{
		_lbs = base.gameObject.GetComponentsInChildren<UILabel>();
		_sprs = base.gameObject.GetComponentsInChildren<UISprite>();
		_btns = base.gameObject.GetComponentsInChildren<UIImageButton>();

		// GameObject.Find only searches active objects, and the one it finds is switched off while
		// this popup is built.
		GameObject go = GameObject.Find("FastAnimation");
		go.SetActive(false);

		// Only the name and level are filled in later, so the occupy label is hidden and the
		// description, time and yield labels are emptied.
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_OCCUPY").gameObject.SetActive(false);

		_txtName = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_TITLE");
		_txtLevel = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_Level");

		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_DESP").text = string.Empty;
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_SETTLEMENT01").text = string.Empty;

		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_TIME").text = string.Empty;
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_TOWN_TIME").text = string.Empty;

		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_YIELD").text = string.Empty;

		_txtBtn1 = CommonUtil.GetInstance().GetLabel(_lbs, "lb_Resbtn1Name");
		_txtBtn2 = CommonUtil.GetInstance().GetLabel(_lbs, "lb_btn2");

		_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_ATTACK");
		_txtBtn2.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN_TITTLE");

		_btnAttack = CommonUtil.GetInstance().GetImgButton(_btns, "btn1");
		_btnBomb = CommonUtil.GetInstance().GetImgButton(_btns, "btn2");

		CommonUtil.GetInstance().GetImgButton(_btns, "btn3").gameObject.SetActive(false);
		CommonUtil.GetInstance().GetImgButton(_btns, "btn4").gameObject.SetActive(false);

		_sprBg = CommonUtil.GetInstance().GetSprite(_sprs, "MainImage");

		// Every image button found, including the hidden btn3 and btn4, gets OnClickButton; the
		// switch there acts only on btn1 and btn2.
		foreach (UIImageButton btn in _btns) {
			UIEventListener.Get(btn.gameObject).onClick += OnClickButton;
		}

		// Paired with the removal in OnDestroy so the dispatcher stops calling OnShow once this
		// popup is gone.
		ColonyEventDispatcher.GetInstance().OnClickColony += OnShow;
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnDestroy ()
	{
		ColonyEventDispatcher.GetInstance().OnClickColony -= OnShow;

		foreach (UIImageButton btn in _btns) {
			UIEventListener.Get(btn.gameObject).onClick -= OnClickButton;
		}

		_lbs = null;
		_sprs = null;
		_btns = null;
		_txtName = null;
		_txtLevel = null;
		_txtBtn1 = null;
		_txtBtn2 = null;
		_btnAttack = null;
		_btnBomb = null;
		_sprBg = null;
	}

	/// <summary>
	/// Callback of the no-soldiers popup: a barracks level of 0 or less shows an error, otherwise
	/// the small popup closes and the soldier popup opens.
	/// </summary>
	private void BuySolder(){
		long btLv = UserDataManager.GetInstance().Building.GetBuildingLevel((int)Enums.BuildingIdx.Barracks);

		if(btLv <= 0){
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance ().STR_ERROR_290004, string.Empty);
		}else{
			PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
			PopupEventDispatcher.GetInstance().OpenSolderPopupAction();
		}
	}

	public void OnClickButton(GameObject go){

		// Buttons are told apart by their GameObject name, which must match the names looked up in
		// Awake.
		switch (go.name) {
		case "btn1":

			if(checkAttack()){
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				int count = UserDataManager.GetInstance().Player.GetSoldierCount();

				// With no soldiers, a two-button message offers BuySolder and no attack is sent.
				if(count == 0){
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction (1, GameDataManager.GetInstance().STR_ERROR_340203, string.Empty,BuySolder);
					return;
				}else{
					List<double> heroList = new List<double>();
					
					VoUdBattleFormation voBf =  UserDataManager.GetInstance().GetSelectedBFormation();

					// With no selected formation the hero check is skipped and the request still
					// goes out. Hero ids {0, 0, 0} give heroCount 0 and an error; {0, 12, 0} give
					// 1 and the attack proceeds.
					if(voBf != null){
						heroList = voBf.ListHero;
						int heroCount = 0;

						foreach(double h in heroList){

							if(h > 0){
								heroCount ++;
							}
						}

						if(heroCount == 0){
							PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().STR_ERROR_BF_NOHERO);
							return;
						}
					}
				}

				// The page value from UIEventDispatcher is sent reduced by one, so page 1 is sent
				// as 0.
				SMSendManager.GetInstance().RequestColonyAttack(_data.OwnerPlayerColonyID, _data.EColonyCityID, UIEventDispatcher.GetInstance().colonyPage - 1);
			}

			break;
		case "btn2":
			if(checkBomb()){
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				ColonyEventDispatcher.GetInstance().OnClickColonyBombAction(_data.EColonyCityID, _data.OwnerPlayerColonyID, _data.Name);
			}
			break;

		}
	}

	public void OnShow(VoUdPlayerColony data){
		_data = data;
		setLabel();
		setBg();

		// A colony of the player's own country type gets neither attack nor bomb; OnShow does not
		// turn the buttons back on for later colonies.
		if(_data.ECountryTypeID == UserDataManager.GetInstance().Player.GetEcountryTypeID()){
			_btnAttack.gameObject.SetActive(false);
			_btnBomb.gameObject.SetActive(false);
		}
	}

	private void setLabel(){
		_txtName.text = _data.Name;
		_txtLevel.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_MSGBOX_NPC_LEVEL"), _data.Level.ToString());
	}

	private void setBg(){
		// Sprite name is built from the country type, e.g. type 2 gives "area_city02".
		_sprBg.spriteName = "area_city0" + _data.ECountryTypeID.ToString();
	}

	private bool checkAttack(){
		VoGdColonyCity city = GameDataManager.GetInstance().GetColonyCity(UserDataManager.GetInstance().Colony.GetPlayerColony().EColonyCityID);
		
		// The target counts as reachable only if it equals one of the six MoveCity ids of the city
		// the player's colony sits on.
		if(city.MoveCity1 == _data.EColonyCityID || city.MoveCity2 == _data.EColonyCityID || city.MoveCity3 == _data.EColonyCityID || city.MoveCity4 == _data.EColonyCityID || city.MoveCity5 == _data.EColonyCityID || city.MoveCity6 == _data.EColonyCityID){

			// These three cities are reachable but cannot be attacked, and they get a separate
			// error.
			if(_data.EColonyCityID == (int)ENewColonyCity.IsabelaCityIgnited || _data.EColonyCityID == (int)ENewColonyCity.KohlerCampsite || _data.EColonyCityID == (int)ENewColonyCity.GorCamp){
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_461703"));
				return false;
			}
			return true;
		}else{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_640603"));
			return false;
		}
	}

	private bool checkBomb(){
		VoGdColonyCity city = GameDataManager.GetInstance().GetColonyCity(UserDataManager.GetInstance().Colony.GetPlayerColony().EColonyCityID);
		
		if(city.MoveCity1 == _data.EColonyCityID || city.MoveCity2 == _data.EColonyCityID || city.MoveCity3 == _data.EColonyCityID || city.MoveCity4 == _data.EColonyCityID || city.MoveCity5 == _data.EColonyCityID || city.MoveCity6 == _data.EColonyCityID){
			if(_data.EColonyCityID == (int)ENewColonyCity.IsabelaCityIgnited || _data.EColonyCityID == (int)ENewColonyCity.KohlerCampsite || _data.EColonyCityID == (int)ENewColonyCity.GorCamp){
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_641303"));
				return false;
			}
			// Bombing needs a nonzero count in at least one of the first three explosive slots;
			// the popup shown otherwise offers OnGoShop.
			if(UserDataManager.GetInstance().Colony.GetPlayerColony().Explosive[0] == 0 &&
			   UserDataManager.GetInstance().Colony.GetPlayerColony().Explosive[1] == 0 &&
			   UserDataManager.GetInstance().Colony.GetPlayerColony().Explosive[2] == 0){
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1,GameDataManager.GetInstance().GetLang("ERROR_641305"),string.Empty,OnGoShop);	//필요한 폭탄 부족
				return false;
			}
			return true;
		}else{
			// Unlike checkAttack, an unreachable target and an excluded city show the same message
			// here.
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_641303"));
			return false;
		}
	}

	/// <summary>
	/// Opens the colony item shop from the not-enough-explosives popup.
	/// </summary>
	public void OnGoShop()
	{
		PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.COLONY_ITEM_SHOP);
	}
}
