/*
 * Runs a five-lane group battle between the player's attacking units and a boss army's defenders,
 * following the opponents and win streaks recorded in a shared battle log. Awake gathers UI
 * widgets and strings, and Start builds the lanes through SetNpc. Update then checks every lane
 * each frame: it settles lanes past the turn limit, slides each lane by its HP gap, and gives a
 * finished lane the next opponent named by its unused log entry, taken from the waiting queue or
 * from an idle lane. When one side has no units left, or on skip, SetResultPanel shows the stored
 * outcome from UserDataManager and clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model.UserData.vo;

public class VNPCMultiBattle : MonoBehaviour {

	/// <summary>
	/// Child widgets collected once in Awake; the Util.CommonUtil lookups below find individual
	/// widgets in these arrays by object name.
	/// </summary>
	private UIButton[] _btns;
	private UILabel[] _lbs;
	private UIPanel[] _panels;
	private UIImageButton[] _imgBtns;
	private UIFilledSprite[] _fSprites;	
	private UISprite[] _sprites;
	
	private UIPanel _resultPanel;
	
	private GameObject _battlePlayMap;
	
	private UIPanel _GuildPanel;
	private UIPanel _enemyInfoPanel;
	private UIPanel _myInfoPanel;
	
	/// <summary>
	/// Attacking units from UserDataManager.BattleInfo; the first five fill the lanes and the rest
	/// wait in _waitAttNpcUnit. Entries placed in a lane get IsBattlePlayData set to true.
	/// </summary>
	private List<BattleUserData> _npcBattleMultiUserData;
	/// <summary>
	/// Defending boss units from the army data, split between the lanes and _waitDefNpcUnit in the
	/// same way as the attackers.
	/// </summary>
	private List<VoGdBattleNPC> _BossNpcList;

	/// <summary>
	/// Queue markers for units not yet placed in a lane, in list order; Update hides a marker when
	/// it moves its unit into a lane.
	/// </summary>
	private List<GameObject> _waitAttNpcUnit;
	private List<GameObject> _waitDefNpcUnit;
	
	private BattleNpcData _battleArmyData;
	
	/// <summary>
	/// The five lane objects, each carrying a VBattleGroup that runs one attacker-versus-defender
	/// fight; index i is also the group's GroupNo and the No used to pick its log entries.
	/// </summary>
	protected GameObject[] _battleUnitPanels;
	/// <summary>
	/// Reassigned for every lane in SetNpc, so after setup these hold only the last lane's texts;
	/// each lane keeps its own texts through its VBattleGroup.
	/// </summary>
	private GameObject _redText;
	private GameObject _blueText;
	
	/// <summary>
	/// Streak labels for one to nine wins, shown next to a unit's name after it wins a fight;
	/// _strUI_BATTLEGROUP_GO is shown when a unit enters a fight.
	/// </summary>
	private string _strUI_BATTLEGROUP_WIN_1;
	private string _strUI_BATTLEGROUP_WIN_2;
	private string _strUI_BATTLEGROUP_WIN_3;
	private string _strUI_BATTLEGROUP_WIN_4;
	private string _strUI_BATTLEGROUP_WIN_5;
	private string _strUI_BATTLEGROUP_WIN_6;
	private string _strUI_BATTLEGROUP_WIN_7;
	private string _strUI_BATTLEGROUP_WIN_8;
	private string _strUI_BATTLEGROUP_WIN_9;
	private string _strUI_BATTLEGROUP_WIN_10;
	private string _strUI_BATTLEGROUP_WIN_MAX;
	private string _strUI_BATTLEGROUP_GO;
	private string _strBATTLE_RESULT_GET_ITEM_1;
	private string _strBATTLE_RESULT_GET_ITEM_2;
	
	/// <summary>
	/// Stays false until Start has built the lanes, so Update does nothing during the first frames.
	/// </summary>
	private bool _isStart;
	
	private VoUdItem _getItem;
	private int _attHp;
	private int _defHp;
	/// <summary>
	/// Copied from CorpBattleIsWin: 1 win, 2 loss, 3 draw, following the comment in SetResultPanel.
	/// </summary>
	private int _isResultType;
	private UILabel _lbItemName;
	private UILabel _lbdefHp;
	private UILabel _lbAttHp;
	private UILabel _lbBattleMsg;
	private UILabel _lb_UI_SINGLEBATTLE_RESULT;

	/// <summary>
	/// Win streak that ends a unit's run: a used log entry whose WinCount reaches this value makes
	/// Update remove the winning unit from its lane.
	/// </summary>
	private int _battleWinCount;

	/// <summary>
	/// Same seed passed to every lane's BattleStart, read from GameDataManager.
	/// </summary>
	private int _randSeed;

	/// <summary>
	/// How many queued attackers (and, in the next field, defenders) have been moved into lanes;
	/// the end checks in Update compare these with the queue sizes to know when no reinforcements
	/// remain.
	/// </summary>
	private int _attWaitCnt = 0;
	private int _defWaitCnt = 0;
	
	/// <summary>
	/// Group being processed in Update's second pass; WinTxt also acts on whichever group this last
	/// held.
	/// </summary>
	private VBattleGroup _tempBattleGroup = null;
	private VBattleGroup _tempChkBattleGroup = null;

	/// <summary>
	/// Set once the result panel is shown, by skip or by the end checks; it stops Update for the
	/// rest of the scene.
	/// </summary>
	private bool _isResult = false;

	/// <summary>
	/// Totals rebuilt every Update: units still in lanes per side, and the sum of current lane HP
	/// per side, which is used only for debug logging.
	/// </summary>
	private int _myNpcCnt = 0;
	private int _enNpcCnt = 0;

	private int _myHp = 0;
	private int _enHp = 0;
	
	
	
	/// <summary>
	/// Frees memory left by the previous scene, then caches strings and widgets and places the
	/// background map. It runs before Start, so the lanes do not exist yet; only the array for five
	/// of them is allocated here.
	/// </summary>
	private void Awake() 
	{
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Resources.UnloadUnusedAssets();
		
		_battleWinCount = 10;
		_strUI_BATTLEGROUP_WIN_1 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_1");
		_strUI_BATTLEGROUP_WIN_2 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_2");
		_strUI_BATTLEGROUP_WIN_3 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_3");
		_strUI_BATTLEGROUP_WIN_4 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_4");
		_strUI_BATTLEGROUP_WIN_5 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_5");
		_strUI_BATTLEGROUP_WIN_6 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_6");
		_strUI_BATTLEGROUP_WIN_7 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_7");
		_strUI_BATTLEGROUP_WIN_8 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_8");
		_strUI_BATTLEGROUP_WIN_9 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_9");
		_strUI_BATTLEGROUP_WIN_10 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_10");
		_strUI_BATTLEGROUP_WIN_MAX = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_MAX");
		_strUI_BATTLEGROUP_GO	   = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_GO");
		_strBATTLE_RESULT_GET_ITEM_1 = GameDataManager.GetInstance().GetLang("BATTLE_RESULT_GET_ITEM_1");
		_strBATTLE_RESULT_GET_ITEM_2 = GameDataManager.GetInstance().GetLang("BATTLE_RESULT_GET_ITEM_2");
		
		_btns = gameObject.GetComponentsInChildren<UIButton>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		// SetLang is given every label at once, before specific labels are picked out below.
		GameDataManager.GetInstance().SetLang(_lbs);
		_panels = gameObject.GetComponentsInChildren<UIPanel>();
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		
		// Shrinks the replay button to one hundredth of its size, hiding it without deactivating
		// it.
		Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "ReplayBtn").gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);		
		
		Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "BattleOutBtn").gameObject.transform.localPosition = new Vector3(-4, -182, 0);
		
		_fSprites = gameObject.GetComponentsInChildren<UIFilledSprite>();
		_sprites = gameObject.GetComponentsInChildren<UISprite>();
		
		_resultPanel = Util.CommonUtil.GetInstance().GetPanel(_panels, "ResultPopUp");
		_lbItemName = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_BattleGetItemName");
		
		_lbdefHp = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Lb_EnemyUnitNumber");
		_lbAttHp = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Lb_MyUnitNumber");
		
		_lbBattleMsg = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SINGLEBATTLE_TYPE");
		_lb_UI_SINGLEBATTLE_RESULT = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SINGLEBATTLE_RESULT");
		

		// Result popup and unit info panels start hidden; SetResultPanel reactivates the popup,
		// and BackKeyEvent reads its active state to choose between leaving and skipping.
		_resultPanel.gameObject.SetActive(false);
		_myInfoPanel =	Util.CommonUtil.GetInstance().GetPanel(_panels, "BattleUnitInfoMy");
		_enemyInfoPanel = Util.CommonUtil.GetInstance().GetPanel(_panels, "BattleUnitInfoEnemy");
		
		_myInfoPanel.gameObject.SetActive(false);
		_enemyInfoPanel.gameObject.SetActive(false);
		
		_battleUnitPanels = new GameObject[5];

		// Army data set by the scene that launched this battle; OnDestroy clears it in the player
		// data again.
		_battleArmyData = UserDataManager.GetInstance().Player.GetPlayBattleEArmyData();
		// Background is parented under this object and scaled in local units to 1200 by 800, with
		// a 52 unit vertical offset.
		_battlePlayMap = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Map/NPCMultiBattleBG" ));
		_battlePlayMap.transform.parent = this.gameObject.transform;
		_battlePlayMap.transform.localScale = new Vector3(1200, 800, 1);
		_battlePlayMap.transform.localPosition = new Vector3(0, 52, 0);

		
		_isStart = false;
		
	}	
	
	

	
	/// <summary>
	/// Order matters: SetNpc creates the lane objects that SetLabel and Update read, and _isStart
	/// is raised last so Update only sees fully built lanes.
	/// </summary>
	private void BattleNpcMultyStart() 
	{
		SetNpc();
		SetLabel();
		AddEvent();

		_isStart = true;
		
	}
	
	
	private void OnBattleGroupEvent(int idx)
	{
	}
	
	
	/// <summary>
	/// Fills the two header labels: slot 1 with the player's level and nickname, slot 2 with the
	/// boss's level and localized title. Appending string.Empty turns the level numbers into text.
	/// </summary>
	private void SetLabel()
	{		
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerLevel1").text = UserDataManager.GetInstance().Player.GetLevel() + string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerLevel2").text = _battleArmyData.GetBattleBossData().NPCLevel + string.Empty;
		
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerName1").text =UserDataManager.GetInstance().Player.GetNickName();
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerName2").text = GameDataManager.GetInstance().GetLang(_battleArmyData.GetBattleBossData().title);
	}	

	
	/// <summary>
	/// Builds five lanes from prefabs, gives each its slice of the battle log, seats the i-th
	/// attacker and i-th defender where they exist, and starts the lane's fight. Units not seated
	/// are shown as queue markers on the left and right. Requires Awake to have set _battleArmyData
	/// and allocated _battleUnitPanels.
	/// </summary>
	private void SetNpc() 
	{
		_randSeed = GameDataManager.GetInstance().RandomSeed;
		// Vertical positions of the five lanes, top to bottom, in the parent's local units.
		int[] ypos = new int[5]{143,	57,	-27,	-110,	-195};
		_waitAttNpcUnit = new List<GameObject>();
		_waitDefNpcUnit = new List<GameObject>();
		_npcBattleMultiUserData = UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData;
		_BossNpcList = _battleArmyData.GetBossNpcList();
		
	
		//첫 5만 세팅한다.
		for( int i = 0; i < 5; i++ )
		{
			// Each lane gets a fresh VBattleGroup component; later code reaches it through
			// GetComponent each time rather than caching it.
			_battleUnitPanels[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleNPC/BattleUnit" ));
			_battleUnitPanels[i].transform.parent = this.gameObject.transform;
			_battleUnitPanels[i].transform.localPosition = new Vector3(0, ypos[i], -1);
			_battleUnitPanels[i].transform.localScale = new Vector3(.4f, .4f, 1);
			_battleUnitPanels[i].gameObject.AddComponent<VBattleGroup>();
			

			// Lane i gets the log entries whose No equals i, in log order; Update later walks this
			// list to find the lane's next opponent.
			_battleUnitPanels[i].gameObject.GetComponent<VBattleGroup>().BattleLog = new List<VoBattLog>();
			for(int k = 0; k < UserDataManager.GetInstance().BattleLog.Count; k++)
			{
				//BattleLog -> npc 정보
				if(UserDataManager.GetInstance().BattleLog[k].No == i)
				{
					_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog.Add(UserDataManager.GetInstance().BattleLog[k]);
				}
			}

			
			// Blue text sits at x -615 on the attacker side and red at +615 on the defender side
			// inside the lane, scaled 2.5 times; SetHiddenText is called before any name is set.
			_redText = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleScene/RedText"));
			_blueText = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleScene/BlueText"));
			
			_blueText.transform.parent = _battleUnitPanels[i].transform;
			_blueText.transform.localPosition = new Vector3(-615, -90, -1);
			_blueText.transform.localScale = new Vector3(2.5f, 2.5f, 1);
			
			_redText.transform.parent = _battleUnitPanels[i].transform;
			_redText.transform.localPosition = new Vector3(615, -90, -1);
			_redText.transform.localScale = new Vector3(2.5f, 2.5f, 1);
			
			
			_battleUnitPanels[i].GetComponent<VBattleGroup>().RedText = _redText;
			_battleUnitPanels[i].GetComponent<VBattleGroup>().BlueText= _blueText;
			
			_battleUnitPanels[i].GetComponent<VBattleGroup>().SetHiddenText();
			_battleUnitPanels[i].GetComponent<VBattleGroup>().GroupNo = i;
			
			// These stay 0 when a side has no unit for this lane, so the log search below then
			// looks for an entry with id 0 on that side.
			int attIdx = 0;
			int defIdx = 0;
			
			// A lane is filled only if list index i exists; with three attackers, lanes 3 and 4
			// start with no attacker. IsBattlePlayData marks the entry as seated, which keeps it
			// out of the waiting queue built below.
			if(_npcBattleMultiUserData.Count > i)
			{
				_npcBattleMultiUserData[i].IsBattlePlayData = true;
				_battleUnitPanels[i].GetComponent<VBattleGroup>().SetAttackHeroData(_npcBattleMultiUserData[i]);
				_battleUnitPanels[i].GetComponent<VBattleGroup>().SetBlueText(_npcBattleMultiUserData[i].PlayerName, _strUI_BATTLEGROUP_GO);
				// Attackers are matched to log entries by OwnerPlayerID and defenders by idx;
				// Update uses the same ids.
				attIdx = (int)_npcBattleMultiUserData[i].OwnerPlayerID;
			}
			
			if(_BossNpcList.Count > i)
			{
				_BossNpcList[i].IsBattlePlayData = true;
				_battleUnitPanels[i].GetComponent<VBattleGroup>().SetDefanceHeroData(_BossNpcList[i]);
				_battleUnitPanels[i].GetComponent<VBattleGroup>().SetRedText(GameDataManager.GetInstance().GetLang(_BossNpcList[i].Name), _strUI_BATTLEGROUP_GO);
				defIdx = _BossNpcList[i].idx;
			}
			
			// Marks the first log entry for this attacker and defender pair as used, so Update
			// will not pick it again as this lane's next fight. Only one entry is consumed even if
			// the pair appears more than once.
			for(int m = 0; m < UserDataManager.GetInstance().BattleLog.Count; m++)
			{
				if(UserDataManager.GetInstance().BattleLog[m].AttackPNo == attIdx && UserDataManager.GetInstance().BattleLog[m].DefPNo == defIdx)
				{
					UserDataManager.GetInstance().BattleLog[m].IsUse = true;
					break;
				}
			}
			
			// Every lane starts with the same seed, after its two sides and labels are set.
			_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleStart(_randSeed);	
		}
		
		
		// Marker slots for waiting units: xpos and xpos2 move outward as rows go down, and ypos2
		// steps down 47 units per row; cnt indexes these five-entry arrays.
		int[] xpos = new int[5]{-328,	-338,	-348,	-358,    -368};
		int[] ypos2 = new int[5]{150, 103, 56, 9, -38};
		
		int[] xpos2 = new int[5]{268,	280,	292,	305,    320};
		
		int cnt = 0;
		
		// Only unseated attackers are queued, in list order; with eight attackers, entries 5 to 7
		// become markers in rows 0 to 2.
		for(int i = 0; i < _npcBattleMultiUserData.Count; i++)
		{
			if(!_npcBattleMultiUserData[i].IsBattlePlayData)
			{
				GameObject cloneAObj = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleNPC/AUnit"));
				cloneAObj.transform.parent = this.gameObject.transform;
				cloneAObj.transform.localScale = new Vector3(1, 1, 1);
				// Attacker markers sit 65 units right of xpos, so the first is at (-263, 150).
				cloneAObj.transform.localPosition = new Vector3(xpos[cnt]+65, ypos2[cnt], -5);
				cloneAObj.GetComponent<VBattleNpcBuff>().NpcBattleMultiUserData = _npcBattleMultiUserData[i];
				cloneAObj.GetComponent<VBattleNpcBuff>().SetName();
				
				
				_waitAttNpcUnit.Add(cloneAObj);
				cnt++;
			}
		}

		cnt = 0;
		// Same queueing for defenders, with markers 150 units right of xpos2, so the first is at
		// (418, 150).
		for(int i = 0; i < _BossNpcList.Count; i++)
		{
			if(!_BossNpcList[i].IsBattlePlayData)
			{
				
				GameObject cloneDObj = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleNPC/DUnit"));
				cloneDObj.transform.parent = this.gameObject.transform;
				cloneDObj.transform.localScale = new Vector3(1, 1, 1);
				cloneDObj.transform.localPosition = new Vector3(xpos2[cnt]+150, ypos2[cnt], -5);
				cloneDObj.GetComponent<VBattleNpcBuff>().BossNpcList = _BossNpcList[i];
				cloneDObj.GetComponent<VBattleNpcBuff>().SetName();
				
				
				_waitDefNpcUnit.Add(cloneDObj);
				cnt++;
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Every button and image button routes to OnClickEvent, which tells them apart by GameObject
	/// name only.
	/// </summary>
	private void AddEvent() 
	{
		foreach( UIButton btn in _btns )
		{			
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
		}
		
		foreach( UIImageButton imgBtn in _imgBtns )
		{			
			UIEventListener.Get(imgBtn.gameObject).onClick += OnClickEvent;
		}
	}
	
	

	/// <summary>
	/// Clears the reward data that SetResultPanel reads, so rewards from this battle are not shown
	/// again by a later one.
	/// </summary>
	void ResetItemData()
	{
		UserDataManager.GetInstance().CorpBattleItemId = null;
		UserDataManager.GetInstance().CorpBattleItemType = null;
		UserDataManager.GetInstance().CorpBattleItemCount = null;
		
		UserDataManager.GetInstance().AAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().BAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().CAwakeItemPerBattle = 0;
		
		UserDataManager.GetInstance().receiveExploit = 0;
		UserDataManager.GetInstance().receiveOffering = 0;
		UserDataManager.GetInstance().receiveTresureBox = 0;
	}
	
	/// <summary>
	/// Acts on two names and ignores all others. Skip raises _isResult before showing the panel, so
	/// Update stops even though SetResultPanel does not set the flag itself.
	/// </summary>
	private void OnClickEvent(GameObject go) 
	{
		if(go.name == "BattleSkipBtn")
		{
			_isResult = true;
			UserDataManager.GetInstance().Harbor.DeleteHarborBattleData();
			
			SetResultPanel();
		}
		
		// Leaving resets reward data, requests a switch back to the screen recorded in
		// OldScreenIndex, and passes the player's current soldier count to UpdateSoldierCount.
		if(go.name == "BattleOutBtn")
		{
			ResetItemData();

			GameDataManager.GetInstance().ScreenChange = GameDataManager.GetInstance().OldScreenIndex;
			UserDataManager.GetInstance().Player.UpdateSoldierCount(UserDataManager.GetInstance().Player.GetSoldierCount());
			UserDataManager.GetInstance().Harbor.DeleteHarborBattleData();
		}
	}
	
	/// <summary>
	/// Shows the outcome stored in UserDataManager, not one derived from the lanes here. It freezes
	/// every lane first, then fills the popup, and finally clears the stored outcome, so a second
	/// call finds CorpBattleIsWin at 0, matches none of the three result branches and leaves the
	/// labels empty.
	/// </summary>
	private void SetResultPanel()
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BATTLE_RESULT, false);

		_isResultType = UserDataManager.GetInstance().CorpBattleIsWin;// = {1=승리, 2=실패, 3=무승부}; 
		_getItem = UserDataManager.GetInstance().CorpBattleGetItemData;
		
		// Stops every unit animation in each lane and flags the group with IsOpenResultPanel;
		// requires SetNpc to have filled all five panels.
		foreach(GameObject attkEvttObj in _battleUnitPanels)
		{
			VBattleNpc[] btlNpcArry = attkEvttObj.GetComponentsInChildren<VBattleNpc>();
			
			foreach(VBattleNpc btlNpc in btlNpcArry)
			{
				btlNpc.StopAni();
			}
			
			attkEvttObj.GetComponent<VBattleGroup>().IsOpenResultPanel = true;
		}

		// Labels are cleared before the branches so a loss or draw leaves them empty; only a win
		// fills the message and reward text.
		_resultPanel.gameObject.SetActive(true);

		_lbItemName.text = _strBATTLE_RESULT_GET_ITEM_2;
		_lbBattleMsg.text = "";
		_lb_UI_SINGLEBATTLE_RESULT.text = "";
		
		_lbAttHp.text = "";
		_lbdefHp.text = "";
		
		// Win: the message is the localized victory text with the boss title substituted by
		// ConvTagMsg, behind an NGUI colour tag.
		if(_isResultType == 1)
		{
			string ko = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_TYPE4");
			string para = GameDataManager.GetInstance().GetLang(_battleArmyData.GetBattleBossData().title);
			_lbBattleMsg.text = "[a9e719]" + Util.CommonUtil.GetInstance().ConvTagMsg(ko, para);
			
			string str = "";
			string awakeItemStr = "";
			string expStr = "";
			
			// The three reward arrays are read by the same index, and only the count array is
			// null-checked. Type 1 is a normal item, 2 a part shown in its grade colour and closed
			// with [-], 3 a treasure box; any other type adds nothing. Each looked-up item is also
			// stored in UserDataManager, so with several of one type the last one remains.
			if(UserDataManager.GetInstance().CorpBattleItemCount != null)
			{
				for(int i=0; i<UserDataManager.GetInstance().CorpBattleItemCount.Length; ++i)
				{
					if(UserDataManager.GetInstance().CorpBattleItemType[i] == 1)
					{
						UserDataManager.GetInstance().CorpBattleGetNormalItem = GameDataManager.GetInstance().GetNormalItemData(UserDataManager.GetInstance().CorpBattleItemId[i]);
						
						// Entries are joined with ", ", each name followed by its count in the
						// BattleResultNumber format.
						if(str.Length > 0) str += ", ";
						
						str += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(UserDataManager.GetInstance().CorpBattleItemId[i]).Name) +
						" " +
						GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", UserDataManager.GetInstance().CorpBattleItemCount[i] + "");
					}
					
					if(UserDataManager.GetInstance().CorpBattleItemType[i] == 2)
					{
						UserDataManager.GetInstance().CorpBattleGetPartsItem = GameDataManager.GetInstance().GetPartItemData(UserDataManager.GetInstance().CorpBattleItemId[i]);
						
						if(str.Length > 0) str += ", ";
						
						str += Util.CommonUtil.GetInstance().GetItemGradeColer(UserDataManager.GetInstance().CorpBattleGetPartsItem.EGradeID) + GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().CorpBattleGetPartsItem.Name) + 
							"[-]" +
							" " +
							GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", UserDataManager.GetInstance().CorpBattleItemCount[i] + "");
					}
					
					if(UserDataManager.GetInstance().CorpBattleItemType[i] == 3)
					{
						if(str.Length > 0) str += ", ";
						
						UserDataManager.GetInstance().CorpBattleGetTreasureBoxItem = GameDataManager.GetInstance().GetTreasureBoxItemIData(UserDataManager.GetInstance().CorpBattleItemId[i]);
						
						str += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(UserDataManager.GetInstance().CorpBattleItemId[i]).Name) +
						" " +
						GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", UserDataManager.GetInstance().CorpBattleItemCount[i] + "");
					}
				}
			}
			
			// Awaken item counts are listed only when Config.Update_Awaken is on; a line break
			// follows the item list only if that list is non-empty and some awaken count is
			// positive.
			if(Config.Update_Awaken)
			{
				if(UserDataManager.GetInstance().AAwakeItemPerBattle > 0 ||
					UserDataManager.GetInstance().BAwakeItemPerBattle > 0 ||
					UserDataManager.GetInstance().CAwakeItemPerBattle > 0)
				{
					if(str.Length > 0) str += "\n";
				}
				
				if(UserDataManager.GetInstance().AAwakeItemPerBattle > 0)
				{          
					if(awakeItemStr.Length > 0) awakeItemStr += ", ";
					
					awakeItemStr += Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems1"), UserDataManager.GetInstance().AAwakeItemPerBattle);
				}
				
				if(UserDataManager.GetInstance().BAwakeItemPerBattle > 0)
				{
					if(awakeItemStr.Length > 0) awakeItemStr += ", ";
					
					awakeItemStr += Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems2"), UserDataManager.GetInstance().BAwakeItemPerBattle);
				}
				
				if(UserDataManager.GetInstance().CAwakeItemPerBattle > 0)
				{
					if(awakeItemStr.Length > 0) awakeItemStr += ", ";
					
					awakeItemStr += Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems3"), UserDataManager.GetInstance().CAwakeItemPerBattle);
				}
			}

			// This line break is added whenever any of the three counts below is positive, even
			// when awakeItemStr is still empty.
			if(UserDataManager.GetInstance().receiveExploit > 0 ||
				UserDataManager.GetInstance().receiveOffering > 0 ||
				UserDataManager.GetInstance().receiveTresureBox > 0)
			{
				awakeItemStr += "\n";
			}
			
			if(UserDataManager.GetInstance().receiveExploit > 0)
			{
				expStr += GameDataManager.GetInstance().GetLang("UI_REWARD_0015_TYPE") + " " +//무공공적
				UserDataManager.GetInstance().receiveExploit;
			}
			
			if(UserDataManager.GetInstance().receiveOffering > 0)
			{
				if(expStr.Length > 0) expStr += ", ";
				
				expStr += GameDataManager.GetInstance().GetLang("UI_REWARD_0025_TYPE") + " x" +
				UserDataManager.GetInstance().receiveOffering;
			}
			
			if(UserDataManager.GetInstance().receiveTresureBox > 0)
			{
				if(expStr.Length > 0) expStr += ", ";
				
				expStr += GameDataManager.GetInstance().GetLang("UI_REWARD_GOLD_0019_TYPE") + " x" +
				UserDataManager.GetInstance().receiveTresureBox;
			}
			
			
			_lb_UI_SINGLEBATTLE_RESULT.text = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_RESULT_8");
			
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultLoseImage").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultWinImage").gameObject.SetActive(true);
			
			// Final reward text is the three parts in order: items, awaken items, then the counts;
			// one item plus a positive exploit count gives the item entry, a line break, and the
			// exploit text.
			_lbItemName.text =
				str +
				awakeItemStr +
				expStr;
		}	

		// Loss and draw hide the win animation panels and show the lose image; they differ only in
		// the result text.
		if(_isResultType == 2)
		{
			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinStarAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinResultAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect").gameObject.SetActive(false);
			
			_lb_UI_SINGLEBATTLE_RESULT.text = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_RESULT_4");
			
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultLoseImage").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultWinImage").gameObject.SetActive(false);
		}
		
		if(_isResultType == 3)
		{
			_lb_UI_SINGLEBATTLE_RESULT.text = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_RESULT_11");

			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinStarAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinResultAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect").gameObject.SetActive(false);
			
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultLoseImage").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultWinImage").gameObject.SetActive(false);
		}

		// Clears the outcome and looked-up reward items after display; the item arrays and counts
		// are cleared only by ResetItemData when leaving.
		UserDataManager.GetInstance().CorpBattleIsWin = 0;
		UserDataManager.GetInstance().CorpBattleGetItemData = null;
		
		UserDataManager.GetInstance().CorpBattleGetNormalItem = null;
		UserDataManager.GetInstance().CorpBattleGetPartsItem = null;
		UserDataManager.GetInstance().CorpBattleGetTreasureBoxItem = null;

	}
	
	
	/// <summary>
	/// Builds the lanes, then asks the network event dispatcher to close the loading screen.
	/// </summary>
	private void Start () { 
	
		BattleNpcMultyStart();
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}
	
	/// <summary>
	/// Per frame: a first pass forces overdue lanes to end and totals both sides, then the end
	/// checks run, then a second pass gives each lane whose fight just ended its next opponent.
	/// Does nothing before Start finishes or after a result is shown.
	/// </summary>
	private void Update() 
	{		
		if(!_isStart) return;
		if(_isResult) return;
		
		float attHpPer = 0;
		float defHpPer = 0;

		float battleGap = 0;


		
		// Totals are rebuilt each frame, not kept between frames.
		_myNpcCnt = 0;
		_enNpcCnt = 0;

		_myHp = 0;
		_enHp = 0;

		for(int i = 0; i < _battleUnitPanels.Length; i++)
		{
			// A missing lane aborts the whole frame, before any totals or end checks.
			if(_battleUnitPanels[i] == null)
			{
				return;
			}
			
			_tempChkBattleGroup = _battleUnitPanels[i].GetComponent<VBattleGroup>();
			
			// A lane past Config.BattleTurnCnt turns is decided by current HP: the attacker wins
			// only with strictly more HP, so equal HP goes to the defender. The losing side is
			// removed and Result is set for the second pass.
			if(_tempChkBattleGroup._turnCount > Config.BattleTurnCnt)
			{
				int cDefHp = _tempChkBattleGroup.CurrentDefanceHP;
				int cAttHp = _tempChkBattleGroup.CurrentAttackHP;
				
				if(cAttHp > cDefHp)
				{
					_tempChkBattleGroup.Result = 1;
					
					_tempChkBattleGroup.DefanceNpcRemove(false);
				}
				else
				{
					_tempChkBattleGroup.Result = 2;
					
					_tempChkBattleGroup.AttackNpcRemove(false);
				}
				
			}





			// The end checks count a side as finished when its lanes hold no units; these totals
			// include lanes still fighting.
			_enNpcCnt += _tempChkBattleGroup.GetEnemyNpcList().Count;
			_myNpcCnt += _tempChkBattleGroup.GetMyNpcList().Count;

			_myHp += _tempChkBattleGroup.CurrentAttackHP;
			_enHp += _tempChkBattleGroup.CurrentDefanceHP;
			

			// Each side's current HP as a percent of its total; a 0/0 lane gives NaN, which is
			// treated as 0 so the lane offset stays a number.
			attHpPer = (float)_tempChkBattleGroup.CurrentAttackHP / (float)_tempChkBattleGroup.TotalAttackHP * 100;
			if(float.IsNaN(attHpPer)) attHpPer = 0;
			

			defHpPer = (float)_tempChkBattleGroup.CurrentDefanceHP / (float)_tempChkBattleGroup.TotalDefanceHP * 100;
			if(float.IsNaN(defHpPer)) defHpPer = 0;			
			
			// Lane is moved sideways by the percent difference: attacker at 80% and defender at
			// 50% put it at x = 30, toward the red defender side.
			battleGap = attHpPer - defHpPer;


			_battleUnitPanels[i].transform.localPosition = new Vector3(battleGap,_battleUnitPanels[i].transform.localPosition.y,_battleUnitPanels[i].transform.localPosition.z);
			
		}



		
		// Attackers win once no defenders remain in any lane and every queued defender has been
		// brought in; the defenders' check follows using the attacker totals. Either way
		// SetResultPanel displays the stored outcome, and _isResult stops later frames.
		if(_enNpcCnt == 0 && _defWaitCnt == _waitDefNpcUnit.Count)
		{
			Debug.Log("공격팀 승리~");
			Debug.Log("AttackTotalHP = " + _myHp);
			Debug.Log("DefanceTotalHP = " + _enHp);
			
			SetResultPanel();
			
			_isResult = true;
			return;
		}
		
		if(_myNpcCnt == 0 && _attWaitCnt == _waitAttNpcUnit.Count)
		{
			Debug.Log("수비팀 승리~");
			Debug.Log("AttackTotalHP = " + _myHp);
			Debug.Log("DefanceTotalHP = " + _enHp);
			
			SetResultPanel();
			
			_isResult = true;
			return;
		}
		
		if(_myNpcCnt == 0 && _attWaitCnt == _waitAttNpcUnit.Count && _enNpcCnt == 0 && _defWaitCnt == _waitDefNpcUnit.Count)
		{
			Debug.Log("무승부 수비팀 승리~");
			Debug.Log("AttackTotalHP = " + _myHp);
			Debug.Log("DefanceTotalHP = " + _enHp);
			
			SetResultPanel();
			
			_isResult = true;
			return;
		}
		
		
		// Second pass: each lane whose Result says a side won looks up its next fight in its log.
		int tempAttPnoArry = 0;
		int tempDefPnoArry = 0;
		
		_tempBattleGroup = null;
		
		// Set once per frame, not per lane, so after one lane brings in a queued unit the
		// idle-lane search below is skipped for later lanes in the same frame.
		bool isNpcAliveChk = false;
		
		for(int i = 0; i < _battleUnitPanels.Length; i++)
		{
			_tempBattleGroup = _battleUnitPanels[i].GetComponent<VBattleGroup>();

			// Attacker won this lane: the next log entry names the defender it faces next through
			// DefPNo.
			if(_tempBattleGroup.Result == 1)
			{
				_tempBattleGroup._turnCount = 0;
				VoBattLog tempBTLog = null;
				
				int tempBtlArryNo = -1;

				List<VoBattLog> TT = _battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog;
				
				// Takes the first unused log entry of this lane. Used entries before it are
				// checked for a finished streak: one at _battleWinCount is set to 100 so it cannot
				// match again, and the attacker leaves the lane, ending the search with no next
				// fight.
				for(int k = 0; k < _battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog.Count; k++)
				{
					if(!_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog[k].IsUse )
					{
						tempBTLog = _battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog[k];
						tempBtlArryNo = tempBTLog.DefPNo;
						break;
					}
					else
					{
						if(_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog[k].WinCount == _battleWinCount )
						{
							_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog[k].WinCount = 100;

							_battleUnitPanels[i].GetComponent<VBattleGroup>().AttackNpcRemove(false);

							break;
						} 
					}
						
				}
				
				// No unused entry left means this lane has no further fight; the Result == 2 check
				// for it is skipped too.
				if(tempBTLog == null) continue;
				
				// Recentres the lane before the new fight starts.
				_battleUnitPanels[i].transform.localPosition = new Vector3(0, _battleUnitPanels[i].transform.localPosition.y, _battleUnitPanels[i].transform.localPosition.z);
				
				// Streak is copied from the log only if the log records an attacker win; labels
				// exist for 1 to 9, so 0 or 10 leaves the blue text unchanged.
				if(tempBTLog.Result == 1) 
				{
					_tempBattleGroup.BUserData.WinCount = tempBTLog.WinCount;
				}
				
				if(_tempBattleGroup.BUserData.WinCount == 1)
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_1);
				
				if(_tempBattleGroup.BUserData.WinCount == 2)
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_2);
				
				if(_tempBattleGroup.BUserData.WinCount == 3)
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_3);
				
				if(_tempBattleGroup.BUserData.WinCount == 4)
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_4);
				
				if(_tempBattleGroup.BUserData.WinCount == 5)
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_5);
				
				if(_tempBattleGroup.BUserData.WinCount == 6)
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_6);
				
				if(_tempBattleGroup.BUserData.WinCount == 7)
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_7);
				
				if(_tempBattleGroup.BUserData.WinCount == 8)
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_8);
				
				if(_tempBattleGroup.BUserData.WinCount == 9)
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_9);
				
				// A defender is taken from the queue only while the streak is under the limit and
				// queued defenders remain; it must be an unseated marker whose idx equals the
				// log's DefPNo, and ids of 0 or less never match.
				if(_tempBattleGroup.BUserData.WinCount < _battleWinCount && _waitDefNpcUnit.Count > _defWaitCnt)
				{
					for(int k = 0; k < _waitDefNpcUnit.Count; k++)
					{
						if(!_waitDefNpcUnit[k].GetComponent<VBattleNpcBuff>().IsBattlePlayData)
						{
							VoGdBattleNPC npc = _waitDefNpcUnit[k].GetComponent<VBattleNpcBuff>().BossNpcList;
							
							if(tempBtlArryNo > 0 && tempBtlArryNo == npc.idx)
							{
								tempBTLog.IsUse = true;
								
								_waitDefNpcUnit[k].GetComponent<VBattleNpcBuff>().IsBattlePlayData = true;
								// The marker is hidden, the defender is seated, both sides' data
								// are reset with different flags, and the fight restarts;
								// _defWaitCnt counts it toward the end check.
								_waitDefNpcUnit[k].gameObject.SetActive(false);
								
								_tempBattleGroup.SetDefanceHeroData(npc);
								_tempBattleGroup.DefanceDataReset(false);
								_tempBattleGroup.AttackDataReset(true);
								_tempBattleGroup.Attack();
								
								string tempStr = GameDataManager.GetInstance().GetLang(npc.Name);
								_tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_GO);
								
								_defWaitCnt++;
								
								isNpcAliveChk = true;
								
								break;
							}
						}
					}
				}
				
				
				// No queued defender matched, so look for a lane whose attacker is gone but whose
				// defender still stands, and move that defender here if it is the one this log
				// entry names.
				if(!isNpcAliveChk)
				{
					
					int myNpcListCnt = 0;
					int enNpcListCnt = 0;

					VBattleGroup  subBTG = null;

					for(int z=0; z < _battleUnitPanels.Length; z++)
					{
						subBTG = _battleUnitPanels[z].GetComponent<VBattleGroup>();

						
						myNpcListCnt = subBTG.GetMyNpcList().Count;
						enNpcListCnt = subBTG.GetEnemyNpcList().Count;
						
						if(myNpcListCnt == 0 && enNpcListCnt > 0)
						{
							for(int k = 0; k < subBTG.BattleLog.Count; k++)
							{
								// If that idle lane still has its own unused log entry naming the
								// same defender, the defender stays there: the candidate is
								// dropped and the search stops.
								if(!subBTG.BattleLog[k].IsUse 
								   && tempBtlArryNo == subBTG.BattleLog[k].DefPNo)
								{
									tempBTLog = null;
									tempBtlArryNo = -1;
									break;
								}
							}

							if(tempBTLog == null) break;


							// Otherwise the defender is removed from the idle lane and reseated in
							// this one, with the log entry marked used.
							if(tempBtlArryNo > 0 && tempBtlArryNo == subBTG._BattleNpcData.idx)
							{
								subBTG.DefanceNpcRemove(false);
								
								tempBTLog.IsUse = true;
								
								_tempBattleGroup.SetDefanceHeroData(subBTG._BattleNpcData);
								_tempBattleGroup.DefanceDataReset(false);
								_tempBattleGroup.AttackDataReset(true);
								_tempBattleGroup.Attack();
								
								string tempStr = GameDataManager.GetInstance().GetLang(subBTG._BattleNpcData.Name);
								_battleUnitPanels[i].GetComponent<VBattleGroup>().SetRedText(tempStr, _strUI_BATTLEGROUP_GO);
								
								break;
							}
							

							
						}
					}
				}

				
			}
			
			
			
			// Defender won this lane: mirror of the branch above, with the next attacker named by
			// AttackPNo and matched against OwnerPlayerID.
			if(_tempBattleGroup.Result == 2)
			{
				_tempBattleGroup._turnCount = 0;
				VoBattLog tempBTLog = null;
				
				int tempBtlArryNo = -1;
				
				// First unused log entry names the next attacker; a used entry whose streak
				// reached the limit is set to 100 and the defender leaves instead.
				for(int k = 0; k < _battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog.Count; k++)
				{
					if(!_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog[k].IsUse )
					{
						tempBTLog = _tempBattleGroup.BattleLog[k];
						tempBtlArryNo = tempBTLog.AttackPNo;
						break;
					}
					else
					{
						if(_tempBattleGroup.BattleLog[k].WinCount == _battleWinCount )
						{
							_tempBattleGroup.BattleLog[k].WinCount = 100;
							
							_tempBattleGroup.DefanceNpcRemove(false);
							break;
						} 
					}
				}
				
				if(tempBTLog == null) continue;
				
				
				_battleUnitPanels[i].transform.localPosition = new Vector3(0, _battleUnitPanels[i].transform.localPosition.y, _battleUnitPanels[i].transform.localPosition.z);
				
				string tempStr = GameDataManager.GetInstance().GetLang(_tempBattleGroup._BattleNpcData.Name);
				
				// Streak is copied only when the log records a defender win; labels cover 1 to 9.
				if(tempBTLog.Result == 2) 
				{
					_tempBattleGroup._BattleNpcData.WinCount = tempBTLog.WinCount;
				}
				
				if(_tempBattleGroup._BattleNpcData.WinCount == 1)
				   _tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_WIN_1);
				
				if(_tempBattleGroup._BattleNpcData.WinCount == 2)
					_tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_WIN_2);
				
				if(_tempBattleGroup._BattleNpcData.WinCount == 3)
					_tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_WIN_3);
				
				if(_tempBattleGroup._BattleNpcData.WinCount == 4)
					_tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_WIN_4);
				
				if(_tempBattleGroup._BattleNpcData.WinCount == 5)
					_tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_WIN_5);
				
				if(_tempBattleGroup._BattleNpcData.WinCount == 6)
					_tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_WIN_6);
				
				if(_tempBattleGroup._BattleNpcData.WinCount == 7)
					_tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_WIN_7);
				
				if(_tempBattleGroup._BattleNpcData.WinCount == 8)
					_tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_WIN_8);
				
				if(_tempBattleGroup._BattleNpcData.WinCount == 9)
					_tempBattleGroup.SetRedText(tempStr, _strUI_BATTLEGROUP_WIN_9);
				
				// Queued attackers are tried while the defender's streak is under the limit and
				// the queue is not exhausted; a match is hidden, seated, and counted in
				// _attWaitCnt.
				if(_tempBattleGroup._BattleNpcData.WinCount < _battleWinCount && _waitAttNpcUnit.Count > _attWaitCnt)
				{
					for(int k = 0; k < _waitAttNpcUnit.Count; k++)
					{
						if(!_waitAttNpcUnit[k].GetComponent<VBattleNpcBuff>().IsBattlePlayData)
						{
							BattleUserData npc = _waitAttNpcUnit[k].GetComponent<VBattleNpcBuff>().NpcBattleMultiUserData;
							
							if(tempBtlArryNo > 0 && tempBtlArryNo == npc.OwnerPlayerID)
							{
								
								tempBTLog.IsUse = true;
								
								_waitAttNpcUnit[k].GetComponent<VBattleNpcBuff>().IsBattlePlayData = true;
								_waitAttNpcUnit[k].gameObject.SetActive(false);
								
								_tempBattleGroup.SetAttackHeroData(npc);
								_tempBattleGroup.AttackDataReset(false);
								_tempBattleGroup.DefanceDataReset(true);
								_tempBattleGroup.Attack();
								_tempBattleGroup.SetBlueText(npc.PlayerName, _strUI_BATTLEGROUP_GO);
								
								_attWaitCnt++;
								
								isNpcAliveChk = true;
								
								break;
							}
						}
					}
				}
				
				if(!isNpcAliveChk)
				{
					int myNpcListCnt = 0;
					int enNpcListCnt = 0;
					
					VBattleGroup  subBTG = null;
					
					for(int z=0; z < _battleUnitPanels.Length; z++)
					{
						subBTG = _battleUnitPanels[z].GetComponent<VBattleGroup>();
						
						
						myNpcListCnt = subBTG.GetMyNpcList().Count;
						enNpcListCnt = subBTG.GetEnemyNpcList().Count;
						
						// Idle lanes here are those whose attacker still stands and whose defender
						// is gone.
						if(myNpcListCnt > 0 && enNpcListCnt == 0)
						{
							for(int k = 0; k < subBTG.BattleLog.Count; k++)
							{
								// An idle lane still holding an unused entry for the same attacker
								// keeps it; the candidate is dropped, and with tempBTLog now null
								// every later lane is skipped by the continue below.
								if(!subBTG.BattleLog[k].IsUse 
								   && tempBtlArryNo == subBTG.BattleLog[k].AttackPNo)
								{
									tempBTLog = null;
									tempBtlArryNo = -1;
									break;
								}
							}
							
							if(tempBTLog == null) continue;
							
							
							// Matching attacker moves from the idle lane to this one, and its data
							// is marked as in play.
							if(tempBtlArryNo > 0 && tempBtlArryNo == subBTG.BUserData.OwnerPlayerID)
							{
								tempBTLog.IsUse = true;
								
								subBTG.AttackNpcRemove(false);
								
								_tempBattleGroup.SetAttackHeroData(subBTG.BUserData);
								_tempBattleGroup.AttackDataReset(false);
								_tempBattleGroup.DefanceDataReset(true);
								_tempBattleGroup.Attack();
								
								_battleUnitPanels[i].GetComponent<VBattleGroup>().SetBlueText(subBTG.BUserData.PlayerName, _strUI_BATTLEGROUP_GO);
								
								subBTG.BUserData.IsBattlePlayData = true;
								break;
							}
							
						}
					}
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// Removes the attacker for type 1 or the defender for type 2 from the group _tempBattleGroup
	/// last pointed to; other values do nothing.
	/// </summary>
	private void WinTxt(int type)
	{
		if(type == 1)
			_tempBattleGroup.AttackNpcRemove(false);		
		if(type == 2)
			_tempBattleGroup.DefanceNpcRemove(false);
	}
	
	/// <summary>
	/// Clears the battle inputs in the shared user data so a later scene does not reuse them, drops
	/// widget and data references, then frees memory as Awake does.
	/// </summary>
	private void OnDestroy() 
	{
		UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData = null;
		UserDataManager.GetInstance().Player.SetPlayBattleEArmyData(null);
		
		_btns = null;
		_lbs = null;
		_panels = null;
		_imgBtns = null;
		_fSprites = null;	
		_sprites = null;
		_resultPanel = null;
		_battlePlayMap = null;
		_GuildPanel = null;
		_enemyInfoPanel = null;
		_myInfoPanel = null;

		_npcBattleMultiUserData = null;
		_BossNpcList = null;

		_waitAttNpcUnit = null;
		_waitDefNpcUnit = null;

		_battleArmyData = null;

		_battleUnitPanels = null;
		_redText = null;
		_blueText = null;
		
		_getItem = null;
		_lbItemName = null;
		_lbdefHp = null;
		_lbAttHp = null;
		_lbBattleMsg = null;
		_lb_UI_SINGLEBATTLE_RESULT = null;
		
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Back key maps to the on-screen buttons: with the result popup showing it leaves, otherwise
	/// it skips to the result. A temporary GameObject carries the button name, since OnClickEvent
	/// reads only the name, and is destroyed right after.
	/// </summary>
	public void BackKeyEvent()
	{
		GameObject backBtn;
		
		if(_resultPanel.gameObject.activeSelf)
		{
			backBtn = new GameObject("BattleOutBtn");
		}
		else
		{
			backBtn = new GameObject("BattleSkipBtn");
		}
		
		OnClickEvent(backBtn);
		
		Destroy(backBtn);
	}
}
