/*
 * Shows a scrollable, pinch-zoomable battle map with its NPC markers and opens a popup when a
 * marker is tapped. Awake picks the city id from the winter event, the autumn event or the
 * player's default, then loads the background and makes it the drag target. Start runs next: it
 * derives zoom and scroll ranges from the map size, spawns the NPCs, places the camera and
 * attaches input handlers. Update switches zoom state from two-finger distance changes. RemoveMap
 * and OnDestroy tear down the map, the NPC list and the map data that these steps share.
 */
using System.Collections.Generic;
using UnityEngine;

using Model.UserData;
using Model.GameData;
using Model.GameData.vo;
using Model.UserData.vo;
using Util;

public class VMBattleMap : DragablePanel {

	const string MAP_PATH = "Prefabs/Battle/Map";

	/// <summary>
	/// 배틀맵 도시 ID
	/// </summary>
	int                          _eBattleCityId;
	/// <summary>
	/// 배틀맵
	/// </summary>
	GameObject                   _map = null;
	/// <summary>
	/// 배틀맵 NPC
	/// </summary>
	List<GameObject>             _vNpcList = null;

	/// <summary>
	/// 배틀팝업 이동여부
	/// </summary>
	GameObject                   _battleMapMovePopup = null;
	bool                         _isOpenBattleMapMovePopup = false;
	BattleMapData                _battleMapData;

	/// <summary>
	/// Localized template; SetNPCPosition fills it with the cleared percentage for the progress
	/// alarm.
	/// </summary>
	string                       strUI_BATTLE_MAP_INFO_FINISH = string.Empty;

	/// <summary>
	/// 카메라 시작위치
	/// </summary>
	private float _initX;
	private float _initY;
	/// <summary>
	/// Set by the first cleared NPC found in SetNPCPosition, so later cleared NPCs do not move the
	/// starting camera again.
	/// </summary>
	private bool _initChk = false;

	void Awake() {
		IsZoomIn = true;
		isScale = false;
		ScaleX = 0.75f;
		ScaleY = 0.75f;
		ScrollSpeed = 0.003f;

		this.strUI_BATTLE_MAP_INFO_FINISH = GameDataManager.GetInstance().GetLang("UI_BATTLE_MAP_INFO_FINISH");

		// For either event, a flag of zero or less sends the screen back (ScreenChange = 0) and
		// returns before any map is built, so Start finds _map null and does nothing.
		if (GameDataManager.IsWBattleClick) {
			this._eBattleCityId = UserDataManager.GetInstance().Player._winterEventMapID;
			if (UserDataManager.GetInstance().Player._winterFlg <= 0) {
				GameDataManager.GetInstance().ScreenChange = 0;
				return;
			}
			// Only the handler for the active event is subscribed; OnDestroy removes both.
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScWinterEventCloseEvent += OnWEventClose;
		} else if (GameDataManager.IsAutmnBattleClick) {
			this._eBattleCityId = UserDataManager.GetInstance().Player._autmnEventMapID;
			if (UserDataManager.GetInstance().Player._autumnFlg <= 0) {
				GameDataManager.GetInstance().ScreenChange = 0;
				return;
			}
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScAutmnBattleEventCloseEvent += OnAEventClose;
		} else {
			this._eBattleCityId = UserDataManager.GetInstance().Player.GetEBattleCityID();
		}

		OnBattleMapOpenEvent();
	}

	private void OnWEventClose() {
		GameDataManager.GetInstance().ScreenChange = 0;
	}

	private void OnAEventClose() {
		GameDataManager.GetInstance().ScreenChange = 0;
	}

