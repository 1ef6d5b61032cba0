/*
 * Fills one battle-room list entry. Awake caches the child labels and sets the add-button caption.
 * SetBattleRoom stores the room and writes the boss title, the master's nickname and a current/max
 * player count. UpdateUserCount later rewrites only the count line, so it needs SetBattleRoom to
 * have set rm first.
 */
using UnityEngine;
using Model.GameData.vo;

public class VConfederationRoom : MonoBehaviour {
    public VoUdBattleRoom rm;
    UILabel[] _lbs;
    bool IsSelected;
    void Awake()
    {
        // Labels are gathered once here, and every later GetLabel call is given this cached array,
        // so labels added to the hierarchy afterwards are not searched.
        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_TEAM_BTN_ADD").text = GameDataManager.GetInstance().GetLang("UI_TEAM_BTN_ADD");
        IsSelected = false;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void SetBattleRoom(VoUdBattleRoom obj) {
        rm = obj;

        int bossIdx = rm.eobj.idx;
        VoGdBattleBoss MyRoomBossData = GameDataManager.GetInstance().GetBattleBoss(bossIdx);
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "GROUPBOSS_1_NAME").text = GameDataManager.GetInstance().GetLang(MyRoomBossData.title);

        // The first-battle marker is hidden only when the room has no first reward to receive.
        // Nothing here shows it again, so an entry reused for another room keeps it hidden.
        if (!obj.ReceiveFirstRequital) {
            GameObject refirstbattle = this.transform.Find("Image/Sprite (firstbattle)").gameObject;
            refirstbattle.SetActive(false);
        }

        Util.CommonUtil.GetInstance().GetLabel(_lbs, "TEAM_PlayerName").text = rm.MasterNickName;
        // The count reads current/max: 3 users in a boss room whose MaxPlayerCount is 4 shows
        // "3/4".
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "TEAM_HNUMBER").text = rm.UserCount + "/" + MyRoomBossData.MaxPlayerCount; 
    }

    public void UpdateUserCount() {
        int bossIdx = rm.eobj.idx;
        VoGdBattleBoss MyRoomBossData = GameDataManager.GetInstance().GetBattleBoss(bossIdx);

        Util.CommonUtil.GetInstance().GetLabel(_lbs, "TEAM_HNUMBER").text = rm.UserCount + "/" + MyRoomBossData.MaxPlayerCount; ; 
    }

    public void SetSelect(bool temp) {
        IsSelected = temp;

        UISprite[] spryArray = gameObject.GetComponents<UISprite>();
        foreach (UISprite spry in spryArray) {
            if (spry.name.Contains("SelectBtn") && IsSelected) {
                continue;
            }
        }
    }
}
