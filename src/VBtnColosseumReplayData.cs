/*
 * Shows one colosseum replay log entry and requests that replay when clicked. SetData converts the
 * replay start time from Java milliseconds and formats the month, day and a zero-padded HH:mm
 * time. It then picks one of four translated templates, by whether the local player attacked or
 * defended and whether the result code is 6 to 10. Awake finds the child button, Start subscribes
 * OnClickEvent and OnDestroy removes it.
 */
using UnityEngine;
using Model.GameData.vo;
using Model.UserData.vo;
using Model.UserData;
using Model;
using Util;

public class VBtnColosseumReplayData : MonoBehaviour {

	public VoUdColosseumReplay ReplayData;

    string _strUI_TIGER_ARENA_CHALLENGE_DESP1;
    string _strUI_TIGER_ARENA_CHALLENGE_DESP2;
    string _strUI_TIGER_ARENA_CHALLENGE_DESP3;
    string _strUI_TIGER_ARENA_CHALLENGE_DESP4;

    UILabel _lb;
	
	System.DateTime _curdt;
	UIButton _btn;

	public void SetData(VoUdColosseumReplay data)
	{
		double id = UserDataManager.GetInstance().Player.GetPlayerID();
		ReplayData = data;

        _strUI_TIGER_ARENA_CHALLENGE_DESP1 = GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_CHALLENGE_DESP1");
        _strUI_TIGER_ARENA_CHALLENGE_DESP2 = GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_CHALLENGE_DESP2");
        _strUI_TIGER_ARENA_CHALLENGE_DESP3 = GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_CHALLENGE_DESP3");
        _strUI_TIGER_ARENA_CHALLENGE_DESP4 = GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_CHALLENGE_DESP4");

		_curdt = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)ReplayData.StartTime);
		
		int month = _curdt.Month;
		int day = _curdt.Day;
		
		string time = string.Empty;
		string hour = string.Empty;
		string minite = string.Empty;
		
		// Pads the hour and minute to two digits, so 9:05 becomes 09:05.
		if (_curdt.Hour < 10)
		{
			hour = "0" + _curdt.Hour;
		}
		else
		{
			hour = _curdt.Hour.ToString();
		}
		
		if (_curdt.Minute < 10)
		{
			minite = "0" + _curdt.Minute;
		}
		else
		{
			minite = _curdt.Minute.ToString();
		}
		
		time = hour + ":" + minite;
		
		string attackerNickName = string.Empty;
		string defenderNickName = string.Empty;
		
		attackerNickName = ReplayData.AttackNickName;
		defenderNickName = ReplayData.DefenceNickName;


		// The attacker templates get both nicknames and the defender templates only the
		// attacker's. If the player is on neither side, the label keeps its earlier text.
		if(ReplayData.AttackPlayerID == id )
		{
			// Result codes 6 through 10 select the first attacker template; any other value
			// selects the second.
			if(ReplayData.IsWin == 6 || ReplayData.IsWin == 7 || ReplayData.IsWin == 8 || ReplayData.IsWin == 9 || ReplayData.IsWin == 10)
			{
				string[] args = { month.ToString(), day.ToString(), time ,  attackerNickName, defenderNickName};
                this.GetComponentInChildren<UILabel>().text = CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_CHALLENGE_DESP1, args);
			}
			else
			{
				string[] args = { month.ToString(), day.ToString(), time, attackerNickName, defenderNickName };
                this.GetComponentInChildren<UILabel>().text = CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_CHALLENGE_DESP2, args);
			}
		}

		if(ReplayData.DefencePlayerID == id)
		{
			// For the defender the order is swapped: codes 6 to 10 use the fourth template and all
			// others the third.
			if(ReplayData.IsWin == 6 || ReplayData.IsWin == 7 || ReplayData.IsWin == 8 || ReplayData.IsWin == 9 || ReplayData.IsWin == 10)
			{
				string[] args = { month.ToString(), day.ToString(), time ,  attackerNickName};
                this.GetComponentInChildren<UILabel>().text = CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_CHALLENGE_DESP4, args);
			}
			else
			{
				string[] args = { month.ToString(), day.ToString(), time, attackerNickName };
                this.GetComponentInChildren<UILabel>().text = CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_CHALLENGE_DESP3, args);
			}
		}

	}
	
	void OnClickEvent(GameObject go){
		// Without replay data, a click shows a generic error popup instead of sending a request.
		if(ReplayData != null){

			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
			SMSendManager.GetInstance().RequestColosseumReplay(ReplayData.OwnerColosseumReplayID);
			
		}else{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_10101"),string.Empty,null);
		}
	}

    void Awake()
    {
        _btn = this.GetComponentInChildren<UIButton>();
    }

	void Start () {

        UIEventListener.Get(_btn.gameObject).onClick += OnClickEvent;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        UIEventListener.Get(_btn.gameObject).onClick -= OnClickEvent;
    }
}