	void OnBattleMapOpenEvent() {
		Dictionary< string, GameObject > battleMapList = GameDataManager.GetInstance().GetBattleMap();
		
		RemoveMap();
		this._battleMapData = new BattleMapData(this._eBattleCityId);

		if (this._map == null) {
			// Picks the background source by comparing against the cached map count, e.g. with 5
			// cached maps an id of 2007 exceeds 2005 and is loaded from Resources, while 2003 is
			// looked up in the cache by its string form.
			if (2000 + battleMapList.Count < this._battleMapData.GetBattleMapData().BattleCityBackGroundID) {
				this._map = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Battle/Map/" + this._battleMapData.GetBattleMapData().BattleCityBackGroundID + ""));
			} else {
				this._map = (GameObject)GameObject.Instantiate(battleMapList[this._battleMapData.GetBattleMapData().BattleCityBackGroundID.ToString()]);
			}

			this._map.name = "BattleMainMap";
			this._map.transform.parent = this.transform;
			// Start reads this scale back as the map's pixel size, so changing it changes every
			// zoom range and the collider extent.
			this._map.transform.localScale = new Vector3(2000, 1020, 1);
			this._map.transform.localPosition = new Vector3(0f, 0f, 0f);

			// A unit-size collider scaled by 2000x1020 covers the whole map, which lets the map
			// receive the drag and press events hooked up in AddEvent.
			this._map.AddComponent< BoxCollider >().size = new Vector3(1, 1, 1);
					
			// Must run before Start calls AddEvent, since AddEvent subscribes on DragPanel.
			InitGameObject();
		}
	}
	
	public void RemoveMap() {
		// Handlers are removed while _vNpcList still exists, before the NPC objects are destroyed
		// and the list is nulled.
		RemoveEvent();
		RemoveNpc();
		
		if (this._map != null) {
			GameObject.Destroy(this._map.gameObject);
		}
		if (this._battleMapData != null) {
			this._battleMapData.OnDestroy();
			this._battleMapData = null;
		}

		this._map = null;
		
		if (this._vNpcList != null) {
			foreach (GameObject npc in this._vNpcList) {
				GameObject.Destroy(npc);
			}
			this._vNpcList.Clear();
		}

		this._vNpcList = null;
	}

	/// <summary>
	/// Runs after Awake placed BattleMainMap; returns at once when Awake returned early for a
	/// closed event and no map was loaded.
	/// </summary>
	void Start() {
		if (this._map == null) return;
		float mapH = this.transform.Find("BattleMainMap").localScale.y;
		float mapW = this.transform.Find("BattleMainMap").localScale.x;
		float uiH = 640;
		// UI height is fixed at 640 and width follows the aspect ratio, e.g. about 1137.8 on a
		// 16:9 screen.
		float uiW = 640 * ((float)Screen.width / (float)Screen.height);

		_yZoomInTempRange = (mapH - uiH)*0.5f;
		_xZoomInTempRange = (mapW - uiW)*0.5f;

		// f is the smaller scale that still fills both axes; with the 2000x1020 map at 16:9, f =
		// max(0.627, 0.569) = 0.627, giving zoom-in ranges of about 431 x 190 and zoom-out ranges
		// of about 58.5 x 0.
		float f = (uiH / mapH) > (uiW / mapW) ? (uiH / mapH) : (uiW / mapW);
		_yZoomOutTempRange = (mapH * f - uiH)*0.5f;
		_xZoomOutTempRange = (mapW * f - (640 * ((float)Screen.width / (float)Screen.height)))*0.5f;
		ScaleX = f;
		ScaleY = f;

		// The view starts zoomed in, matching IsZoomIn set in Awake.
		_xRange = _xZoomInTempRange;
		_yRange = _yZoomInTempRange;

		// Cleared here so SetNPCPosition can override the preset camera position with a cleared
		// NPC's position.
		this._initChk = false;
		// 카메라 초기위치
		if (_battleMapData.GetBattleMapData().CameraPosition == 1) {
			// The x offset shrinks on wider screens: at 16:9, 508 + 355 * (1.5 - 1.778) is about
			// 409.4.
			_initX = 508f + 355f * (1.5f - (float)Screen.width / (float)Screen.height);
			_initY = -180f;
		}
		if (_battleMapData.GetBattleMapData().CameraPosition == 2) {
			_initX = -508f - 355f * (1.5f - (float)Screen.width / (float)Screen.height);
			_initY = -180f;
		}
		if (_battleMapData.GetBattleMapData().CameraPosition == 3) {
			_initX = 508f + 355f * (1.5f - (float)Screen.width / (float)Screen.height);
			_initY = 180f;
		}
		if (_battleMapData.GetBattleMapData().CameraPosition == 4) {
			_initX = -508f - 355f * (1.5f - (float)Screen.width / (float)Screen.height);
			_initY = 180f;
		}

		this.SetNPCPosition();

		// Clamps the camera, which may have been replaced by an NPC position, to the same bounds
		// the presets use, e.g. an NPC at x = -600 gives _initX = 600, clamped to about 409.4 at
		// 16:9.
		if (_initX > 508f + 355f*(1.5f - (float)Screen.width/(float)Screen.height)) {
			_initX = 508f + 355f*(1.5f - (float)Screen.width/(float)Screen.height);
		} else if (_initX < -508f - 355f*(1.5f - (float)Screen.width/(float)Screen.height)) {
			_initX = -508f - 355f*(1.5f - (float)Screen.width/(float)Screen.height);
		}

		if (_initY > 180f) {
			_initY = 180f;
		} else if (_initY < -180f) {
			_initY = -180f;
		}

		this.gameObject.transform.localPosition = new Vector3(this._initX, this._initY, 0.0f);

		AddEvent();
	}

