/*
 * Drives the home city map. It localizes labels, sorts the child buttons into building buttons and
 * four resource slots (two farms, two mines), and shows or hides them by the player's level, title
 * data and city id. A two-finger pinch switches between zoom-in and zoom-out, and Start derives
 * the drag ranges for both from the background size and the screen aspect. A building click raises
 * a city event and opens a small popup, while a farm or mine slot switches the screen to its
 * production map. Building level-ups arrive through a city event, refresh labels and play a shared
 * level-up animation, and while the object is enabled, area-attacked events rebuild the building
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using EventDispatcher;

using Model.GameData.vo;
using Model.UserData.vo;

public class VMCity : DragablePanel
{
	private List<VoGdResourceProduct>	_resProductList;
	public GameObject 					ASBuildingLvupEffect;

	/// <summary>
	/// Holds every UIButton under the map, including the four resource slots, which the building
	/// loops skip by name.
	/// </summary>
	private UIButton[]					_buildingBtns;
	/// <summary>
	/// Resource slots by fixed position: 0 and 1 are farms, 2 and 3 are mines. OnClickEvent treats
	/// a slot whose sprite is still farmgang2 or minegang2 as locked.
	/// </summary>
	private UIButton[]					_resBtn;

	private UILabel[]					_labels;

	private VoGdPlayerTitle				_playerTitleData;

	private string						_strUI_TIPS_HOME_FARM;
	private string						_strUI_TIPS_HOME_MINE;

	private bool						_isDrag;

	void Awake()
	{
		_labels		 = GetComponentsInChildren<UILabel>();
		_buildingBtns = GetComponentsInChildren<UIButton>();
		_resBtn		 = new UIButton[4];
		
		GameDataManager.GetInstance().SetLang(_labels);
		_strUI_TIPS_HOME_FARM = GameDataManager.GetInstance().GetLang("UI_TIPS_HOME_FARM");
		_strUI_TIPS_HOME_MINE = GameDataManager.GetInstance().GetLang("UI_TIPS_HOME_MINE");

		// Each slot is matched by exact object name and given its locked sprite; a slot whose
		// button is missing stays null.
		foreach(UIButton btn in _buildingBtns)
		{
			if(btn.name == "FarmBtn1")
			{
				_resBtn[0] = btn;
				_resBtn[0].GetComponentInChildren<UISprite>().spriteName = "farmgang2";
			}
			if(btn.name == "FarmBtn2")
			{
				_resBtn[1] = btn;
				_resBtn[1].GetComponentInChildren<UISprite>().spriteName = "farmgang2";
			}
			if(btn.name == "MineBtn1")
			{
                _resBtn[2] = btn;
				_resBtn[2].GetComponentInChildren<UISprite>().spriteName = "minegang2";
			}
			if(btn.name == "MineBtn2")
			{
                _resBtn[3] = btn;
				_resBtn[3].GetComponentInChildren<UISprite>().spriteName = "minegang2";
			}
		}

		// The title data sets how many farm and mine slots the player may use through FarmCount
		// and MineCount.
		_playerTitleData	= GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID());

		ScrollSpeed = 0.003f;

        IsZoomIn = true;
        isScale = false;
		// Start overwrites ScaleX and ScaleY with the fitted scale.
		ScaleX = 0.7f;
		ScaleY = 0.7f;

		// InitGameObject needs _resBtn and _playerTitleData set above, and AddEvent needs the
		// DragPanel that InitGameObject finds.
		InitGameObject();
		AddEvent();
	}

	void Start()
	{
		float yScale = transform.Find("VCityBG").localScale.y;
		float xScale = transform.Find("VCityBG").localScale.x;

		float yH = 640;
		float xW = 640 * ((float)Screen.width / (float)Screen.height);

		// Zoom-in ranges are half of how far the unscaled background exceeds a view 640 units high
		// whose width follows the screen aspect. Example: a 1920x1280 background on a 16:9 screen
		// gives xW of about 1137.8, so the x range is about 391 and the y range is 320.
		_yZoomInTempRange = (yScale - yH) * 0.5f;
        _xZoomInTempRange = (xScale - xW) * 0.5f;
		
		float scale;
		// The larger of the two ratios keeps the scaled background covering the view on both axes.
		// In the same example, 640/1280 = 0.5 and 1137.8/1920 ≈ 0.593, so scale is 0.593, the
		// zoom-out x range is about 0 and the y range is about 59.
		if ((yH / yScale) > (xW / xScale))
			scale = (yH / yScale);
		else
			scale = (xW / xScale);
		
        _yZoomOutTempRange = (((yScale * scale) - 640) * 0.5f);
        _xZoomOutTempRange =  (((xScale * scale) - (640 * ((float)Screen.width / (float)Screen.height))) * 0.5f);

        ScaleX = scale;
        ScaleY = scale;

        // The map starts in the zoom-in ranges, which matches IsZoomIn being set in Awake.
        _xRange = _xZoomInTempRange;
        _yRange = _yZoomInTempRange;
	}

	void OnDisable()
	{
		// This pairs with the subscription in OnEnable, so a disabled city does not rebuild on
		// area-attacked events.
		AreaEventDispatcher.GetInstance().ScAreaAttackedEvent -= InitBuildingEvt;
	}
	
	void OnEnable()
	{
		AreaEventDispatcher.GetInstance().ScAreaAttackedEvent += InitBuildingEvt;

		// Each enable refreshes the resource slot sprites and the building buttons from current
		// user data.
		updateFM();
		
		InitBuilding();
	}
	
	/// <summary>
	/// Sets farm slot sprites from level 10 and mine slot sprites from level 21. An owned product
	/// shows farm0N or mine0N, where N is the image index from its game data, and an allowed but
	/// unowned slot shows farmgang or minegang. Example: MineCount 2 with one owned mine activates
	/// slots 2 and 3, giving slot 2 its mine image and slot 3 minegang.
	/// </summary>
	public void updateFM()
	{
		int playerLv = UserDataManager.GetInstance().Player.GetLevel();
		
		if(playerLv >= 10)
		{
			List<VoUdFarm> farmList = UserDataManager.GetInstance().ResourceProduct.GetOwnFarmList();
			
			if(farmList != null)
			{
				// Returning here ends the whole method, so when the farm list exists and the title
				// allows no farms, the mine block below is skipped too.
				if(_playerTitleData.FarmCount == 0)
				{
					return;
				}
				
				for (int i = 0; i < _playerTitleData.FarmCount; i++)
				{
					if (farmList.Count > i)
					{
						int imageIndex	= GameDataManager.GetInstance().GetResourceProduct(farmList[i].EResourceProductID).FarmImagIndex;
						_resBtn[i].GetComponentInChildren<UISprite>().spriteName = "farm0" + imageIndex.ToString();
					}
					else
					{
						_resBtn[i].GetComponentInChildren<UISprite>().spriteName = "farmgang";
					}
				}
			}
		}
		
		if(playerLv >= 21)
		{
			List<VoUdMine> mineList	 = UserDataManager.GetInstance().ResourceProduct.GetOwnMineList();
			
			if(mineList != null)
			{
				// Mines are left untouched in city id 1 or when the title allows no mine slots.
				if(_playerTitleData.MineCount == 0 || UserDataManager.GetInstance().Player.GetECityId() == 1)
				{
					return;
				}
				
				for (int i = 0; i < _playerTitleData.MineCount; i++)
				{
					if (mineList.Count > i)
					{
						int imageIndex		= GameDataManager.GetInstance().GetResourceProduct(mineList[i].EResourceProductID).MineImageIndex;
						_resBtn[i + 2].gameObject.SetActive(true);
						_resBtn[i + 2].GetComponentInChildren<UISprite>().spriteName = "mine0" + imageIndex.ToString();
					}
					else
					{
						_resBtn[i + 2].gameObject.SetActive(true);
						_resBtn[i + 2].GetComponentInChildren<UISprite>().spriteName = "minegang";
					}
				}
			}
		}
	}

	// 스토어 리뷰 팝업.
	public void google_review()
	{
		// Shows an OK message popup with openReview as its callback.
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang("UI_REVIEWPOPUP"), string.Empty, openReview);
	}

	void openReview()
	{
		StartCoroutine(g_review());
	}

	/// <summary>
	/// Waits one second, then opens the store page chosen by Config.AndroidStoreType: 0 and 1 map
	/// to two store URLs, and any other value opens nothing. In every case it then sends the review
	/// request through SMSendManager.
	/// </summary>
	IEnumerator g_review()
	{

		yield return new WaitForSeconds(1f);
		
		if (Config.AndroidStoreType == 0)
		{
			Application.OpenURL(Config.GoogleMarketURL);
		}
		else if (Config.AndroidStoreType == 1)
		{
			Application.OpenURL(Config.TStoreMarketURL);
		}
		
		SMSendManager.GetInstance().RequestGoogleReview();
	}
	
	void Update()
	{
		// With two or more touches, the distance between the first two is compared with the
		// distance saved last frame. Spreading zooms in and pinching zooms out, each only when not
		// already in that state, and the distance is then stored for the next frame.
		if(Input.touchCount > 1)
		{
			isScale = true;
			if(Vector2.Distance(Input.GetTouch(0).position , Input.GetTouch(1).position) > InitTouchDist)
			{
				TouchStatus = "Magnifying";

                if (!IsZoomIn)
                {
                    ZoomIn();
                }
			}
			else if(Vector2.Distance(Input.GetTouch(0).position , Input.GetTouch(1).position) < InitTouchDist)
			{

                if (IsZoomIn)
                {
                    ZoomOut();
                }

				TouchStatus = "Reducing";
			}
			InitTouchDist = Vector2.Distance(Input.GetTouch(0).position , Input.GetTouch(1).position);
		}
		else
		{
			// Fewer than two touches ends scaling and resets the status.
			isScale = false;
			TouchStatus = "Idle";
		}
	}
	
	private void AddEvent()
	{
		// Building buttons send their drags to the same handler as the background. The level-up
		// subscription lasts for the whole object and is removed in OnDestroy.
		UIEventListener.Get(DragPanel).onDrag	+= OnDragEvent;
		UIEventListener.Get(DragPanel).onPress	+= OnDragPanelPressEvent;
		CityEventDispatcher.GetInstance().BLevelUpEvent += LevelUpBuilding;
		
		foreach (UIButton btn in _buildingBtns)
		{
			UIEventListener.Get(btn.gameObject).onPress	+= OnPressEvent;
			UIEventListener.Get(btn.gameObject).onClick	+= OnClickEvent;
			UIEventListener.Get(btn.gameObject).onDrag	+= OnDragEvent;
		}
	}

	/// <summary>
	/// Finds the background and effect objects by name anywhere in the scene. It then activates as
	/// many farm slots (from level 10) and mine slots (from level 21, in a city whose id is above
	/// 1) as the title allows, up to two of each, and sets images for owned ones; updateFM, run
	/// from OnEnable, sets the rest.
	/// </summary>
	private void InitGameObject()
	{
		DragPanel				= GameObject.Find("VCityBG");
		ASBuildingLvupEffect	= GameObject.Find("ASBuildingLvupEffect");
		
		int playerLv = UserDataManager.GetInstance().Player.GetLevel();
		
		// 10레벨부터 농장활성화
		if(playerLv >= 10 && _playerTitleData.FarmCount > 0)
		{
			if (_playerTitleData.FarmCount == 1)
			{
				_resBtn[0].gameObject.SetActive(true);
			}

			if (_playerTitleData.FarmCount > 1)
			{
				_resBtn[0].gameObject.SetActive(true);
				_resBtn[1].gameObject.SetActive(true);
			}			
			
			List<VoUdFarm> farmList = UserDataManager.GetInstance().ResourceProduct.GetOwnFarmList();
			
			if(farmList != null)
			{
				for (int i = 0; i < _playerTitleData.FarmCount; i++)
				{
					if (farmList.Count > i)
					{
						int imageIndex	= GameDataManager.GetInstance().GetResourceProduct(farmList[i].EResourceProductID).FarmImagIndex;
						_resBtn[i].GetComponentInChildren<UISprite>().spriteName = "farm0" + imageIndex.ToString();
					}
				}
			}
		}

		// 21레벨부터 (행성 2에서 광산활성화)
		if(playerLv >= 21 && _playerTitleData.MineCount > 0 && UserDataManager.GetInstance().Player.GetECityId() > 1)
		{
			if (_playerTitleData.MineCount == 1)
			{
				_resBtn[2].gameObject.SetActive(true);
			}
			
			if (_playerTitleData.MineCount > 1)
			{
				_resBtn[2].gameObject.SetActive(true);
				_resBtn[3].gameObject.SetActive(true);
			}			
			
			List<VoUdMine> mineList	 = UserDataManager.GetInstance().ResourceProduct.GetOwnMineList();

			if(mineList != null)
			{
				for (int i = 0; i < _playerTitleData.MineCount; i++)
				{
					if (mineList.Count > i)
					{
						int imageIndex	= GameDataManager.GetInstance().GetResourceProduct(mineList[i].EResourceProductID).MineImageIndex;
						_resBtn[i + 2].GetComponentInChildren<UISprite>().spriteName = "mine0" + imageIndex.ToString();
					}
				}
			}
		}
	}

	public void OnClickEvent(GameObject go)
	{
		// Ignores a click that ends a map drag, using the drag flag inherited from the panel base
		// class.
		if (_isPanelDrag)
			return;
		
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		
		if (go.name == "FarmBtn1" ||go.name == "FarmBtn2" || go.name == "MineBtn1" || go.name == "MineBtn2")
		{
			if (go.name == "FarmBtn1" ||go.name == "FarmBtn2")
			{
				// The locked sprite means the slot is not available yet, so only a tip popup is
				// shown.
				if (go.GetComponentInChildren<UISprite>().spriteName == "farmgang2")
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _strUI_TIPS_HOME_FARM , string.Empty, null);
					return;
				}

				// Selects the page of the first or second owned farm before switching screens; if
				// the player owns fewer farms, currResourcePage keeps its previous value.
				if (go.name == "FarmBtn1")
				{
					List<VoUdFarm> farmdata = UserDataManager.GetInstance().ResourceProduct.GetOwnFarmList();
					if (0 < farmdata.Count)
					{
						UserDataManager.GetInstance().currResourcePage = farmdata[0].PageIndex;
					}
				}
				else if (go.name == "FarmBtn2")
				{
					List<VoUdFarm> farmdata = UserDataManager.GetInstance().ResourceProduct.GetOwnFarmList();
					if (1 < farmdata.Count)
					{
						UserDataManager.GetInstance().currResourcePage = farmdata[1].PageIndex;
					}
				}
				
				// Requests the farm production map by setting ScreenChange.
				GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.FarmProductMap;
				
				return;
			}
			
			if (go.name == "MineBtn1" ||go.name == "MineBtn2")
			{
				if (go.GetComponentInChildren<UISprite>().spriteName == "minegang2")
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _strUI_TIPS_HOME_MINE , string.Empty, null);
					return;
				}
				
				if (go.name == "MineBtn1")
				{
					List<VoUdMine> minedata = UserDataManager.GetInstance().ResourceProduct.GetOwnMineList();
					
					if (0 < minedata.Count)
					{
						UserDataManager.GetInstance().currResourcePage = minedata[0].PageIndex;
					}
				}
				else if (go.name == "MineBtn2")
				{
					List<VoUdMine> minedata = UserDataManager.GetInstance().ResourceProduct.GetOwnMineList();
					if (1 < minedata.Count)
					{
						UserDataManager.GetInstance().currResourcePage = minedata[1].PageIndex;
					}
				}
				
				GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.MineProductMap;
			}
			
			return;
		}
		
		// Any other button is a building. Its object name maps to a building index, which is sent
		// with the click event before the small popup opens.
		int buildingIndex = GameDataManager.GetInstance().GetObjNameToBuildingData(go.name).idx;

		CityEventDispatcher.GetInstance().BuildingClickAction(buildingIndex);
        PopupEventDispatcher.GetInstance().OpenSmallPopEventAction();
	}
	
	private void InitBuildingEvt()
	{
		InitBuilding();
	}
	
	/// <summary>
	/// Hides every building button, then shows only those whose index is in the creatable list and
	/// labels each with its level. A building still below level 1 is shown as 1, and that level is
	/// written back to user data. A positive lev uses the list for level 130 and labels every shown
	/// building 130, whatever its real level.
	/// </summary>
	public void InitBuilding(int lev = 0)
	{
		List<VoGdBuilding> createBuilding;
		if(lev > 0)
		{
			createBuilding = GameDataManager.GetInstance().GetCreateBuildingData(130);
		}
		else
		{
			createBuilding = GameDataManager.GetInstance().GetCreateBuildingData(UserDataManager.GetInstance().Player.GetLevel());
		}
		
		foreach (UIButton btn in _buildingBtns)
		{
			if (btn.name == "FarmBtn1" ||btn.name == "FarmBtn2" || btn.name == "MineBtn1" || btn.name == "MineBtn2")
			{
				continue;
			}
			
			btn.gameObject.SetActive(false);
			
			int btnIdx = GameDataManager.GetInstance().GetObjNameToBuildingData(btn.name).idx;
			
			foreach (VoGdBuilding createBuild in createBuilding)
			{
				if (createBuild.Idx == btnIdx)
				{
					btn.gameObject.SetActive(true);
					
					int buildingLv = UserDataManager.GetInstance().Building.GetBuildingLevel(btnIdx);
					
					if(lev > 0)
					{
						buildingLv = 130;
					}
					
					if(buildingLv < 1)
					{
						buildingLv = 1;
						UserDataManager.GetInstance().Building.SetBuildingLevel(btnIdx, 1);
					}
					
					btn.gameObject.GetComponentInChildren<UILabel>().text = buildingLv + "";
				}
			}
		}
	}
	
	/// <summary>
	/// Works like InitBuilding at the player's level but never hides a button, so it only reveals
	/// buildings newly allowed after a city hall level-up.
	/// </summary>
	public void CheckCreateBuilding()
	{
		int playerLv = UserDataManager.GetInstance().Player.GetLevel();
		
		List<VoGdBuilding> createBuilding = GameDataManager.GetInstance().GetCreateBuildingData(playerLv);
		
		foreach (UIButton btn in _buildingBtns)
		{
			if (btn.name == "FarmBtn1" ||btn.name == "FarmBtn2" || btn.name == "MineBtn1" || btn.name == "MineBtn2")
			{
				continue;
			}
			
			int btnIdx = GameDataManager.GetInstance().GetObjNameToBuildingData(btn.name).idx;
			
			foreach (VoGdBuilding createBuild in createBuilding)
			{
				if (createBuild.Idx == btnIdx)
				{
					btn.gameObject.SetActive(true);
					
					int buildingLv = UserDataManager.GetInstance().Building.GetBuildingLevel(btnIdx);
					
					if(buildingLv < 1)
					{
						buildingLv = 1;
						UserDataManager.GetInstance().Building.SetBuildingLevel(btnIdx, 1);
					}
					
					btn.gameObject.GetComponentInChildren<UILabel>().text = buildingLv + "";
				}
			}
		}
	}
	
	public void LevelUpBuilding(int idx)
	{
		// Looks up the button by its configured object name anywhere in the scene and shows the
		// new level before the effect plays.
		string objName = GameDataManager.GetInstance().GetIdxToBuildingData(idx).ObjName;
		
		if(!string.IsNullOrEmpty(objName))
		{
			GameObject btn = GameObject.Find(objName);
			
			btn.GetComponentInChildren<UILabel>().text = UserDataManager.GetInstance().Building.GetBuildingLevel(idx) + "";
			
			PlayBuildingEffect(btn);
			
			// A city hall level-up rechecks both buildings and resource slots. Here, mine slots
			// need only level 10 and a city id above 1.
			if (idx == (int)Enums.BuildingIdx.Cityhall)
			{
				CheckCreateBuilding();
				
				int playerLv = UserDataManager.GetInstance().Player.GetLevel();
				
				// 10레벨부터 농장활성화
				if(playerLv >= 10)
				{
					if (_playerTitleData.FarmCount > 0)
					{
						if (_playerTitleData.FarmCount == 1)
						{
							_resBtn[0].gameObject.SetActive(true);
						}
						
						if (_playerTitleData.FarmCount > 1)
						{
							_resBtn[0].gameObject.SetActive(true);
							_resBtn[1].gameObject.SetActive(true);
						}
					}
					
					if (UserDataManager.GetInstance().Player.GetECityId() > 1 && _playerTitleData.MineCount > 0)
					{
						if (_playerTitleData.MineCount == 1)
						{
							_resBtn[2].gameObject.SetActive(true);
						}
						
						if (_playerTitleData.MineCount > 1)
						{
							_resBtn[2].gameObject.SetActive(true);
							_resBtn[3].gameObject.SetActive(true);
						}
					}
				}
			}
		}
	}
	
	public void PlayBuildingEffect(GameObject go)
	{
		// Moves the single shared effect object onto the button, 0.175 units above it with its own
		// z kept, and replays the animation.
		ASBuildingLvupEffect.transform.position = new Vector3(go.transform.position.x, (go.transform.position.y+0.175f), ASBuildingLvupEffect.transform.position.z);
		ASBuildingLvupEffect.GetComponent<tk2dAnimatedSprite>().Play("blvupEffect");
		ASBuildingLvupEffect.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteDoing;
	}
	
	/// <summary>
	/// Resets the animation to frame 0 when it finishes.
	/// </summary>
	public void CompleteDoing(tk2dAnimatedSprite ani, int index)
	{
		ani.SetFrame(0);
	}
	
	void OnDestroy()
	{
		CityEventDispatcher.GetInstance().BLevelUpEvent -= LevelUpBuilding;
		AreaEventDispatcher.GetInstance().ScAreaAttackedEvent -= InitBuildingEvt;
		// Drops the held references; the DragPanel listeners are removed only if DragPanel was
		// found.
		_resProductList	 = null;
		
		ASBuildingLvupEffect = null;

		_buildingBtns = null;
		_resBtn = null;
		_labels = null;
		_playerTitleData = null;

		if (DragPanel != null)
		{
			UIEventListener.Get(DragPanel).onDrag	-= OnDragEvent;
			UIEventListener.Get(DragPanel).onPress	-= OnDragPanelPressEvent;
			DragPanel = null;
		}

		if (_buildingBtns != null)
		{
			for (int i = 0; i < _buildingBtns.Length; i++)
			{
				_buildingBtns[i] = null;
				
			}
			_buildingBtns = null;
		}
	}
}
