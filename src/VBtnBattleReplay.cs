/*
 * Fills one battle replay entry with the replay owner's nickname and level. The level text is
 * built from a translated template that Awake caches once.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using Model.UserData;
using UnityEngine;
using Model;
using Util;

public class VBtnBattleReplay : MonoBehaviour {

	UILabel[] _lbs;
	UILabel _lb_nickName;
	UILabel _lb_level;

    string _strUI_BATTLE_REPLAY_USER_LEVEL;
	public double Ownerbattlereplayid;
	public int NpcId;

    // Use this for initialization
    void Awake()
    {
        _lbs = this.gameObject.GetComponentsInChildren<UILabel>();
        _lb_nickName = CommonUtil.GetInstance().GetLabel(_lbs, "RePlayUserName");
        _lb_level = CommonUtil.GetInstance().GetLabel(_lbs, "lb_ITEM_NEED_HERO_LEVEL");

		_strUI_BATTLE_REPLAY_USER_LEVEL = GameDataManager.GetInstance().GetLang("UI_BATTLE_REPLAY_USER_LEVEL");
	}

	public void SetData(VoUdBattleReplayInfo info){
		// A null info clears every child label and sets the replay id to -1; NpcId keeps its
		// previous value in that case.
		if(info == null){
			foreach(var item in _lbs){
				item.text = string.Empty;
			}
			this.Ownerbattlereplayid = -1;
		}else{
			_lb_nickName.text       = info.Nickname;
			_lb_level.text          = CommonUtil.GetInstance().ConvTagMsg(_strUI_BATTLE_REPLAY_USER_LEVEL,info.Playerlevel);
			Ownerbattlereplayid     = info.Ownerbattlereplayid;
			NpcId = info.Ebattlearmyid;
		}
	}

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
