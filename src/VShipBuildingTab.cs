/*
 * Runs the ship-building tab: ten worker slot buttons, a worker detail panel with a rebirth
 * button, a workshop info label, and sub-forms that are switched by the current tab type. Awake
 * wires the workers and the workshop events, asks for ship-building info, and picks the first tab.
 * If the player is in no room it opens the info tab; if the room's nickname matches the player's
 * it opens the master view; otherwise it opens the guest view. Each server event updates
 * _currentTabType and calls setForm, which hides every sub-panel and then shows the pair for that
 * tab. Data events also redraw the worker slots and the info text.
 */
using UnityEngine;
using Model.GameData.vo;
using Util;


public class VShipBuildingTab : MonoBehaviour
{
	#region definition unity gameobject
	public GameObject Worker01GO;
	public GameObject Worker02GO;
	public GameObject Worker03GO;
	public GameObject Worker04GO;
	public GameObject Worker05GO;
	public GameObject Worker06GO;
	public GameObject Worker07GO;
	public GameObject Worker08GO;
	public GameObject Worker09GO;
	public GameObject Worker10GO;
	public GameObject ShipListGO;
	public GameObject RoomListGO;
	public GameObject BasicGO;
	public GameObject TeamCreateGO;
	public GameObject TeamGO;
	public GameObject ResultAnimationGO;
	#endregion definition unity gameobject
	
	#region definition component
	private UILabel[] _lbs;
	private UISprite[] _spr;
	private UIImageButton[] _btns;
	
	/// <summary>
	/// Ten worker slots in the order Worker01GO to Worker10GO; the slot index is the worker index
	/// passed to the workshop data.
	/// </summary>
	private GameObject[] _arrWorker;
	
	private UILabel _txtShipInfo;
	
	private UILabel _txtShipWokerName;
	private UILabel _txtShipWokerReBorn;
	private UILabel _txtShipWorkerLv;
	private UILabel _txtShipWorkerSkill1;
	private UILabel _txtShipWorkerSkill2;
	
	private UIImageButton _btnReBorn;
	
	/// <summary>
	/// Worker shown in the detail panel; setWorkerTab sets it to slot 0 when nothing has been
	/// picked yet.
	/// </summary>
	private VBtnShipWorker _currentWorker;
	private ShipBuildingTabType _currentTabType;
	/// <summary>
	/// Ship passed in by OnSwitchForm; only the room-create tab hands it to its form.
	/// </summary>
	private VoGdShip _currentShip;

	
	public enum ShipBuildingTabType
	{
		INFO_TAB,
		ROOM_CREATE_TAB,
		ROOM_TAB_MASTER,
		ROOM_TAB_GUEST
	}

