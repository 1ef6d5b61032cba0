/*
 * Shows the name of an NPC battle opponent: Awake caches the child panels and labels and hides the
 * panel named unitBuff, and SetName fills the UserName label.
 */
using UnityEngine;

using Util;
using Model.UserData;
using Model.UserData.vo;
using Model.GameData.vo;

public class VBattleNpcBuff : MonoBehaviour
{
    UIPanel[] _panels;

    public BattleUserData NpcBattleMultiUserData;
    public VoGdBattleNPC BossNpcList;

    public bool IsBattlePlayData = false;

    UILabel[] _lbs;

    void Awake()
    {
        this.IsBattlePlayData = false;

        _panels = this.gameObject.GetComponentsInChildren<UIPanel>();
        _lbs = this.gameObject.GetComponentsInChildren<UILabel>();
        CommonUtil.GetInstance().GetPanel(_panels, "unitBuff").gameObject.SetActive(false);
    }

    public void SetName()
    {
        string _name = string.Empty;
        if (this.BossNpcList != null)
        {
            _name = GameDataManager.GetInstance().GetLang(this.BossNpcList.Name);
        }
        // The multi-battle user data is checked after the boss entry, so when both are set the
        // player name replaces the translated boss name; with neither set the label is cleared.
        if (this.NpcBattleMultiUserData != null)
        {
            _name = this.NpcBattleMultiUserData.PlayerName;
        }
        CommonUtil.GetInstance().GetLabel(_lbs, "UserName").text = _name;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