	private void RemoveNpc() {
		if (this._vNpcList == null) return;

		foreach (GameObject npc in this._vNpcList) {
			GameObject.Destroy(npc);
		}
	}
	
	private void SetNPCPosition() {
		int lastClearIndexNo            = this._battleMapData.GetLastClearIndex(this._eBattleCityId);
		GameObject obj                  = null;

		this._vNpcList = new List< GameObject >();

		string npcTypeName = "NPCUnitType";

		List<VoGdBattleArmy> ary        = this._battleMapData.GetMapNpcGroupData(this._eBattleCityId);

		// Walks the list from the end, so the cleared NPC that sets the camera is the last cleared
		// one in list order.
		for (int i = ary.Count - 1; i > -1; i--) {
			obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Battle/BattleNPC/" + npcTypeName + ary[i].EBattleArmyTypeID + ""));
			obj.transform.parent = this.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = new Vector3(ary[i].PosX, ary[i].PosY, -1f);
			
			this._vNpcList.Add(obj);
			
			obj.GetComponent<VNpc>().UserArmyInfo = this._battleMapData.GetNpcClearData(ary[i].idx);
			obj.GetComponent<VNpc>().GameArmyInfo = ary[i];
			obj.GetComponent<VNpc>().SetFlag();
			obj.GetComponent<VNpc>().IsFrontNpc = false;

			// 카메라 초기 위치 설정
			if (obj.GetComponent<VNpc>().UserArmyInfo != null) {
				if (obj.GetComponent<VNpc>().UserArmyInfo.GetIsClear() == 1 && !this._initChk) {
					this._initChk = true;
					// The panel is moved by the negated NPC position, bringing that NPC toward the
					// view centre.
					this._initX = -1 * ary[i].PosX;
					this._initY = -1 * ary[i].PosY;
				}
			}
		}

		// 전조NPC
		List<VoGdBattleArmy> aryFront   = this._battleMapData.GetMapFrontNpcData(this._eBattleCityId);
		// Marks preview entries that already appear in the main list so the loop below does not
		// spawn a duplicate marker.
		for (int i = aryFront.Count - 1; i >= 0; i--) {
			for (int j = 0; j < ary.Count; j++) {
				if (aryFront[i].idx == ary[j].idx) {
					aryFront[i].isExist = true;
				}
			}
		}
		if (aryFront != null) {
			foreach (VoGdBattleArmy npcData in aryFront) {
				if (npcData.isExist) continue;

				obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Battle/BattleNPC/" + npcTypeName + npcData.EBattleArmyTypeID + ""));
				obj.transform.parent = this.transform;
				obj.transform.localScale = new Vector3(1f, 1f, 1f);
				obj.transform.localPosition = new Vector3(npcData.PosX, npcData.PosY, -1f);
				
				this._vNpcList.Add(obj);

				obj.GetComponent<VNpc>().UserArmyInfo = this._battleMapData.GetNpcClearData(npcData.idx);
				obj.GetComponent<VNpc>().GameArmyInfo = npcData;
				obj.GetComponent<VNpc>().SetFlag();
				// Preview NPCs are drawn at half opacity and flagged as front NPCs.
				obj.GetComponent<UIPanel>().alpha = 0.5f;
				obj.GetComponent<VNpc>().IsFrontNpc = true;
			}
		}

		if (this._battleMapData.GetBattleBossData() != null) {
			// The boss appears once either of its thresholds is reached, but is fully opaque only
			// when PositionID is reached, e.g. with lastClearIndexNo 5, Front 4 and Position 7 it
			// shows at half opacity.
			if (this._battleMapData.GetBattleBossData().FrontEBattleArmyID <= lastClearIndexNo
			    || this._battleMapData.GetBattleBossData().PositionID <= lastClearIndexNo) {
				obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Battle/BattleNPC/NPCUnitType4"));
				obj.transform.parent = this.transform;
				obj.transform.localScale = new Vector3(1f, 1f, 1f);
				obj.transform.localPosition = new Vector3(this._battleMapData.GetBattleBossData().PosX, this._battleMapData.GetBattleBossData().PosY, -1f);
				
				this._vNpcList.Add(obj);

				obj.GetComponent<VNpc>().GameBattleBoss = this._battleMapData.GetBattleBossData();

				if (this._battleMapData.GetBattleBossData().PositionID <= lastClearIndexNo) {
					obj.GetComponent<UIPanel>().alpha = 1f;
				} else {
					obj.GetComponent<UIPanel>().alpha = 0.5f;
				}

				int iIdx = 100000 + _battleMapData.GetBattleBossData().idx;
				obj.GetComponent<VNpc>().UserArmyInfo = this._battleMapData.GetCropNpcClearData(iIdx);

				obj.GetComponent<VNpc>().SetFlag();
			}
		}

		int totalCount = this._battleMapData.GetNpcClearData().Count;
		int clearCount = 0;
		foreach (VoUdBattleInfo npc in this._battleMapData.GetNpcClearData()) {
			if (npc.GetIsClear() == 1) {
				clearCount += 1;
			}
		}
		// The percentage is truncated, e.g. 3 cleared of 8 gives 37.5, stored as 37.
		int perCount = (int)(((float)clearCount / (float)totalCount) * 100f);
		string npcClearPer = CommonUtil.GetInstance().ConvTagMsg(this.strUI_BATTLE_MAP_INFO_FINISH, perCount);

		string npcName = GameDataManager.GetInstance().GetLang(this._battleMapData.GetBattleMapData().Name);

		int tutorial = GameConfig.GetInstance().Tutorial;
		if (tutorial != 111111) {
			// 배틀 첫화면 이벤트 게시자 제거
			if (tutorial % 10000 < 999) {
				var objx = GameObject.Find("VBtBattle/tutoani04(Clone)");
				if (objx) {
					objx.SetActive(false);
				}

				GameConfig.GetInstance().Tutorial = (tutorial / 10000) * 10000 + 1000 + (tutorial % 1000);
			} else {
				if (GameDataManager.GetInstance().IsOpenNpcClearAlarm) {
					PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction("[a9e719]"+npcName+"\n"+"[aaaaaa]"+npcClearPer, false);
				}

				// The all-clear alarm consumes its flag and item name, so it is shown only once
				// per award.
				if (GameDataManager.GetInstance().isNpcAllClaerAlarm) {
					string npcAllClearMsg = GameDataManager.GetInstance().GetLang("UI_BATTLE_MAP_INFO_AWARD_TITLE");
						   npcAllClearMsg = CommonUtil.GetInstance().ConvTagMsg(npcAllClearMsg, GameDataManager.GetInstance().isNpcAllClaerBonusItemName);
				
					PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(npcAllClearMsg, false);
				
					GameDataManager.GetInstance().isNpcAllClaerAlarm = false;
					GameDataManager.GetInstance().isNpcAllClaerBonusItemName = string.Empty;
				}
			}
		} else {
			if (GameDataManager.GetInstance().IsOpenNpcClearAlarm) {
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction("[a9e719]"+npcName+"\n"+"[aaaaaa]"+npcClearPer, false);
			}
			if (GameDataManager.GetInstance().isNpcAllClaerAlarm) {
				string npcAllClearMsg = GameDataManager.GetInstance().GetLang("UI_BATTLE_MAP_INFO_AWARD_TITLE");
				npcAllClearMsg = CommonUtil.GetInstance().ConvTagMsg(npcAllClearMsg, GameDataManager.GetInstance().isNpcAllClaerBonusItemName);

				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(npcAllClearMsg, false);

				GameDataManager.GetInstance().isNpcAllClaerAlarm = false;
				GameDataManager.GetInstance().isNpcAllClaerBonusItemName = string.Empty;
			}
		}
		if (UserDataManager.GetInstance().Player.GetTutorialIndex() == 0) {
			SMSendManager.GetInstance().RequestFirstHero(1);
		}
	}
	

