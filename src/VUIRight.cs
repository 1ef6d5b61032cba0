/*
 * Runs the right-hand button column. Start collects the child buttons, wires one click handler
 * that opens a large popup chosen by button name, and sets the quest badge. questCnt totals
 * finished entries across the normal, daily and senate quest lists, writes the total to the badge
 * label, and animates the quest button while the total is above zero. Open and Close slide the
 * column along x.
 */
using UnityEngine;
using Model.UserData.vo;

public class VUIRight : MonoBehaviour
{
    private UIButton[] _btns;

    /// <summary>
    /// A daily quest counts once its progress reaches its target, and a senate quest once its clear
    /// count reaches its level. For example, two completed quests plus one daily at 5 of 5 show 3.
    /// The method is public, so it can be rerun to refresh the badge.
    /// </summary>
    public void questCnt() {
        int cnt = 0;
        foreach(VoUdQuestObject eobj in UserDataManager.GetInstance ().Quest._quest._questList) {
            if(eobj.IsComplete) cnt++;
        }

        foreach (VoUdDailyQuestObjet eobj in UserDataManager.GetInstance().Quest._dailyQuest.ListQuest)
        {
            if (eobj.count >= eobj.eobj.TargetCount) cnt++;
        }

        foreach(VoUdSenateQuestObject eobj in UserDataManager.GetInstance ().Quest._senateQuest._senateList) {
            if(eobj.ClearCount >= eobj.Level) cnt++;
        }

        transform.Find("Anchor/VBtnQuestion/lb_qcnt").GetComponent<UILabel>().text = cnt.ToString();

        if(cnt > 0) {
            transform.Find("Anchor/VBtnQuestion").GetComponent<Animation>().Play();
        }
        else {
            transform.Find("Anchor/VBtnQuestion").GetComponent<Animation>().Stop();
        }
    }

    void Start()
    {
        _btns = this.gameObject.GetComponentsInChildren<UIButton>();

        AddEvent();
        questCnt();
    }

    void AddEvent()
    {
        foreach (UIButton btn in _btns)
        {
            UIEventListener.Get(btn.gameObject).onClick += this.OnClickEvnet;
        }
    }

    void OnClickEvnet(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
        if (go.name == "VBtnBuildup")
        {
            PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.CASTLE_INFO);
        }
        else if (go.name == "VBtnPartyJoin")
        {
            // When a current room is returned the join popup opens; otherwise the create popup
            // opens.
            if (UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom() != null)
                PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.JOIN);
            else
                PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.CREATE);
        }
        else if (go.name == "VBtnHeroTrain")
        {
            PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.HERO);
        }
        else if (go.name == "VBtnQuestion")
        {
            PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.QUEST);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Close()
    {
        float y = this.gameObject.transform.localPosition.y;
        float z = this.gameObject.transform.localPosition.z;
        // Close moves x to 90 over 0.5 s and Open returns it to 0 over 0.2 s. Both keep the
        // current y and z, so only the horizontal position changes.
        TweenPosition.Begin(this.gameObject, 0.5f, new Vector3(90.0f, y, z));
    }

    public void Open()
    {
        float y = this.gameObject.transform.localPosition.y;
        float z = this.gameObject.transform.localPosition.z;
        TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(0.0f, y, z));
    }
}
