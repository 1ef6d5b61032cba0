/*
 * Drives the arena screen. Awake caches the child buttons and labels and hides the challenger
 * buttons, and Start calls RequestColosseumInfo and subscribes to three arena events. When the
 * info event fires, infoEvent fills the labels, sets up the award button, builds replay entries
 * and fills the challenger slots, all from the shared colosseum user data. Update counts down the
 * player's RemainBattleTime in that shared data and refreshes the daily countdown label about once
 * a second. Disabling the object destroys it, and OnDestroy then removes every handler it added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model.GameData.vo;
using Model.UserData.vo;

public class ArenaBattle : MonoBehaviour {
    /// <summary>
    /// Award button object; infoEvent either greys it out or attaches OnClickEvent to it, depending
    /// on ReceiveRequital.
    /// </summary>
    private GameObject _awardBtn;
    private List<VoUdColosseumPlayer> _challengerList; 
	private List<VoUdColosseumReplay> _challengerReplayList; 
	
    /// <summary>
    /// Filled once in Awake; the slot count is fixed from then on and drives the loop in
    /// ChallengerList.
    /// </summary>
    private VBtnChallenger[] _challengerBtn;
    private GameObject _battleLogPanel;

	/// <summary>
	/// Stays null until infoEvent assigns it, so Update null-checks it; OnColosseumInitTime relies
	/// on infoEvent having run first.
	/// </summary>
	private UILabel _timeLabel;
    private UILabel _statpointLabel;

	/// <summary>
	/// Labels gathered in Awake; GetRemainTime looks up the daily countdown label in this array by
	/// name.
	/// </summary>
	private UILabel []_lbs;

	/// <summary>
	/// Localized template for the battle-time label, cached once so the per-second refresh does not
	/// look it up again.
	/// </summary>
	private string _strUI_TIGER_ARENA_MYRANKING_DESP7;
    
    private GameObject _popup;

	/// <summary>
	/// Time of the last battle-time tick; Awake sets it, and Update resets it after each tick.
	/// </summary>
	private float _timeA = 0.0f;
	/// <summary>
	/// Starts at 1.0, so the first daily countdown refresh happens once Time.time reaches 2.0.
	/// </summary>
	private float _timeB = 1.0f;

    void Awake()
    {
        _timeA = Time.time;

        // Without includeInactive, only components on active objects are returned, so slots must
        // be active when Awake runs.
        _challengerBtn = GetComponentsInChildren<VBtnChallenger>();
        
        _awardBtn = transform.Find("ArenaInfor/AWARDBTN").gameObject;
        _battleLogPanel = transform.Find("ArenaInfor/BattleLog").gameObject;

		_strUI_TIGER_ARENA_MYRANKING_DESP7 = GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_MYRANKING_DESP7");

        _statpointLabel = transform.Find("ArenaInfor/LabelSystem/UI_TIGER_ARENA_MYRANKING_DESP8").GetComponent<UILabel>();
        
        _awardBtn.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_AWARD");
        // GameObject.Find searches the whole scene for an active object with this name;
        // OnClickEvent needs it to exist.
        _popup = GameObject.Find("ArenabPopup");

		_lbs = GetComponentsInChildren<UILabel>();

        // Slots stay hidden until ChallengerList activates them once the info data has arrived.
        foreach (VBtnChallenger pnf in _challengerBtn)
        {
            pnf.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 보상 받았으면 버튼 비활성화 처리(비활성화)
    /// </summary>
    private void OnColosseumRequital()
    {
        // Applies the same greyed-out look as infoEvent, so the button changes as soon as the
        // reward is claimed.
        if (UserDataManager.GetInstance().Colosseum._playerColosseum.ReceiveRequital )
        {
            _awardBtn.GetComponent<UIImageButton>().enabled = false;
            _awardBtn.GetComponent<UIImageButton>().normalSprite = "img_UI_botten_03";
            _awardBtn.GetComponent<UIImageButton>().pressedSprite = "img_UI_botten_03";
            _awardBtn.GetComponent<UIImageButton>().hoverSprite = "img_UI_botten_03";

            _awardBtn.GetComponent<UIImageButton>().transform.Find("Background").GetComponent<UISprite>().spriteName =
                "img_UI_botten_03";
        }
    }

    void Start()
    {
		SMSendManager.GetInstance().RequestColosseumInfo();

        
        // The dispatcher is a shared instance, so each handler added here is removed again in
        // OnDestroy.
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnBattleArenaIinfoEvent += infoEvent;

        //보상 받았으면 버튼 비활성화 처리
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnColosseumRequital += OnColosseumRequital;
		
		EventDispatcher.ArenaEventDispatcher.GetInstance().OnColosseumInitTime += OnColosseumInitTime;
    }

	private void OnColosseumInitTime()
	{
		// Redraws the battle-time label from RemainBattleTime, which is in seconds and is
		// formatted by SecondToString.
		_timeLabel.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_MYRANKING_DESP7, 
		                                                 Util.CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().Colosseum._playerColosseum.RemainBattleTime));
	}

	private void GetRemainTime()
	{
		TimeSpan remainTime = GameTime.GetInstance().GetremainTimeDaily(5, 0, true);
		string strReminTime = string.Empty;
		// Uses only the Hours, Minutes and Seconds parts, each padded to two digits; for example,
		// 3 h 5 min 9 s gives "03:05:09". Whole days are not shown.
		strReminTime = remainTime.Hours.ToString("00") + ":" + remainTime.Minutes.ToString("00") + ":" + remainTime.Seconds.ToString("00");

		Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_TIGER_ARENA_MYRANKING_DESP6").text =
			Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_MYRANKING_DESP6_GL"), strReminTime);
	}

    void Update()
    {
		// A tick needs at least 1.01 s, and _timeA restarts from the current frame time. Each tick
		// takes one second off RemainBattleTime, so the countdown runs a little slower than the
		// wall clock.
		if (Time.time - _timeA >= 1.01f)
        {
            // --- 남은 시간
            if(UserDataManager.GetInstance().Colosseum._playerColosseum.RemainBattleTime > 0)
            {
                // Changes the shared user data itself, so any other reader of RemainBattleTime
                // sees the lower value.
                --UserDataManager.GetInstance().Colosseum._playerColosseum.RemainBattleTime;

                if (_timeLabel != null)
                _timeLabel.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_MYRANKING_DESP7, 
				                                                 Util.CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().Colosseum._playerColosseum.RemainBattleTime));
            }
			// Once the counter is at zero or below, the label is redrawn with that value on each
			// tick. When the counter goes from 1 to 0, both blocks run in the same tick.
			if (UserDataManager.GetInstance().Colosseum._playerColosseum.RemainBattleTime <= 0)
			{
				if (_timeLabel != null)
				_timeLabel.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_MYRANKING_DESP7, 
				                                                           Util.CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().Colosseum._playerColosseum.RemainBattleTime));
			}
            _timeA = Time.time;
        }

		// A second timer, separate from the battle-time one, that refreshes the daily countdown
		// label.
		if (Time.time -_timeB >= 1.0f)
		{
			GetRemainTime();
			_timeB = Time.time;
		}
    }

    private void infoEvent()
    {
        transform.Find("ArenaInfor/LabelSystem/MyName").GetComponent<UILabel>().text = UserDataManager.GetInstance().Player.GetNickName();
        transform.Find("ArenaInfor/LabelSystem/UI_TIGER_ARENA_MY_RANKING").GetComponent<UILabel>().text = 
            GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_MY_RANKING").Replace("{1}", UserDataManager.GetInstance().Colosseum._playerColosseum.Ranking.ToString());
		// Challenges left are MaxBattleCount minus BattleCountOfDay; for example, 5 - 2 shows 3.
		transform.Find("ArenaInfor/LabelSystem/UI_TIGER_ARENA_TODAY_CAN_CHALLENGE").GetComponent<UILabel>().text =
			GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_TODAY_CAN_CHALLENGE").Replace("{1}", (UserDataManager.GetInstance().Colosseum._playerColosseum.MaxBattleCount - UserDataManager.GetInstance().Colosseum._playerColosseum.BattleCountOfDay).ToString());
        
        // --- 보상 예상치 
        int rankInfo = UserDataManager.GetInstance().Colosseum._playerColosseum.Ranking;
        
        // Ranks past 100 show the LastArenaRequital entry. Lower ranks search for the entry whose
        // idx equals the rank, and the label stays unchanged if none matches.
        if (rankInfo > 100) // 100위 이하
        {
            VoGdColosseumRequital voRequital = GameDataManager.GetInstance().LastArenaRequital();
            transform.Find("ArenaInfor/LabelSystem/UI_TIGER_ARENA_MYRANKING_DESP").GetComponent<UILabel>().text = 
				GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_MYRANKING_DESP")
                                .Replace("{1}", rankInfo.ToString())
                                .Replace("{2}", voRequital.Coin.ToString())
                                .Replace("{3}", voRequital.Fame.ToString())
                                .Replace("{4}", voRequital.ColPoint.ToString());
        }
        else
        {
            foreach (VoGdColosseumRequital voRequital in GameDataManager.GetInstance().ArenaRequital())
            {
                if (voRequital.idx == rankInfo)
                {
					// Only when Config.Update_Jewelry is set and the entry has an EJewelryGradeID
					// above zero is the DESP2 template used, which adds the {5} and {6} jewelry
					// fields.
					if (Config.Update_Jewelry)
					{
						if (voRequital.EJewelryGradeID > 0)
						{
							transform.Find("ArenaInfor/LabelSystem/UI_TIGER_ARENA_MYRANKING_DESP").GetComponent<UILabel>().text =
								GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_MYRANKING_DESP2")
								.Replace("{1}", rankInfo.ToString())
								.Replace("{2}", voRequital.Coin.ToString())
								.Replace("{3}", voRequital.Fame.ToString())
								.Replace("{4}", voRequital.ColPoint.ToString())
								.Replace("{5}", voRequital.EJewelryGradeID.ToString())
								.Replace("{6}", voRequital.JewelryCount.ToString());
						}
						else
						{
							transform.Find("ArenaInfor/LabelSystem/UI_TIGER_ARENA_MYRANKING_DESP").GetComponent<UILabel>().text =
								GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_MYRANKING_DESP")
								.Replace("{1}", rankInfo.ToString())
								.Replace("{2}", voRequital.Coin.ToString())
								.Replace("{3}", voRequital.Fame.ToString())
								.Replace("{4}", voRequital.ColPoint.ToString());
						}
					}
					else
					{
						transform.Find("ArenaInfor/LabelSystem/UI_TIGER_ARENA_MYRANKING_DESP").GetComponent<UILabel>().text =
							GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_MYRANKING_DESP")
							.Replace("{1}", rankInfo.ToString())
							.Replace("{2}", voRequital.Coin.ToString())
							.Replace("{3}", voRequital.Fame.ToString())
							.Replace("{4}", voRequital.ColPoint.ToString());
					}

                    // Stops at the first entry whose idx matches the rank.
                    break;
                }
            }
        }

		// The timer label is first assigned here; until then Update skips drawing it.
		_timeLabel = transform.Find("ArenaInfor/LabelSystem/UI_TIGER_ARENA_MYRANKING_DESP7").GetComponent<UILabel>();
		_timeLabel.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_MYRANKING_DESP7, 
		                                         Util.CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().Colosseum._playerColosseum.RemainBattleTime));

        _statpointLabel.text = GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_MYRANKING_DESP8").Replace("{1}", UserDataManager.GetInstance().Colosseum._playerColosseum.RankingPoint.ToString());
        
        // --- 보상 받았으면 버튼 비활성화 처리
        if (UserDataManager.GetInstance().Colosseum._playerColosseum.ReceiveRequital)
        {
            _awardBtn.GetComponent<UIImageButton>().enabled = false;

			_awardBtn.GetComponent<UIImageButton>().normalSprite = "img_UI_botten_03";
			_awardBtn.GetComponent<UIImageButton>().pressedSprite = "img_UI_botten_03";
			_awardBtn.GetComponent<UIImageButton>().hoverSprite = "img_UI_botten_03";

            _awardBtn.GetComponent<UIImageButton>().transform.Find("Background").GetComponent<UISprite>().spriteName =
                "img_UI_botten_03";
        }
        else
            UIEventListener.Get(_awardBtn).onClick += OnClickEvent;
        
        ReplayInfo();
        
        ChallengerList();
    }

    private void ReplayInfo()
    {
        _challengerReplayList = UserDataManager.GetInstance().Colosseum._listreplay;
        if (_challengerReplayList != null)
        {
            for (int i = 0; i < _challengerReplayList.Count; i++)
            {
                // Creates one log entry from the prefab for each replay, each under the BattleLog
                // panel.
                GameObject obj = (GameObject)GameObject.Instantiate((Resources.Load("Prefabs/Battle/Arena/List_UI_TIGER_ARENA_WORLD_TIPS")));
                obj.GetComponent<VBtnColosseumReplayData>().SetData(_challengerReplayList[i]);
                
                // Parent is set before the local scale and position, so these values are local to
                // the panel.
                obj.transform.parent = _battleLogPanel.transform;
                obj.transform.localScale = new Vector3(16, 16, 1);
                obj.transform.localPosition = new Vector3(0, 0, -1);
            }
        }
        
        // Asks the UIGrid to lay out its children again; this runs even when the replay list is
        // null.
        _battleLogPanel.GetComponent<UIGrid>().repositionNow = true;
    }

    private void ChallengerList()
    {
        // The list is read without a null check, so _otherPlayers must be set before infoEvent
        // runs.
        _challengerList = UserDataManager.GetInstance().Colosseum._otherPlayers;
        
        int nPlayerCount = _challengerList.Count;
        for (int i = 0; i < _challengerBtn.Length; i++)
        {
            _challengerBtn[i].gameObject.SetActive(true);

            // Slots beyond the number of players are shown as empty; for example, 3 slots and 2
            // players leave slot index 2 empty.
            if (i < nPlayerCount)
                _challengerBtn[i].SetChallengerData(_challengerList[i]);
            else
                _challengerBtn[i].IsEmptyPlayerBtn();
        }
    }

    private void OnClickEvent(GameObject go)
    {
        // Only reacts to the object named AWARDBTN.
        if (go.name == "AWARDBTN")
        {
            // 이미 받았으면 팝업창 보여주지 
            if( UserDataManager.GetInstance().Colosseum._playerColosseum.ReceiveRequital )
                return; 
            
            // Below the minimum reward points, an error popup shows the current points; for
            // example, 40 points against a minimum of 50 shows 40 and returns.
            if (UserDataManager.GetInstance().Colosseum._playerColosseum.RankingPoint < GameDataManager.GetInstance().ArenaConfig().MinRequitalPoint)
            {
                string _sMsg = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ERROR_280407"), 
                                                        UserDataManager.GetInstance().Colosseum._playerColosseum.RankingPoint.ToString());
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _sMsg, string.Empty, null);
                return;
            }
    
            // Otherwise opens the reward popup found in Awake and plays the button sound.
            _popup.GetComponent<VArenaReqPopup>().OnShow();
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2, false);
        }
    }
    
    private void OnDisable()
    {
        // Disabling removes the whole screen object, so it is never re-enabled; OnDestroy then
        // runs.
        GameObject.Destroy(this.gameObject);
    }
    
    private void OnDestroy()
    {
        // Removes the three handlers added in Start, so the shared dispatcher stops calling into
        // this destroyed object.
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnBattleArenaIinfoEvent -= infoEvent;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnColosseumRequital -= OnColosseumRequital;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnColosseumInitTime -= OnColosseumInitTime;
        // Removes the click handler that infoEvent may have added.
        UIEventListener.Get(_awardBtn).onClick -= OnClickEvent;

        
        // Clears the cached references after the handlers are removed.
        _awardBtn = null;
        _challengerList = null;
        _challengerReplayList = null;
        _challengerBtn = null;
        _battleLogPanel = null;
        _timeLabel = null;

    }
}
