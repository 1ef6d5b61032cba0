/*
 * Shows a paged list of colony entries and relays colony battle and chat events to the screen.
 * Awake finds buttons and labels by name, then subscribes to colony, chat and click events;
 * OnDestroy removes the same handlers. Init stores the colony id and restores the page saved in
 * UIEventDispatcher.colonyPage. OnReciveData reads player data from UserDataManager, computes the
 * page count, rebuilds one list object per entry and shows or hides the paging buttons. Back and
 * Next change the page and request that page, and the reply comes back through OnReciveColonyList
 * into OnReciveData.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;
using EventDispatcher;
using Model.GameData.vo;

public class VMColonyList : MonoBehaviour {
	private UIImageButton[] _btns;
	private UILabel[] _lbs;
	private UIImageButton _btnBack;
	private UIImageButton _btnClose;
	private UIImageButton _btnNext;
	private UILabel _txtBack;
	private UILabel _txtNext;
	private UILabel _txtColonyType;

	private int _colonyId = 0;
	/// <summary>
	/// One-based page number: setButton hides Back at page 1, and requests send _currentPage-1.
	/// </summary>
	private int _currentPage;
	private int _totalPage;

	private UILabel _colonyChat;

	/// <summary>
	/// Holds the instantiated list objects so removeCity can destroy them before each rebuild.
	/// </summary>
	List<GameObject> _arrCityList;
	List<VoUdPlayerColony> _arrDataList;

	void Awake() {		
		_arrCityList = new List<GameObject>();
		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();

		_btnBack = Util.CommonUtil.GetInstance().GetImgButton( _btns, "BackBtn" );
		_btnClose = Util.CommonUtil.GetInstance().GetImgButton( _btns, "Close" );
		_btnNext = Util.CommonUtil.GetInstance().GetImgButton( _btns, "NextBtn" );
		_txtBack = Util.CommonUtil.GetInstance().GetLabel( _lbs, "UI_SETTLEMENT_BACK_BTN" );
		_txtNext = Util.CommonUtil.GetInstance().GetLabel( _lbs, "UI_SETTLEMENT_NEXT_BTN" );
		_txtColonyType = Util.CommonUtil.GetInstance().GetLabel( _lbs, "UI_SETTLEMENT_TYPE_0001_NAME" );
		
		UIEventListener.Get(_btnBack.gameObject).onClick += OnClickBtn;
		UIEventListener.Get(_btnClose.gameObject).onClick += OnClickBtn;
		UIEventListener.Get(_btnNext.gameObject).onClick += OnClickBtn;
		
		ColonyEventDispatcher.GetInstance().OnReciveColonyList += OnReciveData;
		ColonyEventDispatcher.GetInstance().OnReciveColonyAttacked += OnReciveAttacked;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttacked += OnReciveAttacked;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttack += OnSucess;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBattleFailed += OnBattleFailed;

		GameDataManager.GetInstance().SetLang(_lbs);
		// Expects a child named "chat" holding a UILabel; clicks on that label's parent open large
		// popup 43.
		_colonyChat = this.transform.Find("chat").GetComponentInChildren<UILabel>();
		
		UIEventListener.Get(_colonyChat.transform.parent.gameObject).onClick += ChatClick;
		_colonyChat.text = string.Empty;
	}

	void Start () {
		NetworkEventDispatcher.GetInstance().ScReceiveChatMsgEvent += OnScReceiveChatMsgEvent;
		// Scales the background width by the aspect ratio over 1.5, so a 3:2 screen gives 1 and
		// 1920x1080 gives about 1.185.
		this.transform.Find("BackGround").transform.localScale = new Vector3((float)Screen.width / (float)Screen.height / 1.5f ,1,1);
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Mirrors every subscription made in Awake and Start, so the singleton dispatchers keep no
	/// handler pointing at this destroyed component.
	/// </summary>
	void OnDestroy() {
		UIEventListener.Get(_btnBack.gameObject).onClick -= OnClickBtn;
		UIEventListener.Get(_btnClose.gameObject).onClick -= OnClickBtn;
		UIEventListener.Get(_btnNext.gameObject).onClick -= OnClickBtn;
		
		ColonyEventDispatcher.GetInstance().OnReciveColonyAttacked -= OnReciveAttacked;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttacked -= OnReciveAttacked;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttack -= OnSucess;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBattleFailed -= OnBattleFailed;
		ColonyEventDispatcher.GetInstance().OnReciveColonyList -= OnReciveData;
		NetworkEventDispatcher.GetInstance().ScReceiveChatMsgEvent -= OnScReceiveChatMsgEvent;

		UIEventListener.Get(_colonyChat.transform.parent.gameObject).onClick -= ChatClick;

		_btns = null;
		_lbs = null;
		_btnBack = null;
		_btnClose = null;
		_btnNext = null;
		_txtColonyType = null;
		_txtBack = null;
		_txtNext = null;
		removeCity();
		_arrCityList = null;
	}

	private void OnScReceiveChatMsgEvent(VoUdChatMsg obj){
		// Only messages with IsSystem == -1 and ChatType 2, 3 or 4 change the label; each fills
		// its template with the sender nick and the first ChatMsg element.
		if(obj.IsSystem == -1){
			if(obj.ChatType == 2){ // 식민지 전투시작.
				_colonyChat.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_32"),obj.SendNick,obj.ChatMsg[0]);
			}else if(obj.ChatType == 3){ // 공격받음 결과(데미지획득)
				_colonyChat.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_33"),obj.SendNick,obj.ChatMsg[0]);
			}else if(obj.ChatType == 4){ // 식민지 전투 종류
				_colonyChat.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_34"),obj.SendNick,obj.ChatMsg[0]);
			}
		}
	}
	
	private void ChatClick(GameObject go){
		PopupEventDispatcher.GetInstance().OpenLargePopAction(43);
	}

	/// <summary>
	/// Shows the error popup, then rebuilds the list from the data already held, without requesting
	/// new data.
	/// </summary>
	public void OnBattleFailed(){
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_641302"));
		setCity();
	}
	
	public void OnSucess(int type){
		setCity();
	}
	
	public void OnReciveAttacked(string userName , int defence, int flag) {
		// 추행방해인경우.
		if(flag == 1 || flag == 2 || flag == 3){
			UILabel msgLb = GameObject.Find("ItemMessage").GetComponent<UILabel>();
			msgLb.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_ATTACK_GIVE_DEFENCE");
			GameObject.Find("VMController").GetComponent<VMController>().TopMessage(msgLb);
			GameDataManager.GetInstance().ScreenChange = 13;
		}else{
			UILabel msgLb = GameObject.Find("ItemMessage").GetComponent<UILabel>();
			msgLb.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_ATTACK_DEMAGED"), userName, defence.ToString());
			GameObject.Find("VMController").GetComponent<VMController>().TopMessage(msgLb);
		}
	}
	
	/// <summary>
	/// The page comes from the saved colonyPage, so reopening returns to the last page viewed.
	/// OnReciveData is then called directly and uses whatever colony data is already stored.
	/// </summary>
	public void Init(int colonyID) {
		_colonyId = colonyID;
		
		_currentPage = UIEventDispatcher.GetInstance().colonyPage;

		_txtColonyType.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetColonyCityType( GameDataManager.GetInstance().GetColonyCity(colonyID).EColonyTypeID ).Name);

		OnReciveData();
	}
	
	public void OnClickBtn(GameObject go) {	
		switch(go.name) {
			case "BackBtn":
				// The page changes before the request, and the request index is zero-based, so
				// going back from page 2 requests index 0. The buttons refresh only when the reply
				// reaches OnReciveData.
				if(_currentPage > 1) {
					EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
					_currentPage--;
					SMSendManager.GetInstance().RequestColonyList(_colonyId , _currentPage-1);
				}
				break;		
			case "NextBtn":
				if(_currentPage < _totalPage) {
					EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
					_currentPage++;
					SMSendManager.GetInstance().RequestColonyList(_colonyId , _currentPage-1);
				}
				break;
			case "Close":
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				GameDataManager.GetInstance().ScreenChange = 13;
				break;
		}
	}
	
	public void OnReciveData() {
		_arrDataList = UserDataManager.GetInstance().Colony.GetColonyPlayers();
		int playerCount = UserDataManager.GetInstance().Colony.GetColonyPlayerCount(_colonyId);
		// Ten entries per page, rounded up: 25 players gives 2.5 and then 3 pages. Zero players
		// still gives one page, so page 1 is both first and last.
		_totalPage = (playerCount == 0) ? 1 : (int)System.Math.Ceiling((double)(playerCount / (float)10));
		
		setCity();
		setButton();
		
		// Runs only when the previous screen index is 14 and WinType is nonzero. WinType is reset
		// before the popup, so later refreshes do not show the result again.
		if(GameDataManager.GetInstance().OldScreenIndex == 14 && ColonyEventDispatcher.GetInstance().WinType != 0) {
			VoGdColonyBattle battle = GameDataManager.GetInstance().GetColonyBattle(ColonyEventDispatcher.GetInstance().WinType);

			int emy = battle.EnemyDemage;
			int own = battle.PlayerDamege;
			int medal = ColonyEventDispatcher.GetInstance().Medal;
			int point = ColonyEventDispatcher.GetInstance().Point;

			ColonyEventDispatcher.GetInstance().WinType = 0;
			showBattleResultPopup(emy,own,medal,point);
		}
	}

	private void showBattleResultPopup(int emDef, int ownDef, int medal,int point){
		string[] strList = new string[] {emDef.ToString(), ownDef.ToString(), medal.ToString(), point.ToString()};
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_ATTACK_DEMAGE"),strList));
		// Only Medal is reset here; Point keeps its value.
		ColonyEventDispatcher.GetInstance().Medal = 0;
	}
	
	public void OnClickCity(GameObject go) {
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		
		PopupEventDispatcher.GetInstance().OpenSmallPopEventAction();
		ColonyEventDispatcher.GetInstance().OnClickColonyAction( go.GetComponent<VBtnColony>().GetData() );
	}
	
	private void setButton() {
		// Back is hidden on page 1, and Next is hidden when the current page equals the total, so
		// both are hidden when there is a single page.
		if(_currentPage == 1) {
			_btnBack.gameObject.SetActive(false);
			_txtBack.gameObject.SetActive(false);
		} else {
			_btnBack.gameObject.SetActive(true);
			_txtBack.gameObject.SetActive(true);
		}
		
		if(_currentPage == _totalPage) {
			_btnNext.gameObject.SetActive(false);
			_txtNext.gameObject.SetActive(false);
		} else {
			_btnNext.gameObject.SetActive(true);
			_txtNext.gameObject.SetActive(true);
		}
	}
	
	private void setCity() {
		removeCity();
		
        // i counts down from Count, but the index len-(i+1) runs from 0 up to len-1, so objects
        // are created in list order. Each object gets its position and entry through SetData.
        for (int i = _arrDataList.Count, len = i; i-- > 0; ) {
            GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Colony/ColonyListObject"));
			obj.name = "BtnColony_" + _arrDataList[len-(i+1)].EColonyCityID;
			// Scale is reset to 1 after reparenting under this transform.
			obj.transform.parent = this.transform;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.GetComponent<VBtnColony>().SetData((len-(i+1)), _arrDataList[len-(i+1)]);
			
			UIEventListener.Get(obj).onClick += OnClickCity;
			
			_arrCityList.Add(obj);
        }
		// Saves the current page for Init to restore.
		UIEventDispatcher.GetInstance().colonyPage = _currentPage;
	}
	
	private void removeCity() {
        // Destroys the objects from last to first, then clears the list; an empty list does
        // nothing.
        for (int i = _arrCityList.Count, len = i; i-- > 0; ) {
			Destroy (_arrCityList[i].gameObject);
			_arrCityList[i] = null;
		}
		_arrCityList.Clear();
	}
}
