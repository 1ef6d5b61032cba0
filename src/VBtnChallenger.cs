/*
 * Runs the challenge button for one arena opponent. SetChallengerData shows the button with the
 * opponent's hero sprite and nickname and hooks up the click handler, while IsEmptyPlayerBtn swaps
 * the button for a not-a-challenger label. A click first checks the daily battle count, then the
 * remaining cooldown, and only then requests the battle. In the first two cases a confirmation
 * popup opens, whose callback spends points on an extra count or on clearing the cooldown, and
 * opens the point shop popup when the player has too few points.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using Model.UserData;
using UnityEngine;
using Model;
using Util;

public class VBtnChallenger : MonoBehaviour {

	public VoUdColosseumPlayer ChallengerPlayerData;

	UIImageButton _btn;
	UILabel[] _lbs;
	UILabel _lb_UI_NOTCHALLENGER;
	string _str_UI_NOTCHALLENGER;
	UISprite _chaSprite;

    string _strUI_TIGER_ARENA_CLEAN_CHALLENGE_TIME_USE;
    string _strUI_TIGER_ARENA_ADD_CHALLENGE_USE;

    int _nGold;

    // Use this for initialization
    void Awake()
    {
        _btn = this.GetComponentInChildren<UIImageButton>();
        _lbs = this.GetComponentsInChildren<UILabel>();
        _lb_UI_NOTCHALLENGER = CommonUtil.GetInstance().GetLabel(_lbs, "UI_NOTCHALLENGER");
        GameDataManager.GetInstance().SetLang(_lbs);
        _chaSprite = this.transform.Find("UIPanel/ChallengeBtn/myChar").GetComponent<UISprite>();

        _strUI_TIGER_ARENA_CLEAN_CHALLENGE_TIME_USE = GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_CLEAN_CHALLENGE_TIME_USE");
        _strUI_TIGER_ARENA_ADD_CHALLENGE_USE = GameDataManager.GetInstance().GetLang("UI_TIGER_ARENA_ADD_CHALLENGE_USE");
    }

	public void SetChallengerData( VoUdColosseumPlayer data ){
		_btn.gameObject.SetActive(true);
		_lb_UI_NOTCHALLENGER.gameObject.SetActive(false);
        ChallengerPlayerData = data;
        UIEventListener.Get(_btn.gameObject).onClick += OnClickEvent;
        _chaSprite.spriteName = "Hero_" + data.EHeroID;
        CommonUtil.GetInstance().GetLabel(_lbs, "PlayName").text = data.NickName;

	}

    public void IsEmptyPlayerBtn()
    {
		_lb_UI_NOTCHALLENGER.gameObject.SetActive(true);
		_btn.gameObject.SetActive(false);
    }

	void Start () {
	
	}

    void onGoldInit()
    {
        // _nGold holds the cost computed by the latest click, so this callback has to run after
        // OnClickEvent.
        if (UserDataManager.GetInstance().Player.GetPoint() >= _nGold) 
        {
            SMSendManager.GetInstance().RequestColosseumInitTime();
        }
        else {
            string desc = GameDataManager.GetInstance().GetLang("ERROR_130204");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, desc, string.Empty, buyGold);
        }
    }

    void buyCount()
    {
        // Checks the player's points against the configured extra-count price again at the moment
        // the popup is confirmed.
        int cash =  GameDataManager.GetInstance().ArenaConfig().AddCountNeedPoint;
        
        if (UserDataManager.GetInstance().Player.GetPoint() >= cash)
        {
            SMSendManager.GetInstance().RequestColosseumBuyCount();
        }
        else {
            string desc = GameDataManager.GetInstance().GetLang("ERROR_130204");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, desc, string.Empty, buyGold);
        }

    }

    void buyGold()
    {
        PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
    }


    void OnClickEvent(GameObject go){

        // The cost of clearing the cooldown is the remaining time divided by InitPoint, plus one,
        // then rounded up. The division happens before the float cast, so with integer values 250
        // and 100 the result is 3.
        _nGold = (int)Mathf.Ceil((float)(UserDataManager.GetInstance().Colosseum._playerColosseum.RemainBattleTime / GameDataManager.GetInstance().ArenaConfig().InitPoint + 1));

        // Reaching the daily maximum is checked before the cooldown; the popup quotes the
        // extra-count cost and the player's current points.
        if (UserDataManager.GetInstance().Colosseum._playerColosseum.BattleCountOfDay >= UserDataManager.GetInstance().Colosseum._playerColosseum.MaxBattleCount)
        {
            int cash = GameDataManager.GetInstance().ArenaConfig().AddCountNeedPoint;
            string desc = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_ADD_CHALLENGE_USE, cash.ToString(), UserDataManager.GetInstance().Player.GetPoint().ToString());
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, desc, string.Empty, buyCount);
        }
        else {

            if (UserDataManager.GetInstance().Colosseum._playerColosseum.RemainBattleTime > 0)
            {
                string str = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_TIGER_ARENA_CLEAN_CHALLENGE_TIME_USE, _nGold);
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, str, string.Empty, onGoldInit);
            }
            else
            {
                // With no cooldown left, a missing opponent record gets a generic error popup
                // instead of a battle request.
                if (ChallengerPlayerData != null)
                {
                    EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
                    double id = ChallengerPlayerData.OwnerPlayerID;
                    SMSendManager.GetInstance().RequestColosseumBattle(id);
                }
                else
                {
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_10101"), string.Empty, null);
                }
            }
        }
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
		ChallengerPlayerData = null;
        _btn = null;
        _lbs = null;
	}
}
