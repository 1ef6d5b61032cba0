/*
 * Drives a ranking panel with two tabs: a top-ten ranking table on one and the player's own rank
 * and reward on the other. Start runs labelInit first, which caches every label the later methods
 * write to. Then tabInit builds three country tab buttons and requests the ranking for the
 * player's own country. tabStart repaints both tabs from the ranking data held in UserDataManager.
 * OnClickEvent turns tab and reward-button clicks into server requests, and GetEnd shows what a
 * claimed reward contained. The shared state is _startCol, which holds the country being viewed,
 * and the cached label arrays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;

public class VTeamRankingTap : MonoBehaviour {

	/// <summary>
	/// Reward and rank labels on Tap2, indexed 0 = reward heading, 1 = rank text, 2 = medal and
	/// item line, 3 = explosive line.
	/// </summary>
	private UILabel[] _rpcLbl;
	/// <summary>
	/// Ranking table labels indexed [row 0..9][column], where column 0 is name, 1 is level, 2 is
	/// points and 3 is rank.
	/// </summary>
	private UILabel[][] _slotLbl;
	private GameObject _getBtn;
	private GameObject[] _tabBtn;
	/// <summary>
	/// Country currently shown, 1, 2 or 3, matching the three tab buttons in order.
	/// </summary>
	private int _startCol;
	/// <summary>
	/// The player's own entry from the last tabStart; it stays null when the player is not in the
	/// viewed list.
	/// </summary>
	private VoUdColonyRanking _myRankData;

	void Awake () {
	}
	
	void Start () {
		// labelInit must run before tabInit, because tabInit calls slotInit, which writes into
		// _slotLbl.
		labelInit();
		tabInit();
	}

	void labelInit() {
		transform.FindChild("Tap1/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_PLAYERNAME").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_PLAYERNAME");
		transform.FindChild("Tap1/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_PLAYERLEAVEL").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_PLAYERLEAVEL");
		transform.FindChild("Tap1/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_PLAYERINTEGRAL").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_PLAYERINTEGRAL");
		transform.FindChild("Tap1/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_PLAYERRANKING").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_PLAYERRANKING");

		transform.FindChild("Tap2/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_DESP").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_DESP");
		transform.FindChild("Tap2/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_RANKINGDESP").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_RANKINGDESP");
		transform.FindChild("Tap2/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_RANKINGDESP2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_RANKINGDESP2");
		transform.FindChild("Tap2/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_MYRANKING2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_MYRANKING4");

		transform.FindChild("Tap2/GetawardBtn/UI_SETTLEMENT_TEAM_RANKING_GETAWARD").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_GETAWARD");

		// These four labels start blank and are filled only by tabStart once a reward applies.
		_rpcLbl = new UILabel[4];
		_rpcLbl[0] = transform.FindChild("Tap2/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_MYAWARD").GetComponent<UILabel>();	
		_rpcLbl[1] = transform.FindChild("Tap2/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_MYRANKING3").GetComponent<UILabel>();	
		_rpcLbl[2] = transform.FindChild("Tap2/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_MYAWARD1").GetComponent<UILabel>();	
		_rpcLbl[3] = transform.FindChild("Tap2/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_MYAWARD2").GetComponent<UILabel>();
		_rpcLbl[0].text = string.Empty;
		_rpcLbl[1].text = string.Empty;
		_rpcLbl[2].text = string.Empty;
		_rpcLbl[3].text = string.Empty;

		_getBtn = transform.FindChild("Tap2/GetawardBtn").gameObject;
		UIEventListener.Get(_getBtn).onClick += OnClickEvent;
		// The claim button stays hidden until tabStart confirms an unclaimed reward in the allowed
		// season.
		_getBtn.SetActive(false);

		// Rows are found by the child names Ranker0 to Ranker9, so the prefab must contain exactly
		// these ten children, each with the four named label children.
		_slotLbl = new UILabel[10][];
		for (int i = 0; i < 10; i++) {
			_slotLbl[i] = new UILabel[4];
			for (int c = 0; c < 4; c++) {
				if(c == 0) {
					_slotLbl[i][c] = transform.FindChild("Tap1/RankingPanel/Slot/Ranker" + i + "/" + "UserName").GetComponent<UILabel>();
				}
				if(c == 1) {
					_slotLbl[i][c] = transform.FindChild("Tap1/RankingPanel/Slot/Ranker" + i + "/" + "UserLevel").GetComponent<UILabel>();
				}
				if(c == 2) {
					_slotLbl[i][c] = transform.FindChild("Tap1/RankingPanel/Slot/Ranker" + i + "/" + "UserPoint").GetComponent<UILabel>();
				}
				if(c == 3) {
					_slotLbl[i][c] = transform.FindChild("Tap1/RankingPanel/Slot/Ranker" + i + "/" + "UserRank").GetComponent<UILabel>();
				}
			}
		}
	}

	void tabInit() {
		// The viewed country starts as the player's own, so the matching tab is the one checked
		// first.
		_startCol = UserDataManager.GetInstance().Player.GetEcountryTypeID();

		_tabBtn = new GameObject[3];
		_tabBtn[0] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Colony/BRUTUS"));
		_tabBtn[0].transform.parent = GameObject.Find("Tap1/Button").transform;
		_tabBtn[0].transform.localScale = new Vector3(1f, 1f, 1f);
		_tabBtn[0].transform.localPosition = new Vector3(-357f, 184f, 0f);

		_tabBtn[1] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Colony/JULIUS"));
		_tabBtn[1].transform.parent = transform.Find("Tap1/Button");
		_tabBtn[1].transform.localScale = new Vector3(1f, 1f, 1f);
		_tabBtn[1].transform.localPosition = new Vector3(-157f, 184f, 0f);

		_tabBtn[2] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Colony/SCIPIO"));
		_tabBtn[2].transform.parent = transform.Find("Tap1/Button");
		_tabBtn[2].transform.localScale = new Vector3(1f, 1f, 1f);
		_tabBtn[2].transform.localPosition = new Vector3(43f, 184f, 0f);

		// Sharing one radio root makes the three checkboxes exclusive, so checking one tab
		// unchecks the others.
		_tabBtn[0].GetComponent<UICheckbox>().radioButtonRoot = transform.Find("Tap1/Button");
		_tabBtn[1].GetComponent<UICheckbox>().radioButtonRoot = transform.Find("Tap1/Button");
		_tabBtn[2].GetComponent<UICheckbox>().radioButtonRoot = transform.Find("Tap1/Button");

		// Only the tab whose position matches _startCol starts checked. If the country id is
		// outside 1..3, no tab is checked.
		_tabBtn[0].GetComponent<UICheckbox>().startsChecked = (_startCol == 1 ? true : false);
		_tabBtn[1].GetComponent<UICheckbox>().startsChecked = (_startCol == 2 ? true : false);
		_tabBtn[2].GetComponent<UICheckbox>().startsChecked = (_startCol == 3 ? true : false);
		UIEventListener.Get(_tabBtn[0]).onClick += OnClickEvent;
		UIEventListener.Get(_tabBtn[1]).onClick += OnClickEvent;
		UIEventListener.Get(_tabBtn[2]).onClick += OnClickEvent;
		_tabBtn[0].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_BRUTUS");
		_tabBtn[1].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_JULIUS");
		_tabBtn[2].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_SCIPIO");

		// The table is blanked before the request goes out, so no stale rows show while the
		// ranking loads.
		slotInit();
		SMSendManager.GetInstance().RequestColonyRanking(_startCol);
	}

	/// <summary>
	/// The rank argument is kept only when the player is not found in their own country's list. A
	/// matching list entry overwrites it with that entry's Ranking.
	/// </summary>
	public void tabStart(int rank, int medal, int explo, int exploCnt, bool getChk) {
		// Cleared on every call, so the reward section depends only on the data read in this pass.
		_myRankData = null;
		slotInit();

		// When another country is being viewed, the player's rank text is replaced by a fixed
		// string, and _myRankData stays null, which hides the reward below.
		if(_startCol != UserDataManager.GetInstance().Player.GetEcountryTypeID()) {
			_rpcLbl[1].text = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_EQUIPTYPE_0");
		}else{
			List<VoUdColonyRanking> list = UserDataManager.GetInstance().Colony.getRanking(UserDataManager.GetInstance().Player.GetEcountryTypeID());
			if(list != null && list.Count > 0) {
				for(int i = 0; i < list.Count; i++) {
					if(list[i].OwnerPlayerID == UserDataManager.GetInstance().Player.GetOwnerPlayerID()) {
						_myRankData = list[i];
						rank = list[i].Ranking;
					}
				}
				// Only ranks 1 to 10 are shown as numbers. For example, rank 3 turns "{1}" in the
				// template into "3".
				if(rank > 0 && rank < 11) {
					_rpcLbl[1].text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_MYRANKING3").Replace("{1}", rank.ToString());
				}else{
					_rpcLbl[1].text = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_EQUIPTYPE_0");
				}
			}else{
				_rpcLbl[1].text = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_EQUIPTYPE_0");
			}
		}

		// A reward is shown only for a top-ten rank of the player's own entry that has not yet
		// been claimed. If GetColonyRankRequital returns null, the labels and button are left as
		// they were.
		if(_myRankData != null && rank > 0 && rank < 11 && !_myRankData.IsReceiveRequital) {
			VoGdColonyRanking voGdCol = GameDataManager.GetInstance().GetColonyRankRequital(rank);
			if(voGdCol != null) {
				_rpcLbl[0].text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_MYAWARD");
				_rpcLbl[2].text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_MYAWARD1").Replace("{1}", voGdCol.MedalCount.ToString());
				// The item type selects which item table gives the name. Any positive type other
				// than 1 to 3 leaves the name empty, so no item line is added.
				if(voGdCol.EItemTypeID > 0) {
					string name = string.Empty;
					if(voGdCol.EItemTypeID == 1) {	//EItemType.Normal
						name = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voGdCol.EItemID).Name);
					}
					if(voGdCol.EItemTypeID == 2) {	//EItemType.Part
						name = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voGdCol.EItemID).Name);
					}
					if(voGdCol.EItemTypeID == 3) {	//EItemType.TreasureBox
						name = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voGdCol.EItemID).Name);
					}
					if(name != string.Empty) {
						// With an ItemCount of 5, this appends a new line reading "<name> x5"
						// under the medal text.
						_rpcLbl[2].text += "\n" + name + " x" + voGdCol.ItemCount;
					}
				}
				// The explosive id picks one of three templates. Any other id leaves label 3 with
				// its previous text.
				if(voGdCol.EExplosiveID == 1) {
					_rpcLbl[3].text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_MYAWARD2").Replace("{1}", voGdCol.ExplosiveCount.ToString());
				}else if(voGdCol.EExplosiveID == 2) {
					_rpcLbl[3].text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_MYAWARD3").Replace("{1}", voGdCol.ExplosiveCount.ToString());
				}else if(voGdCol.EExplosiveID == 3) {
					_rpcLbl[3].text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_MYAWARD4").Replace("{1}", voGdCol.ExplosiveCount.ToString());
				}

				// Claiming is offered only while the player's season id is 1; otherwise the reward
				// is shown but cannot be claimed.
				if(!_myRankData.IsReceiveRequital && UserDataManager.GetInstance().Player.GetESeasonID() == 1) {
					_getBtn.SetActive(true);
				}else{
					_getBtn.SetActive(false);
				}
			}
		}else{
			_rpcLbl[0].text = string.Empty;
			_rpcLbl[2].text = string.Empty;
			_rpcLbl[3].text = string.Empty;
			_getBtn.SetActive(false);
		}

		// The table shows whichever country is being viewed, not only the player's own, so it is
		// read with _startCol.
		List<VoUdColonyRanking> rankList = UserDataManager.GetInstance().Colony.getRanking(_startCol);
		int cnt = 0;
		foreach(VoUdColonyRanking vo in rankList) {
			_slotLbl[cnt][0].text = vo.NickName;
			_slotLbl[cnt][1].text = vo.Level.ToString();
			_slotLbl[cnt][2].text = Util.CommonUtil.GetInstance().ConvNumToStr(vo.ColonyPoint);
			_slotLbl[cnt][3].text = vo.Ranking.ToString();
			cnt++;
			// The check comes after the increment, so the loop stops after the tenth row and never
			// indexes past _slotLbl. Lists shorter than ten leave the remaining rows blank from
			// slotInit.
			if(cnt > 9) {
				break;
			}
		}
	}

	/// <summary>
	/// Blanks all 40 table labels; each of the four column branches does the same thing.
	/// </summary>
	void slotInit() {
		for (int i = 0; i < 10; i++) {
			for (int c = 0; c < 4; c++) {
				if(c == 0) {
					_slotLbl[i][c].text = string.Empty;
				}
				if(c == 1) {
					_slotLbl[i][c].text = string.Empty;
				}
				if(c == 2) {
					_slotLbl[i][c].text = string.Empty;
				}
				if(c == 3) {
					_slotLbl[i][c].text = string.Empty;
				}
			}
		}
	}

	/// <summary>
	/// Buttons are told apart by GameObject name. Instantiate appends "(Clone)" to the tab objects,
	/// while the reward button keeps its scene name.
	/// </summary>
	void OnClickEvent(GameObject go) {
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		if(go.name == "BRUTUS(Clone)") {
			_startCol = 1;
			// Only the ranking request happens here; the table is repainted later, when tabStart
			// runs with the new data.
			SMSendManager.GetInstance().RequestColonyRanking(_startCol);
		}else if(go.name == "JULIUS(Clone)") {
			_startCol = 2;
			SMSendManager.GetInstance().RequestColonyRanking(_startCol);
		}else if(go.name == "SCIPIO(Clone)") {
			_startCol = 3;
			SMSendManager.GetInstance().RequestColonyRanking(_startCol);
		}else if(go.name == "GetawardBtn") {
			SMSendManager.GetInstance().RequestReceiveRankingRequital();
		}
	}

	/// <summary>
	/// Builds a summary of the reward for the given rank and shows it in an alarm popup. The Tap2
	/// reward labels are then cleared and the button hidden whether or not a reward row was found.
	/// </summary>
	public void GetEnd(int rank) {
		string msg = string.Empty;
		VoGdColonyRanking voGdCol = GameDataManager.GetInstance().GetColonyRankRequital(rank);
		if(voGdCol != null) {
			msg = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_MADELCOUNT_TIPS") + " +" + voGdCol.MedalCount + ", " +
				  GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN_000" + voGdCol.EExplosiveID) + " +" + voGdCol.ExplosiveCount;
			if(voGdCol.EItemTypeID > 0) {
				string name = string.Empty;
				if(voGdCol.EItemTypeID == 1) {	//EItemType.Normal
					name = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voGdCol.EItemID).Name);
				}
				if(voGdCol.EItemTypeID == 2) {	//EItemType.Part
					name = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voGdCol.EItemID).Name);
				}
				if(voGdCol.EItemTypeID == 3) {	//EItemType.TreasureBox
					name = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voGdCol.EItemID).Name);
				}
				if(name != string.Empty) {
					// Unlike the label in tabStart, the popup puts the item on the same line: ",
					// <name> + 5".
					msg += ", " + name + " + " + voGdCol.ItemCount;
				}
			}

			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msg, false);
		}

		_rpcLbl[0].text = string.Empty;
		_rpcLbl[2].text = string.Empty;
		_rpcLbl[3].text = string.Empty;
		_getBtn.SetActive(false);
	}

	/// <summary>
	/// Disabling the panel destroys it, so showing it again needs a new instance, which runs Start
	/// and the server request once more.
	/// </summary>
	void OnDisable() {
		Destroy(gameObject);
	}

	/// <summary>
	/// Removes OnClickEvent from the reward button and the three tab buttons, undoing the
	/// subscriptions made in labelInit and tabInit.
	/// </summary>
	void Destroy() {
		UIEventListener.Get(_getBtn).onClick -= OnClickEvent;
		UIEventListener.Get(_tabBtn[0]).onClick -= OnClickEvent;
		UIEventListener.Get(_tabBtn[1]).onClick -= OnClickEvent;
		UIEventListener.Get(_tabBtn[2]).onClick -= OnClickEvent;
	}
}
