/*
 * Drives a bar popup where the player can talk to a visiting hero or refresh the visitor, paying
 * gold once the free talks are used up. InitPopup reads the user's bar data and works out the
 * remaining free talks and the talk and refresh prices from spend data. It then fills the labels
 * and the hero face. Button clicks confirm prices through message popups whose callbacks check
 * gold and call SMSendManager. Replies arrive through BarVisitEventDispatcher, whose refresh and
 * talk events rebuild the view, and the talk event also shows a summary of what was gained. Awake
 * gathers widgets, Start subscribes, OnDestroy unsubscribes, and OnEnable/OnDisable keep the
 * object in the shared popup list.
 */
using UnityEngine;
using Model.GameData.vo;
using Model.UserData.vo;
using EventDispatcher;

public class VBarVisitPopup : MonoBehaviour
{
	public UILabel[] _lbs;
	public UIImageButton[] _imgBtns;

	public UISprite _heroFaceSprite;
	public UISlicedSprite _heroBackgroundImg;
	public UIButton[] _btns;

	/// <summary>
	/// Bar record from user data, stored again on each InitPopup that finds one.
	/// </summary>
	public VoUdBar _UserBarData;

	/// <summary>
	/// Free talk allowance, read from world config in Awake.
	/// </summary>
	public int defaultFreeVisitCount;
	public UILabel _lRemainFreeCount;
	public UILabel _lRefreshPrice;
	public int _needGoldToRefresh;

	/// <summary>
	/// The prices are set by InitPopup and read later by the click handlers and gold-check
	/// callbacks. A talk price of 0 means the next talk is free.
	/// </summary>
	public int _needGoldToTalk;

	public string getMsg;
	public string rewardMsg;

