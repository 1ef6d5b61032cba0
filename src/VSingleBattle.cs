/*
 * Runs one battle screen and its result popup. Awake collects the NGUI widgets under this object,
 * builds a VBattleGroup on an instantiated unit prefab and loads a battle map. It then either
 * starts playback at once or waits for ScBattleResultEvent. Both start paths hand the attacker and
 * defender data from UserDataManager to the group, seeded with GameDataManager.RandomSeed, and
 * keep clones for a later replay. Update polls the group's Result to open the result panel, and
 * OnClickEvent routes every button and unit tap by object name. OnDestroy clears the shared battle
 * state in the singletons and unsubscribes the network and battle events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using Model.UserData.vo;

public class VSingleBattle : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Widget arrays are gathered once in Awake from all children; the GetLabel, GetPanel,
	/// GetSprite and GetFillSprite lookups later search these arrays by object name.
	/// </summary>
	private UIButton[] _btns;
	private UILabel[] _lbs;
	private UIPanel[] _panels;
	private tk2dSprite[] _spAni;
	private UIImageButton[] _imgBtns;
	private UIFilledSprite[] _fSprites;
	private UISprite[] _sprites;

	/// <summary>
	/// Popup holding win or lose art, stars, HP numbers and rewards; it starts hidden, and
	/// BackKeyEvent uses its active state to choose between leaving and skipping.
	/// </summary>
	private UIPanel _resultPanel;

	private GameObject _battlePlayMap;
	private UIPanel _GuildPanel;

	private UIPanel _enemyInfoPanel;
	private UIPanel _myInfoPanel;
	private UISprite _myHeroImg;
	private UISprite _enHeroImg;
	private List<VBattleNpc> _myNpc;
	private List<VBattleNpc> _enemyNpc;
	/// <summary>
	/// Stays null when Awake takes the replay branch and BattleInfo already holds enemy user data,
	/// so each use of it is null-checked except where that branch cannot reach.
	/// </summary>
	private BattleNpcData _battleArmyData;

	private VBattleGroup _battleGroup;
	private GameObject _battleUnitPanel;

	/// <summary>
	/// Clones taken before the first BattleStart. ReplayBtn feeds fresh clones of these back into
	/// the group, so the live objects are never reused for a second run.
	/// </summary>
	private BattleUserData _originalBattleUserData;
	/// <summary>
	/// Only one of this and _originalBattleNpcUserData is filled per start. That depends on whether
	/// BattleInfo.BattleEnemyData is set, meaning a player opponent or an NPC army.
	/// </summary>
	private VoGdBattleNPC _originalBattleNpcData;
	private BattleUserData _originalBattleNpcUserData;

	private VoUdItem _getItem;

	/// <summary>
	/// Shown as the two side numbers on the result popup. Each is the group's total HP minus the
	/// remaining HP the server or UserDataManager reported, for example 500 - 320 = 180.
	/// </summary>
	private int _attHp;
	private int _defHp;

	private UILabel _lbItemName;
	private UILabel _lbdefHp;
	private UILabel _lbAttHp;
	private UILabel _lbBattleMsg;

	private UILabel _lb_UI_SINGLEBATTLE_RESULT;
	private string _strBATTLE_RESULT_GET_ITEM_1;
	private string _strBATTLE_RESULT_GET_ITEM_2;
	/// <summary>
	/// Server result code. 6 to 10 are wins with 5 down to 1 stars, 1 to 5 and 11 use the lose art,
	/// and any other value leaves both images as they are.
	/// </summary>
	private int _resultType;

	/// <summary>
	/// Units whose info panel is open; InfoUpdate1 refreshes their bars every frame until they are
	/// cleared by a close button, ReplayBtn or losing all soldiers.
	/// </summary>
	private VBattleNpc _objMyNpc;
	private VBattleNpc _objEnNpc;
	
	/// <summary>
	/// Five star panels and five star animation objects, indexed 0 to 4. SetResultPanel lights the
	/// first N of each.
	/// </summary>
	private List<UIPanel> _starPanel;
	private List<GameObject> _starAniSprite;
	
	/// <summary>
	/// Turn limit for the skip button on armies that IsCaptinArmy accepts; set to 10 at the end of
	/// Awake.
	/// </summary>
	private int maxSkipTurnCnt;

	/// <summary>
	/// Set by the winter or autumn event-close network events; when set, leaving the battle goes to
	/// screen 0 instead of the usual target.
	/// </summary>
	private bool _isCloseWEvent = false;
	private bool _isCloseAEvent = false;

	/// <summary>
	/// True after ReplayBtn, which makes IsCaptinArmy return false so skipping a replay is never
	/// turn-limited.
	/// </summary>
	public bool isReplay = false;

	void Awake()
	{
		// Collect, wait for finalizers, then unload unused assets, so memory left by the previous
		// screen is freed before the battle prefabs load; OnDestroy repeats the same sequence.
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		Resources.UnloadUnusedAssets();

		_starPanel = new List<UIPanel>();
		_starAniSprite = new List<GameObject>();

		_resultType = 0;

		_btns = gameObject.GetComponentsInChildren<UIButton>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		// Applies localized text to every child label before any code below overwrites individual
		// labels.
		GameDataManager.GetInstance().SetLang(_lbs);//lang

		_panels = gameObject.GetComponentsInChildren<UIPanel>();

		_spAni = gameObject.GetComponentsInChildren<tk2dSprite>();

		// Star panels are found by name, so the prefab must contain StarEffect1 to StarEffect5 or
		// the SetActive loop below fails on a null entry.
		_starPanel.Add(Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect1"));
		_starPanel.Add(Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect2"));
		_starPanel.Add(Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect3"));
		_starPanel.Add(Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect4"));
		_starPanel.Add(Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect5"));

		// Event-close listeners are only attached when the matching battle flag is set; OnDestroy
		// removes them unconditionally, which is harmless for a handler that was never added.
		if(GameDataManager.IsWBattleClick)
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScWinterEventCloseEvent += OnWEventClose;
		}

		if(GameDataManager.IsAutmnBattleClick)
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScAutmnBattleEventCloseEvent += OnAEventClose;
		}		

		foreach(UIPanel panel in _starPanel)
		{
			panel.gameObject.SetActive(false);
		}

		// GameObject.Find searches the whole scene rather than only this object's children, and it
		// only finds active objects, so the stars must be active when Awake runs.
		_starAniSprite.Add(GameObject.Find("Star1"));
		_starAniSprite.Add(GameObject.Find("Star2"));
		_starAniSprite.Add(GameObject.Find("Star3"));
		_starAniSprite.Add(GameObject.Find("Star4"));
		_starAniSprite.Add(GameObject.Find("Star5"));

		foreach(GameObject sprite in _starAniSprite)
		{
			sprite.gameObject.SetActive(false);
		}

		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();

		_fSprites = gameObject.GetComponentsInChildren<UIFilledSprite>();

		_sprites = gameObject.GetComponentsInChildren<UISprite>();

		_resultPanel = Util.CommonUtil.GetInstance().GetPanel(_panels, "ResultPopUp");

		_lbItemName = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_BattleGetItemName");
		_lbdefHp = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Lb_EnemyUnitNumber");
		_lbAttHp = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Lb_MyUnitNumber");
		_lbBattleMsg = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SINGLEBATTLE_TYPE");

		_lb_UI_SINGLEBATTLE_RESULT = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SINGLEBATTLE_RESULT"); 
		_strBATTLE_RESULT_GET_ITEM_1 = GameDataManager.GetInstance().GetLang("BATTLE_RESULT_GET_ITEM_1"); 
		_strBATTLE_RESULT_GET_ITEM_2 = GameDataManager.GetInstance().GetLang("BATTLE_RESULT_GET_ITEM_2"); 

		_resultPanel.gameObject.SetActive(false);

		_myNpc = new List<VBattleNpc>();
		_enemyNpc = new List<VBattleNpc>();

		_myHeroImg = Util.CommonUtil.GetInstance().GetSprite(_sprites, "BattleUnitImage_My");
		_enHeroImg = Util.CommonUtil.GetInstance().GetSprite(_sprites, "BattleUnitImage_Enemy");

		_myInfoPanel = Util.CommonUtil.GetInstance().GetPanel(_panels, "BattleUnitInfoMy");

		_enemyInfoPanel = Util.CommonUtil.GetInstance().GetPanel(_panels, "BattleUnitInfoEnemy");

		// The unit prefab is parented under this object with unit scale and zero position, and
		// VBattleGroup is added to it here, so _battleGroup is never null after Awake.
		_battleUnitPanel = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleNPC/BattleUnit"));
		_battleUnitPanel.transform.parent = this.gameObject.transform;
		_battleUnitPanel.transform.localScale = new Vector3(1f, 1f, 1f);
		_battleUnitPanel.transform.localPosition = new Vector3(0f, 0f, 0f);

		_battleUnitPanel.gameObject.AddComponent<VBattleGroup>();
		_battleGroup = _battleUnitPanel.GetComponent<VBattleGroup>();

		_myInfoPanel.gameObject.SetActive(false);
		_enemyInfoPanel.gameObject.SetActive(false);

		// Screens 7, 8, 1 and 14, colosseum battles and mail replays use the fixed map 2 and start
		// immediately from data already in UserDataManager, without waiting for a server result.
		if(GameDataManager.GetInstance().OldScreenIndex == 7 ||
			GameDataManager.GetInstance().OldScreenIndex == 8 ||
			GameDataManager.GetInstance().OldScreenIndex == 1 ||
			GameDataManager.GetInstance().OldScreenIndex == 14 ||
			GameDataManager.GetInstance().ColosseumBatle ||
			GameDataManager.GetInstance().MailReplay)
		{
			// The NPC army is only read when no enemy player data exists; SetLabel's NPC branch
			// depends on this assignment.
			if(UserDataManager.GetInstance().BattleInfo.BattleEnemyData == null)
			{
				_battleArmyData = UserDataManager.GetInstance().Player.GetPlayBattleEArmyData();	
			}

			_battlePlayMap = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Map/BattleZONE/2"));
			_battlePlayMap.transform.parent = this.gameObject.transform;
			// Scale 1150 by 624 stretches the map prefab to the screen area; both branches use the
			// same transform setup.
			_battlePlayMap.transform.localScale = new Vector3(1150f, 624f, 1f);
			_battlePlayMap.transform.localPosition = new Vector3(0f, 0f, 0f);
			_battlePlayMap.name = "battlePlayMap";

			OnScResourceResult();
		}
		else
		{
			_battleArmyData = UserDataManager.GetInstance().Player.GetPlayBattleEArmyData();	
			// The map prefab name is the battle city's BattleCityBackSubGroundID, looked up from
			// the army's EBattleCityID, for example Prefabs/Battle/Map/BattleZONE/5 for an ID of
			// 5.
			_battlePlayMap = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Map/BattleZONE/" + GameDataManager.GetInstance().GetBattleCity(_battleArmyData.GetBaseArmyData().EBattleCityID).BattleCityBackSubGroundID));
			_battlePlayMap.transform.parent = this.gameObject.transform;
			_battlePlayMap.transform.localScale = new Vector3(1150f, 624f, 1f);
			_battlePlayMap.transform.localPosition = new Vector3(0f, 0f, 0f);
			_battlePlayMap.name = "battlePlayMap";

			// A live battle waits for the server result event before anything plays; a battle
			// report already carries its result and starts now through OnScResourceResult.
			if(!_battleArmyData.IsBattleReport)
			{
				EventDispatcher.BattleEventDispatcher.GetInstance().ScBattleResultEvent += OnScBattleResultEvent;
			}
			else
			{
				OnScResourceResult();
			}			
		}

		maxSkipTurnCnt = 10;
	}

	void Start()
	{
		isReplay = false;
	}

	/// <summary>
	/// Decides whether skipping is turn-limited. It returns true only for a live, non-replay battle
	/// by a non-game-master player against army type 3, 7 or 10; every null or report case returns
	/// false.
	/// </summary>
	private bool IsCaptinArmy()
	{
		if(_battleArmyData == null)
		{
			return false;
		}
			
		if(_battleArmyData.GetBaseArmyData() == null)
		{
			return false;
		}

		if(_battleArmyData.IsBattleReport == true)
		{
			return false;
		}

		if(UserDataManager.GetInstance().IsGameMaster > 0)
		{
			return false;
		}

		if(isReplay == true)
		{
			return false;
		}
		
		if(_battleArmyData.GetBaseArmyData().EBattleArmyTypeID == 3 ||
		   _battleArmyData.GetBaseArmyData().EBattleArmyTypeID == 7 ||
		   _battleArmyData.GetBaseArmyData().EBattleArmyTypeID == 10)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Start path for live battles, called by BattleEventDispatcher with the server's result code
	/// and each side's remaining HP.
	/// </summary>
	private void OnScBattleResultEvent(int isResult, int attHp, int defHp)
	{
		// Data is set and cloned before BattleStart, so the clones hold the pre-battle state that
		// ReplayBtn restores.
		_battleGroup.SetAttackHeroData(UserDataManager.GetInstance().BattleInfo.BattleUserData);
		_originalBattleUserData = UserDataManager.GetInstance().BattleInfo.BattleUserData.Clon();
		if(UserDataManager.GetInstance().BattleInfo.BattleEnemyData != null)
		{
			_originalBattleNpcUserData = UserDataManager.GetInstance().BattleInfo.BattleEnemyData.Clon();
			_battleGroup.SetDefanceHeroData(UserDataManager.GetInstance().BattleInfo.BattleEnemyData);
		}
		else
		{
			_originalBattleNpcData = UserDataManager.GetInstance().Player.GetPlayBattleEArmyData().GetArmyData().Clon();
			_battleGroup.SetDefanceHeroData(UserDataManager.GetInstance().Player.GetPlayBattleEArmyData().GetArmyData());
		}		

		// The shared RandomSeed makes the client run reproduce the same battle; OnDestroy resets
		// it to 0.
		_battleGroup.BattleStart(GameDataManager.GetInstance().RandomSeed);

		// The unit lists must be read after BattleStart, since the group builds its units there;
		// AddEvent below hooks clicks on these lists.
		_myNpc = _battleGroup.GetMyNpcList();
		_enemyNpc = _battleGroup.GetEnemyNpcList();

		_attHp = _battleGroup.TotalAttackHP - attHp;
		_defHp = _battleGroup.TotalDefanceHP - defHp;

		_resultType = isResult;

		SetLabel();
		AddEvent();

		// With no units on either side there is nothing to play, so the result popup opens at
		// once.
		if(_myNpc.Count == 0)
		{
			SetResultPanel();
			return;
		}

		if(_enemyNpc.Count == 0)
		{
			SetResultPanel();
			return;
		}
	}

	/// <summary>
	/// Start path for replays and battle reports. It matches OnScBattleResultEvent except that the
	/// result code and remaining HP come from UserDataManager's ResourceBattle fields, which
	/// OnDestroy sets back to 0.
	/// </summary>
	private void OnScResourceResult()
	{
		_battleGroup.SetAttackHeroData(UserDataManager.GetInstance().BattleInfo.BattleUserData);
		_originalBattleUserData = UserDataManager.GetInstance().BattleInfo.BattleUserData.Clon();
		if(UserDataManager.GetInstance().BattleInfo.BattleEnemyData != null)
		{
			_originalBattleNpcUserData = UserDataManager.GetInstance().BattleInfo.BattleEnemyData.Clon();
			_battleGroup.SetDefanceHeroData(UserDataManager.GetInstance().BattleInfo.BattleEnemyData);
		}
		else
		{
			_originalBattleNpcData = UserDataManager.GetInstance().Player.GetPlayBattleEArmyData().GetArmyData().Clon();
			_battleGroup.SetDefanceHeroData(UserDataManager.GetInstance().Player.GetPlayBattleEArmyData().GetArmyData());
		}		

		_battleGroup.BattleStart(GameDataManager.GetInstance().RandomSeed);

		_myNpc = _battleGroup.GetMyNpcList();
		_enemyNpc = _battleGroup.GetEnemyNpcList();

		_attHp = _battleGroup.TotalAttackHP - UserDataManager.GetInstance().ResourceBattleAttHp;
		_defHp = _battleGroup.TotalDefanceHP - UserDataManager.GetInstance().ResourceBattleDefHp;

		_resultType = UserDataManager.GetInstance().ResourceBattleIsWin;

		SetLabel();
		AddEvent();

		if(_myNpc.Count == 0)
		{
			SetResultPanel();
			return;
		}

		if(_enemyNpc.Count == 0)
		{
			SetResultPanel();
			return;
		}
	}

	/// <summary>
	/// Fills the level and name of both sides. Mail replays and colosseum battles read both sides
	/// from BattleInfo, which requires BattleEnemyData to be set.
	/// </summary>
	private void SetLabel()
	{
		if(GameDataManager.GetInstance().MailReplay == true || GameDataManager.GetInstance().ColosseumBatle)
		{
			Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerLevel1").text = UserDataManager.GetInstance().BattleInfo.BattleUserData.PlayerLevel.ToString();
			Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerName1").text = UserDataManager.GetInstance().BattleInfo.BattleUserData.PlayerName;
			Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerLevel2").text = UserDataManager.GetInstance().BattleInfo.BattleEnemyData.PlayerLevel.ToString();
			Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerName2").text = UserDataManager.GetInstance().BattleInfo.BattleEnemyData.PlayerName;
		}
		else
		{
			// Outside replays, side 1 defaults to the current player; a battle report overwrites
			// it below with the recorded attacker.
			Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerLevel1").text = UserDataManager.GetInstance().Player.GetLevel() + "";

			if(UserDataManager.GetInstance().BattleInfo.BattleEnemyData != null)
			{
				Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerLevel2").text = UserDataManager.GetInstance().BattleInfo.BattleEnemyData.PlayerLevel.ToString();
				Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerName2").text = UserDataManager.GetInstance().BattleInfo.BattleEnemyData.PlayerName;
			}
			else
			{
				// NPC opponent: the level comes from the army data and the name is a language key
				// run through GetLang.
				Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerLevel2").text = _battleArmyData.GetArmyData().NPCLevel + "";

				Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerName2").text = GameDataManager.GetInstance().GetLang(_battleArmyData.GetArmyData().Name);
			}

			if(_battleArmyData != null && _battleArmyData.IsBattleReport)
			{
				Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerLevel1").text = UserDataManager.GetInstance().BattleInfo.BattleUserData.PlayerLevel + "";
				Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerName1").text = UserDataManager.GetInstance().BattleInfo.BattleUserData.PlayerName;
			}
			else
			{
				Util.CommonUtil.GetInstance().GetLabel(_lbs,"BattlePlayerName1").text = UserDataManager.GetInstance().Player.GetNickName();
			}
		}
	}

	/// <summary>
	/// Sends every button, image button and unit tap to OnClickEvent. It runs once per start path;
	/// ReplayBtn rewires only the unit lists, because the group builds new ones.
	/// </summary>
	private void AddEvent()
	{
		foreach(UIButton btn in _btns)
		{
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
		}

		foreach(UIImageButton btn in _imgBtns)
		{
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
		}

		foreach(VBattleNpc npc in _myNpc)
		{
			UIEventListener.Get(npc.gameObject).onClick += OnClickEvent;
		}

		foreach(VBattleNpc npc in _enemyNpc)
		{
			UIEventListener.Get(npc.gameObject).onClick += OnClickEvent;
		}
	}

	/// <summary>
	/// Builds and opens the result popup from _resultType, _attHp, _defHp and the reward data in
	/// UserDataManager. Update calls it on every frame while the group's Result is 1, 2 or 3, so
	/// its text is rebuilt each time.
	/// </summary>
	private void SetResultPanel()
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BATTLE_RESULT, false);
		
		// Tells the group the popup is open; ReplayBtn sets this back to false before replaying.
		_battleGroup.IsOpenResultPanel = true;

		foreach(VBattleNpc npc in _enemyNpc)
		{
			npc.StopAni();
		}

		foreach(VBattleNpc npc in _myNpc)
		{
			npc.StopAni();
		}


		// Default item line for the lose and other cases; the win branch below replaces it with
		// the full reward list.
		if( _battleArmyData != null && _battleArmyData.EItemTypeID > 0 )
		{
			_lbItemName.text = _strBATTLE_RESULT_GET_ITEM_2; 
		}
		else
		{
			_lbItemName.text = string.Empty;    
		}


		_lbBattleMsg.text = string.Empty;
		_resultPanel.gameObject.SetActive(true);

		// The result text key is built from the code, for example _resultType 7 gives
		// UI_SINGLEBATTLE_RESULT_7.
		_lb_UI_SINGLEBATTLE_RESULT.text = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_RESULT_" + _resultType);   
		if( _resultType >= 6 && _resultType <= 10)
		{
			string typeStr;

			// The battle type line depends on the screen the battle was started from: 7 and 8 have
			// their own texts, and any other screen uses TYPE3.
			if(GameDataManager.GetInstance().OldScreenIndex == 7) 
				typeStr = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_TYPE1");
			else if(GameDataManager.GetInstance().OldScreenIndex == 8) 
				typeStr = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_TYPE2"); 					
			else 
				typeStr = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_TYPE3");

			string playerNameStr = string.Empty;
			// When both exist, an enemy player's name replaces the NPC army name.
			if( _battleArmyData != null )
			{
				playerNameStr = GameDataManager.GetInstance().GetLang(_battleArmyData.GetArmyData().Name);
			}
			if( UserDataManager.GetInstance().BattleInfo.BattleEnemyData != null)
			{
				playerNameStr = UserDataManager.GetInstance().BattleInfo.BattleEnemyData.PlayerName;
			}

			// The leading bracket tag is NGUI color markup applied to the whole line.
			_lbBattleMsg.text = "[a9e719]" + Util.CommonUtil.GetInstance().ConvTagMsg(typeStr,playerNameStr);

			string rewardStr = string.Empty;
			string rewardStr2 = string.Empty;

			// Three parallel arrays, read by the same index i: item ID, item type and count. A
			// null ID array means no item rewards.
			int[] itemIdList		= UserDataManager.GetInstance().BattleResultItemListId;
			int[] itemTypeList	= UserDataManager.GetInstance().BattleResultItemListType;
			int[] itemCntList		= UserDataManager.GetInstance().BattleResultItemListCount;

			if(itemIdList != null)
			{
				for(int i = 0; i < itemIdList.Length; i++)
				{
					// Type 2 (parts) is wrapped in its grade color tag and closed with [-]; types
					// 1 and 3 are plain text, and any other type is skipped. Two rewards give a
					// line like "Name x1, Name x2", with the count put into BattleResultNumber's
					// {1} slot.
					if(itemTypeList[i] == 2)
					{
						if(rewardStr.Length > 0) 
						{
							rewardStr = rewardStr + ", ";
						}
	
						VoGdPartsItem partData = GameDataManager.GetInstance().GetPartItemData(itemIdList[i]);
						rewardStr = rewardStr + Util.CommonUtil.GetInstance().GetItemGradeColer(partData.EGradeID) + GameDataManager.GetInstance().GetLang(partData.Name) + "[-] " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}",itemCntList[i].ToString());
					}
					else if(itemTypeList[i] == 1)
					{
						if(rewardStr.Length > 0) 
						{
							rewardStr = rewardStr + ", ";
						}

						VoGdNormalItem normalData = GameDataManager.GetInstance().GetNormalItemData(itemIdList[i]);
						rewardStr = rewardStr + GameDataManager.GetInstance().GetLang(normalData.Name) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}",itemCntList[i].ToString());
					}
					else if(itemTypeList[i] == 3)
					{
						if(rewardStr.Length > 0) 
						{
							rewardStr = rewardStr + ", ";
						}

						VoGdTreasureBoxItem treasureBoxData = GameDataManager.GetInstance().GetTreasureBoxItemIData(itemIdList[i]);
						rewardStr = rewardStr + GameDataManager.GetInstance().GetLang(treasureBoxData.Name) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}",itemCntList[i].ToString());
					}					
				}
			}

			// Awaken item rewards go in a second string. A newline separates them from item
			// rewards only when both are present, and entries are joined with commas.
			if( Config.Update_Awaken == true )
			{
				if( UserDataManager.GetInstance().AAwakeItemPerBattle > 0 || 
						UserDataManager.GetInstance().BAwakeItemPerBattle > 0 ||
						UserDataManager.GetInstance().CAwakeItemPerBattle > 0 )
				{
					if(rewardStr.Length > 0) 
					{
						rewardStr = rewardStr + "\n";
					}
				}

				if(UserDataManager.GetInstance().AAwakeItemPerBattle > 0)
				{
					if(rewardStr2.Length > 0) 
					{
						rewardStr2 = rewardStr2 + ", ";
					}

					rewardStr2 = rewardStr2 + Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems1"),UserDataManager.GetInstance().AAwakeItemPerBattle);
				}

				if(UserDataManager.GetInstance().BAwakeItemPerBattle > 0)
				{
					if(rewardStr2.Length > 0) 
					{
						rewardStr2 = rewardStr2 + ", ";
					}

					rewardStr2 = rewardStr2 + Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems2"),UserDataManager.GetInstance().BAwakeItemPerBattle);
				}

				if(UserDataManager.GetInstance().CAwakeItemPerBattle > 0)
				{
					if(rewardStr2.Length > 0) 
					{
						rewardStr2 = rewardStr2 + ", ";
					}

					rewardStr2 = rewardStr2 + Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems3"),UserDataManager.GetInstance().CAwakeItemPerBattle);
				}
			}

			_lbItemName.text = rewardStr + rewardStr2;  

			_lbAttHp.text = _attHp + string.Empty;
			_lbdefHp.text = _defHp + string.Empty;

			// Win art on and lose art off; the star blocks below then light the first N stars for
			// codes 6 to 10.
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultLoseImage").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultWinImage").gameObject.SetActive(true);


			// Code 6 lights all five stars, 7 four, 8 three, 9 two and 10 one, always starting
			// from index 0.
			if(_resultType == 6)
			{ 
				_starPanel[0].gameObject.SetActive(true);
				_starPanel[1].gameObject.SetActive(true);
				_starPanel[2].gameObject.SetActive(true);
				_starPanel[3].gameObject.SetActive(true);
				_starPanel[4].gameObject.SetActive(true);

				_starAniSprite[0].SetActive(true);
				_starAniSprite[1].gameObject.SetActive(true);
				_starAniSprite[2].gameObject.SetActive(true);
				_starAniSprite[3].gameObject.SetActive(true);
				_starAniSprite[4].gameObject.SetActive(true);
			}

			if(_resultType == 7)
			{ 
				_starPanel[0].gameObject.SetActive(true);
				_starPanel[1].gameObject.SetActive(true);
				_starPanel[2].gameObject.SetActive(true);
				_starPanel[3].gameObject.SetActive(true);

				_starAniSprite[0].SetActive(true);
				_starAniSprite[1].SetActive(true);
				_starAniSprite[2].SetActive(true);
				_starAniSprite[3].SetActive(true);
			}

			if(_resultType == 8)
			{ 
				_starPanel[0].gameObject.SetActive(true);
				_starPanel[1].gameObject.SetActive(true);
				_starPanel[2].gameObject.SetActive(true);

				_starAniSprite[0].SetActive(true);
				_starAniSprite[1].SetActive(true);
				_starAniSprite[2].SetActive(true);
			}


			if(_resultType == 9)
			{ 
				_starPanel[0].gameObject.SetActive(true);
				_starPanel[1].gameObject.SetActive(true);

				_starAniSprite[0].SetActive(true);
				_starAniSprite[1].SetActive(true);
			}

			if(_resultType == 10)
			{ 
				_starPanel[0].gameObject.SetActive(true);

				_starAniSprite[0].SetActive(true);
			}
		}
		else if( _resultType >= 1 && _resultType <= 5 )
		{
			_lbAttHp.text = _attHp + string.Empty;
			_lbdefHp.text = _defHp + string.Empty;

			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinStarAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinResultAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect").gameObject.SetActive(false);
			
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultLoseImage").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultWinImage").gameObject.SetActive(false);
		}
		else if( _resultType == 11 )
		{
			_lbAttHp.text = _attHp + string.Empty;
			_lbdefHp.text = _defHp + string.Empty;

			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinStarAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinResultAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect").gameObject.SetActive(false);
			
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultLoseImage").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultWinImage").gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Clears the reward arrays and awaken counts in UserDataManager so the next battle's result
	/// popup does not show this battle's rewards; BattleOutBtn calls it first.
	/// </summary>
	private void ResetItemData()
	{
		UserDataManager.GetInstance().BattleResultItemListId = null;
		UserDataManager.GetInstance().BattleResultItemListType = null;
		UserDataManager.GetInstance().BattleResultItemListCount = null;

		UserDataManager.GetInstance().AAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().BAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().CAwakeItemPerBattle = 0;
	}

	/// <summary>
	/// Dispatches by the clicked object's name. The checks are separate ifs rather than else-ifs,
	/// so an object named like a button that also carries VBattleNpc would run both branches.
	/// BackKeyEvent calls this with a bare GameObject.
	/// </summary>
	private void OnClickEvent(GameObject go)
	{
		if(go.name == "BattleSkipBtn")
		{
	  		// Skip is refused while the battle is not a forced attack, fewer than maxSkipTurnCnt
	  		// turns have passed and IsCaptinArmy holds. The popup shows the turns left, for
	  		// example 10 - 4 = 6.
	  		if(!UserDataManager.GetInstance().BattleInfo.isForceAttack && _battleGroup._turnCount < maxSkipTurnCnt && IsCaptinArmy() == true)
			{
				string strPopMessage = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("FACTION_DECISIONBUTTON"), maxSkipTurnCnt - _battleGroup._turnCount);
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(strPopMessage, false);
				return;
			}

  			SetResultPanel();	
		}

		if(go.name == "BattleOutBtn")
		{
			ResetItemData();
			
			if(GameDataManager.GetInstance().MailReplay == false)
			{
				// Live battles outside mail replay post a system chat message; IsSystem is 3 when
				// IsFullHP is 0 and 2 otherwise.
				if(_battleArmyData != null && _battleArmyData.IsBattleReport == false)
				{
					VoUdChatMsg chatMsg = new VoUdChatMsg();
					if(GameDataManager.GetInstance().IsFullHP == 0)
					{
						chatMsg.IsSystem = 3;
						chatMsg.ChatType = 1;
					}
					else
					{
						chatMsg.IsSystem = 2;
						chatMsg.ChatType = 1;
					}
					
					SMReceiveManager.GetInstance().netReciveChatting.Send(chatMsg);
				}
			}
			
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
			
			// The return screen follows the screen the battle was opened from; screens 7, 8, 1 and
			// 14 are checked before the mail replay and colosseum flags.
			if(GameDataManager.GetInstance().OldScreenIndex == 7) 
				GameDataManager.GetInstance().ScreenChange = 7;
			else if(GameDataManager.GetInstance().OldScreenIndex == 8) 
				GameDataManager.GetInstance().ScreenChange = 8;	
			else if(GameDataManager.GetInstance().OldScreenIndex == 1) 
			{
				GameDataManager.GetInstance().ScreenChange = 1;

				// Screen 1 also reports fame gained since the stored old fame, for example 1200 -
				// 1000 shows +200. The old fame is reset to 0 once it was positive, even when no
				// gain is shown.
				int oldFame = UserDataManager.GetInstance().Player.GetOldFame();

				if(oldFame > 0)
				{
					int newFame = UserDataManager.GetInstance().Player.GetFame();

					int subFame = newFame - oldFame;

					if(subFame > 0 )
					{
						string alertMsg = GameDataManager.GetInstance().GetLang("UI_MSGBOX_PORT_PRODUCT4");
						alertMsg = Util.CommonUtil.GetInstance().ConvTagMsg(alertMsg,"+"+Util.CommonUtil.GetInstance().ConvNumToStr(subFame));
						PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(alertMsg, false);
					}
					UserDataManager.GetInstance().Player.UpdateOldFame(0);
				}
			}
			else if(GameDataManager.GetInstance().OldScreenIndex == 14) 
				GameDataManager.GetInstance().ScreenChange = 14;	
			else if(GameDataManager.GetInstance().MailReplay)
			{
				// An event that closed during the battle sends the player to screen 0 instead of
				// back to the mail screen.
				if(_isCloseWEvent)
				{
					_isCloseWEvent = false;
					GameDataManager.GetInstance().ScreenChange = 0;	
				}
				else if(_isCloseAEvent)
				{
					_isCloseAEvent = false;
					GameDataManager.GetInstance().ScreenChange = 0;	
				}
				else
				{
					// MailReplay is cleared before the mail action fires; mailChange then switches
					// the screen a frame later.
					GameDataManager.GetInstance().MailReplay = false;
					MailEventDispatcher.GetInstance().OnReplayMailAction(true);
					StartCoroutine(mailChange());
				}
			}
			else if(GameDataManager.GetInstance().ColosseumBatle)
			{
				GameDataManager.GetInstance().ColosseumBatle = false;
				PopupEventDispatcher.GetInstance().OpenLargePopAction(49);
				StartCoroutine(arenaChange());
			}
			else
			{
				if(_isCloseWEvent)
				{
					_isCloseWEvent = false;
					GameDataManager.GetInstance().ScreenChange = 0;	
				}
				else if(_isCloseAEvent)
				{
					_isCloseAEvent = false;
					GameDataManager.GetInstance().ScreenChange = 0;	
				}
				else
				{
					GameDataManager.GetInstance().ScreenChange = 3;
				}
			}

			// Writes the player's current soldier count back through UpdateSoldierCount on the way
			// out.
			UserDataManager.GetInstance().Player.UpdateSoldierCount(UserDataManager.GetInstance().Player.GetSoldierCount());

			// A pending item message is shown through VMController's top message and then cleared,
			// so it appears only once.
			string msgItemGet = UIEventDispatcher.GetInstance().getItemMsg;
			if(msgItemGet != string.Empty)
			{
				UILabel lbItem =  GameObject.Find("ItemMessage").GetComponent<UILabel>();
				lbItem.text = msgItemGet;
				GameObject.Find("VMController").GetComponent<VMController>().TopMessage(lbItem);
				UIEventDispatcher.GetInstance().getItemMsg = string.Empty;
			}

			// A pending tutorial step opens its follow-up tutorial popup and sets tutoIdxTemp back
			// to 0; step 205 is reset but does not open when Tutorial equals 111111. Values not
			// listed here stay as they are.
			if(UIEventDispatcher.GetInstance().tutoIdxTemp == 205 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				if( GameConfig.GetInstance().Tutorial != 111111 )
				{
					UIEventDispatcher.GetInstance().OpenTutoPopClickAction(205);
				}
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 6 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1000);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 10 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1002);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 11 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1004);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 20 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1501);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 21 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1008);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 22 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1012);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 23 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1013);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 24 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1014);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 49 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1015);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 50 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1017);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 68 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1021);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 69 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1026);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 87 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1031);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 88 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1035);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 96 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1039);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 97 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1044);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 115 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1050);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 116 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1056);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 134 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1060);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 135 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1065);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 163 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1068);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 164 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1072);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 192 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1079);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 193 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1080);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 211 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1085);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 212 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1089);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 230 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1094);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 231 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1098);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 269 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1101);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 270 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1106);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 288 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1110);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 999 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1112);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 9999 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(9999);
			}
			else if(UIEventDispatcher.GetInstance().tutoIdxTemp == 1113 )
			{   
				UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(1113);
			}			
			
		}	

		// Replays the same battle: unit clicks are unhooked, the info panels and popup are closed,
		// and the group is fed fresh clones of the saved data before Replay.
		if(go.name == "ReplayBtn")
		{
			_battleGroup.IsOpenResultPanel = false;
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

			_objMyNpc =null;
			_enemyInfoPanel.gameObject.SetActive(false);
			_objEnNpc =null;
			_myInfoPanel.gameObject.SetActive(false);

			foreach(VBattleNpc npc in _myNpc)
			{
				UIEventListener.Get(npc.gameObject).onClick -= OnClickEvent;
			}

			foreach(VBattleNpc npc in _enemyNpc)
			{
				UIEventListener.Get(npc.gameObject).onClick -= OnClickEvent;
			}

			_resultPanel.gameObject.SetActive(false);

			// A clone of the clone is passed so the stored originals stay untouched for any later
			// replay.
			_battleGroup.SetAttackHeroData(_originalBattleUserData.Clon()); 

			if(_originalBattleNpcData != null)
			{
				_battleGroup.SetDefanceHeroData(_originalBattleNpcData.Clon());	
			}

			if(_originalBattleNpcUserData != null)
			{
				_battleGroup.SetDefanceHeroData(_originalBattleNpcUserData.Clon());	
			}			

			_battleGroup.Replay();

			_myNpc = null;
			_enemyNpc = null;

			// Replay builds new unit objects, so the lists are fetched again and their clicks
			// rewired below.
			_myNpc = _battleGroup.GetMyNpcList();
			_enemyNpc = _battleGroup.GetEnemyNpcList();

			isReplay = true;

			// Only an empty enemy list opens the result popup at once here; an empty own list is
			// not checked on replay.
			if(_enemyNpc.Count == 0)
			{
				SetResultPanel();
				return;
			}

			foreach(VBattleNpc npc in _myNpc)
			{
				UIEventListener.Get(npc.gameObject).onClick += OnClickEvent;
			}

			foreach(VBattleNpc npc in _enemyNpc)
			{
				UIEventListener.Get(npc.gameObject).onClick += OnClickEvent;
			}
		}

		// A tapped unit opens the enemy or own info panel depending on IsEnemy.
		if(go.gameObject.GetComponent<VBattleNpc>() != null)
		{
			if(go.gameObject.GetComponent<VBattleNpc>().IsEnemy)
			{
				SetEnemyInfoPanel(go.gameObject.GetComponent<VBattleNpc>());
			}
			if(!go.gameObject.GetComponent<VBattleNpc>().IsEnemy)
			{
				SetMyInfoPanel(go.gameObject.GetComponent<VBattleNpc>());
			}
		}


		// Clearing the tracked unit stops InfoUpdate1 from reopening or refreshing the panel.
		if(go.name == "ECloseBtn")
		{
			_objEnNpc =null;
			_enemyInfoPanel.gameObject.SetActive(false);
		}

		if(go.name == "MCloseBtn")
		{
			_objMyNpc =null;
			_myInfoPanel.gameObject.SetActive(false);
		}	
	}

	/// <summary>
	/// Stores the unit so InfoUpdate1 keeps its HP and spirit bars current; the name, level and
	/// portrait are set only once, here.
	/// </summary>
	private void SetMyInfoPanel(VBattleNpc npc)
	{
		_objMyNpc = npc;
		_myHeroImg.spriteName = npc.HeroImgName;

		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_battleUnitName_My").text = npc.HeroName;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_battleUnitLevel_My").text = npc.Level + string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_BattleSP_My").text = npc.FightingSpirit + string.Empty;

		_myInfoPanel.gameObject.SetActive(true);
	}

	private void SetEnemyInfoPanel(VBattleNpc npc)
	{
		_objEnNpc = npc;
		_enHeroImg.spriteName = npc.HeroImgName;

		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_battleUnitName_Enemy").text = npc.HeroName;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_battleUnitLevel_Enemy").text = npc.Level + string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_BattleSP_Enemy").text = npc.FightingSpirit + string.Empty;

		_enemyInfoPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Polls the group each frame; Result values 1, 2 and 3 all open the result popup, and any
	/// other value leaves it alone.
	/// </summary>
	void Update()
	{
		InfoUpdate1();

		if(_battleGroup.Result == 3)
		{	
			SetResultPanel();
		}

		if(_battleGroup.Result == 1)
		{	
			SetResultPanel();
		}

		if(_battleGroup.Result == 2)
		{
			SetResultPanel();
		}
	}

	/// <summary>
	/// Refreshes each open info panel from its unit. HP fill is current over max soldiers, for
	/// example 30 of 120 gives 0.25, and spirit fill is out of 100, so 50 gives 0.5. A unit with 0
	/// soldiers hides its panel but stays tracked.
	/// </summary>
	private void InfoUpdate1()
	{

		if(_objMyNpc != null)
		{
			if(_objMyNpc.CurSolderCount == 0)
			{
				_myInfoPanel.gameObject.SetActive(false);
			}
			else
			{
				Util.CommonUtil.GetInstance().GetFillSprite(_fSprites, "BattleHPBar_My").fillAmount = (float)_objMyNpc.CurSolderCount / (float)_objMyNpc.MaxSolderCount;
				Util.CommonUtil.GetInstance().GetFillSprite(_fSprites, "BattleSkillBar_My").fillAmount = (float)_objMyNpc.FightingSpirit / 100f;
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_BattleHP_My").text = _objMyNpc.CurSolderCount + " / " + _objMyNpc.MaxSolderCount;
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_BattleSP_My").text = _objMyNpc.FightingSpirit + string.Empty;
			}
		}

		if(_objEnNpc != null)
		{
			if(_objEnNpc.CurSolderCount == 0)
			{
				_enemyInfoPanel.gameObject.SetActive(false);
			}
			else
			{
				Util.CommonUtil.GetInstance().GetFillSprite(_fSprites, "BattleHPBar_Enemy").fillAmount = (float)_objEnNpc.CurSolderCount / (float)_objEnNpc.MaxSolderCount;
				Util.CommonUtil.GetInstance().GetFillSprite(_fSprites, "BattleSkillBar_Enemy").fillAmount = (float)_objEnNpc.FightingSpirit / 100f;
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_BattleHP_Enemy").text = _objEnNpc.CurSolderCount + " / " + _objEnNpc.MaxSolderCount;
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_BattleSP_Enemy").text = _objEnNpc.FightingSpirit + string.Empty;
			}
		}
	}

	/// <summary>
	/// Waiting zero seconds still yields to the next frame, so the replay mail action can run
	/// before the skip button is hidden and the screen goes back to OldScreenIndex.
	/// </summary>
	private IEnumerator mailChange()
	{
		yield return new WaitForSeconds(0);
		this.transform.Find("Image/RightBot/BattleSkipBtn").gameObject.SetActive(false);
		GameDataManager.GetInstance().ScreenChange = GameDataManager.GetInstance().OldScreenIndex;
	}

	/// <summary>
	/// Same deferred return as mailChange, used after the colosseum popup opens.
	/// </summary>
	private IEnumerator arenaChange()
	{
		yield return new WaitForSeconds(0);
		this.transform.Find("Image/RightBot/BattleSkipBtn").gameObject.SetActive(false);
		GameDataManager.GetInstance().ScreenChange = GameDataManager.GetInstance().OldScreenIndex;
	}

	/// <summary>
	/// Network callback; only the flag is set, and BattleOutBtn reads and clears it.
	/// </summary>
	private void OnWEventClose()
	{
		_isCloseWEvent = true;
	}

	private void OnAEventClose()
	{
		_isCloseAEvent = true;
	}
	
	/// <summary>
	/// Clears the battle data, seed and ResourceBattle results held in the singletons so the next
	/// battle does not read this one's state, then removes all three event handlers.
	/// </summary>
	void OnDestroy()
	{
		_isCloseWEvent = false;
		_isCloseAEvent = false;

		isReplay = false;

		_btns = null;
		_lbs = null;
		_panels = null;
		_imgBtns = null;
		_fSprites = null;
		_sprites = null;

		_myHeroImg = null;
		_enHeroImg = null;

		_resultPanel = null;
		_enemyInfoPanel = null;
		_myInfoPanel = null;
		_battleUnitPanel = null;

		_battlePlayMap = null;

		_battleArmyData = null;
		_starPanel = null;
		_starAniSprite = null;

		UserDataManager.GetInstance().BattleInfo.BattleEnemyData = null;
		UserDataManager.GetInstance().BattleInfo.BattleUserData = null;
		UserDataManager.GetInstance().Player.SetPlayBattleEArmyData(null);
		GameDataManager.GetInstance().RandomSeed = 0;
		
		UserDataManager.GetInstance().ResourceBattleIsWin = 0;
		UserDataManager.GetInstance().ResourceBattleAttHp = 0;
		UserDataManager.GetInstance().ResourceBattleDefHp = 0;
		
		EventDispatcher.BattleEventDispatcher.GetInstance().ScBattleResultEvent -= OnScBattleResultEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScWinterEventCloseEvent -= OnWEventClose;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAutmnBattleEventCloseEvent -= OnAEventClose;
				
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Turns the hardware back key into a click: it leaves when the result popup is open and skips
	/// otherwise. A temporary GameObject named like the button is passed to OnClickEvent and
	/// destroyed afterwards; having no VBattleNpc, it never opens an info panel.
	/// </summary>
	public void BackKeyEvent()
	{
		GameObject go;
		if(_resultPanel.gameObject.activeSelf == true)
		{
			go = new GameObject("BattleOutBtn");
		}
		else
		{
			go = new GameObject("BattleSkipBtn");
		}
		OnClickEvent(go);
		
		Destroy(go);
	}
}