	#endregion definition component
	#region life cycle
	private void Awake()
	{
		// Hides the result animation before anything else, so it is not visible until a ship is
		// built.
		ResultAnimationGO.GetComponent<VAnimationBuildingShip>().Hide();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		_spr = gameObject.GetComponentsInChildren<UISprite>();

		_arrWorker = new GameObject[10];
		_arrWorker[0] = Worker01GO;
		_arrWorker[1] = Worker02GO;
		_arrWorker[2] = Worker03GO;
		_arrWorker[3] = Worker04GO;
		_arrWorker[4] = Worker05GO;
		_arrWorker[5] = Worker06GO;
		_arrWorker[6] = Worker07GO;
		_arrWorker[7] = Worker08GO;
		_arrWorker[8] = Worker09GO;
		_arrWorker[9] = Worker10GO;
		
		for (int i = 0; i < 10; i++)
		{
			UIEventListener.Get(_arrWorker[i]).onClick += OnClickWorker;
		}
		
		_txtShipInfo = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_INFO");		
		_txtShipWokerName = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_WORKER_1");
		_txtShipWokerReBorn = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_TIPS_REBORN");
		_txtShipWorkerLv = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_TIPS");
		_txtShipWorkerSkill1 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_TIPS_FUNC1");
		_txtShipWorkerSkill2 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_TIPS_FUNC2");
		
		_btnReBorn = CommonUtil.GetInstance().GetImgButton(_btns, "RebornBtn");
		UIEventListener.Get(_btnReBorn.gameObject).onClick += OnClickBtn;
		
		GameDataManager.GetInstance().SetLang(_lbs);

		WorkshopEventDispatcher.GetInstance().OnReciveShipBuingingInfo += OnReciveData;
		// A rebirth reply redraws the worker slots and info through the same handler as the
		// ship-building info reply.
		WorkshopEventDispatcher.GetInstance().OnReciveWorkerReBorn += OnReciveData;
		WorkshopEventDispatcher.GetInstance().OnSwitchForm += OnSwitchForm;
		WorkshopEventDispatcher.GetInstance().OnReciveMakeShip+= OnMakeShip;
		WorkshopEventDispatcher.GetInstance().OnReciveShipRoomJoin += OnJoinRoom;
		WorkshopEventDispatcher.GetInstance().OnReciveMakeShipRoom += OnRecieveCreateRoom;

		SMSendManager.GetInstance ().ReqeustMakeShipInfo ();

		if (UserDataManager.GetInstance ().WorkShop.GetCurrentRoom () == null) {
			_currentTabType = ShipBuildingTabType.INFO_TAB;
		}
		else if (UserDataManager.GetInstance ().WorkShop.GetCurrentRoom ().NickName ==
			UserDataManager.GetInstance ().Player.GetNickName ()) {
			_currentTabType = ShipBuildingTabType.ROOM_TAB_MASTER;
		} else {
			_currentTabType = ShipBuildingTabType.ROOM_TAB_GUEST;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
	
	private void OnDestroy()
	{
		for (int i = 0; i < 10; i++)
		{
			UIEventListener.Get(_arrWorker[i]).onClick -= OnClickWorker;
			_arrWorker[i] = null;
		}
		_arrWorker = null;
		_txtShipInfo = null;
		_txtShipWokerName = null;
		_txtShipWokerReBorn = null;
		_txtShipWorkerLv = null;
		_txtShipWorkerSkill1 = null;
		_txtShipWorkerSkill1 = null;
		
		UIEventListener.Get(_btnReBorn.gameObject).onClick -= OnClickBtn;
		_btnReBorn = null;
		
		ShipListGO = null;
		RoomListGO = null;
		BasicGO = null;
		TeamCreateGO = null;
		TeamGO = null;
		_currentShip = null;

		WorkshopEventDispatcher.GetInstance().OnReciveShipBuingingInfo -= OnReciveData;
		WorkshopEventDispatcher.GetInstance().OnReciveWorkerReBorn -= OnReciveData;
		WorkshopEventDispatcher.GetInstance().OnSwitchForm -= OnSwitchForm;
		WorkshopEventDispatcher.GetInstance().OnReciveMakeShip-= OnMakeShip;
		WorkshopEventDispatcher.GetInstance().OnReciveShipRoomJoin -= OnJoinRoom;
		WorkshopEventDispatcher.GetInstance().OnReciveMakeShipRoom -= OnRecieveCreateRoom;
	}
	#endregion life cycle
	
	#region event handler
	public void OnReciveData()
	{
		setWorkerTab();
		setShipInforLabel();
		setForm();
	}

	public void OnJoinRoom()
	{
		_currentTabType = ShipBuildingTabType.ROOM_TAB_GUEST;
		setForm();
	}

	public void OnRecieveCreateRoom()
	{
		_currentTabType = ShipBuildingTabType.ROOM_TAB_MASTER;
		setForm();
	}

	public void OnMakeShip(BuildingShipData data)
	{
		_currentTabType = ShipBuildingTabType.INFO_TAB;
		setForm();
		setWorkerTab();
		setShipInforLabel();

		// Starts the animation after setForm, because setForm hides ResultAnimationGO; in the
		// other order the animation would be hidden at once.
		ResultAnimationGO.GetComponent<VAnimationBuildingShip>().StartAnimation(data);
	}

	public void OnSwitchForm(ShipBuildingTabType type, VoGdShip data)
	{
		_currentTabType = type;
		// The ship is kept so that setForm can pass it to the create-room form when type is
		// ROOM_CREATE_TAB.
		_currentShip = data;
		setForm();
	}
	#endregion event handler
	
	#region ui event handler
	public void OnClickWorker(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		// The clicked slot becomes the selection even when it is empty; only slots holding data
		// redraw the detail panel.
		_currentWorker = go.GetComponent<VBtnShipWorker>();
		if (_currentWorker.GetData() != null) {
			setWorkerTab();
		}
	}
	
	public void OnClickBtn(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		switch(go.name)
		{
        case "RebornBtn":
			// The confirm popup opens only for a level-10 worker, and rebornReq runs only after
			// the player accepts.
			if( checkReborn()) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_TIPS_INFOR") , string.Empty, rebornReq);
			}
			break;
		}
	}
	#endregion ui event handler
	
	#region implements
	private bool checkReborn() {
		// 먼저 만렙인가 확인 10렙 일경우에만 리본 가능해야합니다.
		if (UserDataManager.GetInstance().WorkShop.GetLevel( _currentWorker.GetWorkerIndex()) == 10) {
						return true;
				}
		return false;
	}

	private void rebornReq()
	{
		// The server expects a one-based worker number, so slot 0 is sent as 1.
		SMSendManager.GetInstance().ReqeustRebirthWorker(_currentWorker.GetWorkerIndex() + 1);
	}
	
	private void setWorkerTab()
	{
		// Set to the length of the level array, not to a level; it is only compared with 0 below,
		// to tell whether any worker data exists.
		int maxlevel = UserDataManager.GetInstance().WorkShop.GetWorkerLevels().Length;
		
		// Reads indexes 0 to 9, so the level array must hold at least ten entries.
		for (int i = 0; i < 10; i++)
		{
			int level = UserDataManager.GetInstance().WorkShop.GetWorkerLevels()[i];
			if (level > 0)
			{
				// Slots with a level get a 110 by 110 click box; empty slots get a zero-size box,
				// so they cannot be clicked.
				_arrWorker[i].GetComponent<BoxCollider>().size = new Vector3(110, 110, 0);
				_arrWorker[i].GetComponent<VBtnShipWorker>().SetData(GameDataManager.GetInstance().GetShipWorkerLevel(UserDataManager.GetInstance().WorkShop.GetWorkerLevels()[i]), i);
			}
			else
			{
				_arrWorker[i].GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
				_arrWorker[i].GetComponent<VBtnShipWorker>().SetData(null, i);
			}
		}
		
		if (maxlevel > 0)
		{
			_currentWorker = _currentWorker ?? _arrWorker[0].GetComponent<VBtnShipWorker>();
			
			_txtShipWorkerSkill1.text = _currentWorker.GetSkill1Name();
			_txtShipWorkerSkill2.text = _currentWorker.GetSkill2Name();
			_txtShipWokerName.text = _currentWorker.GetWorkerName();
			_txtShipWorkerLv.text = _currentWorker.GetWorkerLevel();
			_txtShipWokerReBorn.text = _currentWorker.GetReborn();

				// The rebirth button is visible only when the selected worker is at level 10 or
				// higher, which matches the checkReborn gate.
				if (UserDataManager.GetInstance().WorkShop.GetLevel(_currentWorker.GetWorkerIndex()) < 10) {
						_btnReBorn.gameObject.SetActive(false);
				} else {
						_btnReBorn.gameObject.SetActive(true);	
				}
		}
		else
		{
			_txtShipWorkerSkill1.text = string.Empty;
			_txtShipWorkerSkill2.text = string.Empty;
			_txtShipWokerName.text = string.Empty;
			_txtShipWorkerLv.text = string.Empty;
			_txtShipWokerReBorn.text = string.Empty;
			_btnReBorn.gameObject.SetActive(false);
		}
	}
	
	private void setShipInforLabel()
	{
		string[] msgs = new string[5];
		msgs[0] = UserDataManager.GetInstance().WorkShop.GetTotalLevel().ToString();
		msgs[1] = UserDataManager.GetInstance().WorkShop.GetNormalRate().ToString();
		msgs[2] = UserDataManager.GetInstance().WorkShop.GetHighRate().ToString();
		msgs[3] = UserDataManager.GetInstance().WorkShop.GetMakeShipPrice().ToString();
		
		// A price equal to the previous one counts as a drop, so PRICE_UP shows only on a strict
		// increase.
		if (UserDataManager.GetInstance().WorkShop.GetMakeShipPrice() > UserDataManager.GetInstance().WorkShop.GettBeforeMakeShipPrice())
		{
			msgs[4] = GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_PRICE_UP");
		}
		else
		{
			msgs[4] = GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_PRICE_DOWN");
		}
		
		// Puts the five values into the localised template in array order, from total level to the
		// price trend text.
		_txtShipInfo.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_INFO"), msgs);
	}
	
	private void setForm()
	{
		// Every sub-panel, including the result animation, is hidden first, so exactly one tab's
		// pair is visible afterwards.
		ShipListGO.GetComponent<VListShip>().Hide();
		RoomListGO.GetComponent<VListShipRoom>().Hide();
		BasicGO.GetComponent<VFormBuildingShip>().Hide();
		TeamCreateGO.GetComponent<VFormCreateShipRoom>().Hide();
		TeamGO.GetComponent<VFormShipRoom>().Hide();
		ResultAnimationGO.GetComponent<VAnimationBuildingShip>().Hide();
		
		switch (_currentTabType)
		{
			case ShipBuildingTabType.INFO_TAB:
				BasicGO.GetComponent<VFormBuildingShip>().Show();
				ShipListGO.GetComponent<VListShip>().Show();
				break;
			case ShipBuildingTabType.ROOM_CREATE_TAB:
				TeamCreateGO.GetComponent<VFormCreateShipRoom>().Show(_currentShip);
				// The room list gets true only on the create tab; both room views pass false.
				RoomListGO.GetComponent<VListShipRoom>().Show(_currentTabType, true);
				break;
			case ShipBuildingTabType.ROOM_TAB_MASTER:
				// The room form is shown with 0 for the room's master and 1 for a guest.
				TeamGO.GetComponent<VFormShipRoom>().Show( 0 );
				RoomListGO.GetComponent<VListShipRoom>().Show(_currentTabType, false);
				break;
			case ShipBuildingTabType.ROOM_TAB_GUEST:
				TeamGO.GetComponent<VFormShipRoom>().Show(1);
				RoomListGO.GetComponent<VListShipRoom>().Show(_currentTabType, false);
				break;
		}
	}

	private void OnDisable()
	{
		// Disabling the tab destroys it, so OnDestroy removes every worker and dispatcher
		// subscription.
		Destroy(gameObject);
	}
	#endregion implements
}