	public void InitPopup()
	{
		// Without bar data nothing is updated, and the earlier labels and prices stay as they
		// were.
		if(UserDataManager.GetInstance().Building.GetBarInfo() == null)
		{
			return;
		}
		_UserBarData = UserDataManager.GetInstance().Building.GetBarInfo();

		int refreshCount = UserDataManager.GetInstance().Building.GetBarInfo().RefreshCount;
		refreshCount = Mathf.Clamp(refreshCount, 0, 500);
		int visitCount = UserDataManager.GetInstance().Building.GetBarInfo().VisitCount; //오늘 방문한 횟수
		visitCount = Mathf.Clamp(visitCount, 0, 500);
		// Example: an allowance of 5 with 3 visits leaves 2. With 7 visits the result is -2, which
		// is clamped to 0.
		int remainFreeVisitCount = defaultFreeVisitCount - visitCount;
		remainFreeVisitCount = Mathf.Clamp(remainFreeVisitCount, 0, defaultFreeVisitCount);
		
		_lRemainFreeCount.text = Util.CommonUtil.GetInstance().ConvTagMsg(
			GameDataManager.GetInstance().GetLang("UI_FREECOMMUNICATIONCOUNT"), 
			remainFreeVisitCount);

		_needGoldToTalk = 0;
		// Paying starts once visits reach the allowance, and the spend row is the ordinal of the
		// paid talk. Example: with an allowance of 5, visitCount 5 reads row 1 and visitCount 7
		// reads row 3.
		if(visitCount >= defaultFreeVisitCount)
		{
			_needGoldToTalk = GameDataManager.GetInstance().GetSpendData(visitCount + 1 - defaultFreeVisitCount).BarTalkingPrice;
		}
		// The refresh price comes from row refreshCount + 1, so with no refreshes yet it reads row
		// 1.
		_needGoldToRefresh = GameDataManager.GetInstance().GetSpendData(refreshCount + 1).UpdateBarPrice;

		_lRefreshPrice.text = Util.CommonUtil.GetInstance().ConvTagMsg(
			GameDataManager.GetInstance().GetLang("UI_REFRESHGOLD"), 
			_needGoldToRefresh);

			// The face sprite and the name label both come from the bar visit data for the current
			// visitor id.
			_heroFaceSprite.spriteName = GameDataManager.GetInstance().barVisit.GetBarVisitData(_UserBarData.EBarVistID).ImgName;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_INDEMNIFICATION_DESP").text
			= GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().barVisit.GetBarVisitData
			                                        (_UserBarData.EBarVistID).Name);
	}

	void DisplayRewardList()
	{
	}

	void AddEvent()
	{
		// AddEvent runs once from Start and RemoveEvent from OnDestroy. The dispatcher is a shared
		// singleton holding these delegates, so they must be removed or it would keep calling this
		// destroyed component.
		for(int i = 0 ; i < _btns.Length ; ++i)
		{
			UIEventListener.Get(_btns[i].gameObject).onClick += OnClickEvent;
		}

		for(int i = 0 ; i < _imgBtns.Length ; ++i)
		{
			UIEventListener.Get(_imgBtns[i].gameObject).onClick += OnClickEvent;
		}

		BarVisitEventDispatcher.GetInstance().RefreshBarVisitEvent += OnRefreshHeroData;
		BarVisitEventDispatcher.GetInstance().TalkBarVisitEvent += OnTalkingBarVisit;
		BarVisitEventDispatcher.GetInstance().CloseBarVisitPopupEvent += OnClosePopupEvent;
	}

	void RemoveEvent()
	{
		for(int i = 0 ; i < _btns.Length ; ++i)
		{
			UIEventListener.Get(_btns[i].gameObject).onClick -= OnClickEvent;
		}
		for(int i = 0 ; i < _imgBtns.Length ; ++i)
		{
			UIEventListener.Get(_imgBtns[i].gameObject).onClick -= OnClickEvent;
		}

		BarVisitEventDispatcher.GetInstance().RefreshBarVisitEvent -= OnRefreshHeroData;
		BarVisitEventDispatcher.GetInstance().TalkBarVisitEvent -= OnTalkingBarVisit;
		BarVisitEventDispatcher.GetInstance().CloseBarVisitPopupEvent -= OnClosePopupEvent;
	}

	void OnClickEvent(GameObject go)
	{
		if(go.name == "CancelBtn")
		{
			gameObject.SetActive(false);
		}
		else if(go.name == "RefreshBtn")
		{
			// A refresh always shows a confirmation with the price, and CheckGoldToRefresh is
			// passed as that popup's action.
			PopupEventDispatcher.GetInstance()
				.OpenMsgPopupAction(	1, Util.CommonUtil.GetInstance().ConvTagMsg(
				                    		GameDataManager.GetInstance().GetLang("UI_REFRESHGOLD_POPUP"), 
				                    		_needGoldToRefresh ), string.Empty, CheckGoldToRefresh);
		}
		else if(go.name == "CommunicationBtn")
		{
			// A free talk skips confirmation and sends the request at once.
			if(_needGoldToTalk > 0)
			{
				PopupEventDispatcher.GetInstance()
					.OpenMsgPopupAction(	1, Util.CommonUtil.GetInstance().ConvTagMsg(
			                    				GameDataManager.GetInstance().GetLang("UI_COMMUNICATION_POPUP"), 
			                    				_needGoldToTalk ), string.Empty, CheckGoldToTalk);
			}
			else
			{
				SMSendManager.GetInstance().RequestTalkingBar();
			}
		}
	}

	void CheckGoldToRefresh()
	{
		// Gold is checked here, when the action runs, not when the price was shown. A shortfall
		// shows an error with no action and sends nothing.
		if(UserDataManager.GetInstance().Player.GetPoint() < _needGoldToRefresh)
		{
			PopupEventDispatcher.GetInstance()
				.OpenMsgPopupAction(0, 
				                    GameDataManager.GetInstance().GetLang("UI_PUPGOLD_ERROR"), string.Empty, null);
			return;
		}
		SMSendManager.GetInstance().RequestRefreshBar();
	}

	void CheckGoldToTalk()
	{
		if(UserDataManager.GetInstance().Player.GetPoint() < _needGoldToTalk)
		{
			PopupEventDispatcher.GetInstance()
				.OpenMsgPopupAction(0, 
				                    GameDataManager.GetInstance().GetLang("UI_PUPGOLD_ERROR"), string.Empty, null);
			return;
		}
		SMSendManager.GetInstance().RequestTalkingBar();
	}

	public void OnClosePopupEvent()
	{
	}

	public void OnRefreshHeroData()
	{
		InitPopup();
	}

	/// <summary>
	/// Handles the talk result. arrInven must hold at least nine counts. arrItem, when not null,
	/// holds the item id, item type and amount at indices 0 to 2.
	/// </summary>
	public void OnTalkingBarVisit(int[] arrInven, int[] arrItem, VoUdHero getHero)
	{
		// Each positive inventory slot appends its language label and amount, with a comma before
		// every part after the first. The first six slots use a plus sign and the last three an x.
		// Example: if only slots 0 and 6 are positive, the message has two parts joined by a
		// comma.
		getMsg = string.Empty;

		if(arrInven[0] > 0)
		{
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			getMsg += GameDataManager.GetInstance().GetLang("UI_REWARD_0013_TYPE") + " +" + arrInven[0];
		}

		if(arrInven[1] > 0)
		{
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			getMsg += GameDataManager.GetInstance().GetLang("UI_REWARD_0014_TYPE") + " +" + arrInven[1];
		}

		if(arrInven[2] > 0)
		{
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			getMsg += GameDataManager.GetInstance().GetLang("UI_REWARD_0015_TYPE") + " +" + arrInven[2];
		}

		if(arrInven[3] > 0)
		{
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			getMsg += GameDataManager.GetInstance().GetLang("UI_REWARD_0016_TYPE") + " +" + arrInven[3];
		}

		if(arrInven[4] > 0)
		{
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			getMsg += GameDataManager.GetInstance().GetLang("UI_REWARD_0018_TYPE") + " +" + arrInven[4];
		}
		
		if(arrInven[5] > 0)
		{
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			getMsg += GameDataManager.GetInstance().GetLang("UI_REWARD_0017_TYPE") + " +" + arrInven[5];
		}

		if(arrInven[6] > 0)
		{
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			getMsg += GameDataManager.GetInstance().GetLang("UI_REWARD_0024_TYPE") + " x" + arrInven[6];
		}

		if(arrInven[7] > 0)
		{
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			getMsg += GameDataManager.GetInstance().GetLang("UI_REWARD_0020_TYPE") + " x" + arrInven[7];
		}

		if(arrInven[8] > 0)
		{
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			getMsg += GameDataManager.GetInstance().GetLang("UI_REWARD_0022_TYPE") + " x" + arrInven[8];
		}

		//영웅을 얻은 경우
		_heroBackgroundImg.gameObject.SetActive(false);
		// When a hero is gained the message is assigned, not appended, so any inventory text built
		// above is replaced by the acquisition text.
		if(getHero != null)
		{
			VoGdHero getHeroData = GameDataManager.GetInstance().GetHeroData(getHero.EHeroID);
			_heroBackgroundImg.gameObject.SetActive(true);
			//영웅의 뒤에 오는 배경이미지
			//1단계 각성전 : FPhero_decobg01 : N등급
			//2단계 각성후 : FPhero_decobg02 : R등급
			//3단계 각성후 : FPhero_decobg03 : SR등급

			if(getHeroData.AwakeningLevel <= 0)
			{
				_heroBackgroundImg.spriteName = "FPhero_decobg01";
			}
			else if(getHeroData.AwakeningLevel == 1)
			{
				_heroBackgroundImg.spriteName = "FPhero_decobg02";
			}
			else 
			{
				_heroBackgroundImg.spriteName = "FPhero_decobg03";
			}

			getMsg = Util.CommonUtil.GetInstance().ConvTagMsg(
			GameDataManager.GetInstance().GetLang("UI_Pup_Acquisition"), GameDataManager.GetInstance().GetLang(getHeroData.Name));
		}

		//아이템을 얻은 경우
		if(arrItem != null)
		{
			// The item name is looked up by type. A type that matches none of the three branches
			// appends only the amount.
			if(getMsg.Length > 0)
			{
				getMsg += ", ";
			}
			if(arrItem[1] == (int)Enums.ItemType.PartsItem)
			{
				getMsg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData
				                                                (arrItem[0]).Name);
			}
			else if(arrItem[1] == (int)Enums.ItemType.TimeItem)
			{
				getMsg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData
				                                                (arrItem[0]).Name);
			}
			else if(arrItem[1] == (int)Enums.ItemType.TreasureItem)
			{
				getMsg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData
				                                                (arrItem[0]).Name);
			}
			getMsg += " x" + arrItem[2];
		}

		// Shows the summary, then InitPopup reloads the counts and prices for the next talk.
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(getMsg, false);
		InitPopup();
	}

	void Awake()
	{
		_lbs = GetComponentsInChildren<UILabel>();
		_imgBtns = GetComponentsInChildren<UIImageButton>();

		// Child paths are fixed prefab names. Find returns null if one is renamed, and the
		// GetComponent call would then throw.
		_heroFaceSprite = transform.Find("HeroImage/HeroFace").GetComponent<UISprite>();
		_heroBackgroundImg = transform.Find("HeroImage/SlicedSprite (FPhero_decobg02)").GetComponent<UISlicedSprite>();
		_heroBackgroundImg.gameObject.SetActive(false);
		_btns = GetComponentsInChildren<UIButton>();

		GameDataManager.GetInstance().SetLang(_lbs);

		defaultFreeVisitCount = GameDataManager.GetInstance().GetWorldConfig().MaxBarTalkingCount;

		_lRefreshPrice = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_REFRESHGOLD");
		_lRemainFreeCount = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_FREECOMMUNICATIONCOUNT");
	}

	// Use this for initialization
	void Start ()
	{
		AddEvent();
	}

	void OnEnable()
	{
		// The Contains check keeps the object listed only once, even if it is enabled again.
		if(!UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Add(gameObject);
		}
	}

	void OnDisable()
	{
		if(UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
		}
	}

	void OnDestroy()
	{
		RemoveEvent();
		_imgBtns = null;
		_btns = null;
		_lbs = null;
		_heroFaceSprite = null;
		_heroBackgroundImg = null;
	}
}