	void Update () {
		if (Input.touchCount > 1) {
			isScale = true;
			// Compares the current finger spread with the previous frame's spread and switches
			// zoom state only when it changes direction.
			if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) > InitTouchDist) {
				TouchStatus = "Magnifying";
				if (!IsZoomIn) {
					ZoomIn();
				}
			} else if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) < InitTouchDist) {
				if (IsZoomIn) {
					ZoomOut();
				}
				TouchStatus = "Reducing";
			}
			// Stored after the comparison, so the next frame compares against this frame's
			// distance.
			InitTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
		} else {
			isScale = false;
			TouchStatus = "Idle";
		}
	}
	
	private void AddEvent() {
		UIEventListener.Get(DragPanel).onDrag += OnDragEvent;
		UIEventListener.Get(DragPanel).onPress += OnDragPanelPressEvent;
		// Each NPC also forwards drags, so a drag that starts on a marker still pans the map.
		foreach (GameObject item in this._vNpcList) {
			UIEventListener.Get(item.gameObject).onPress += OnPressEvent;
			UIEventListener.Get(item.gameObject).onClick += OnClickEvent;
			UIEventListener.Get(item.gameObject).onDrag += OnDragEvent;
		}
	}

	private void RemoveEvent() {
		if (DragPanel != null) {
			UIEventListener.Get(DragPanel).onDrag -= OnDragEvent;
			UIEventListener.Get(DragPanel).onPress -= OnDragPanelPressEvent;
		}
		if (this._vNpcList != null) {
			foreach (GameObject item in this._vNpcList) {
				UIEventListener.Get(item.gameObject).onPress -= OnPressEvent;
				UIEventListener.Get(item.gameObject).onClick -= OnClickEvent;
				UIEventListener.Get(item.gameObject).onDrag -= OnDragEvent;
			}
		}
	}

	/// <summary>
	/// 버튼 클릭 
	/// </summary>
	/// <param name="go"></param>
	private void OnClickEvent(GameObject go) {
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		VNpc info = go.GetComponent< VNpc >();
		
		// A regular army entry with an NPC type above zero is swapped for the boss record with the
		// same idx, so listeners of the selection event see GameBattleBoss instead of
		// GameArmyInfo.
		if (info.GameArmyInfo != null && info.GameArmyInfo.NPCTypeID > 0) {
			VoGdBattleBoss bossInfo = GameDataManager.GetInstance().GetBattleBoss(info.GameArmyInfo.idx);
			info.GameArmyInfo = null;
			info.GameBattleBoss = bossInfo;
		}

		EventDispatcher.BattleEventDispatcher.GetInstance().BattleNpcSelectAction(info);
		
		PopupEventDispatcher.GetInstance().OpenSmallPopEventAction();
	}
	
	/// <summary>
	/// 드래그 패널 배틀맵으로 변경
	/// </summary>
	void InitGameObject() {
		this.DragPanel = this._map;
	}

	void OnDestroy() {
		RemoveNpc();
		// Awake may have subscribed to either event, so both are removed.
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScWinterEventCloseEvent -= OnWEventClose;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAutmnBattleEventCloseEvent -= OnAEventClose;
		
		if (this._map != null) {
			GameObject.Destroy(this._map);
		}
		this._map = null;

		if (this._vNpcList != null) {
			this._vNpcList.Clear();
		}
		this._vNpcList = null;
		
		this._map = null;
		
		if (this._battleMapData != null) {
			this._battleMapData.OnDestroy();
		}
		this._battleMapData = null;
	}

}
