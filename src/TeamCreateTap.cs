/// <summary>
/// Room creation tab of the alliance (boss team) battle, large popup 38: the boss picked in the
/// battle popup gets a new room, open to all, started by its leader.
/// </summary>
public class TeamCreateTap : UnityEngine.MonoBehaviour {
    private UIImageButton[] _imgBtns;
    private UILabel[] _lbs;

    private Model.GameData.vo.VoGdBattleBoss _eboss;

    private void Awake() {
        this._imgBtns = base.gameObject.GetComponentsInChildren<UIImageButton>();
        this._lbs = base.gameObject.GetComponentsInChildren<UILabel>();

        this._eboss = global::UserDataManager.GetInstance().Player.GetPlayBattleEArmyData().GetBattleBossData();

        global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "GROUPBOSS_1_NAME").text =
            global::GameDataManager.GetInstance().GetLang(this._eboss.title);

        foreach (UIImageButton imgBtn in this._imgBtns) {
            UIEventListener.Get(imgBtn.gameObject).onClick += this.OnClickEvent;
        }
    }

    private void OnClickEvent(UnityEngine.GameObject go) {
        global::EffectSoundManager.GetInstance().PlayEffectSound(global::EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        if (go.name.Equals("TEAM_CreateBtn")) {
            // No level limit, option 1 (open to all), no auto start.
            global::SMSendManager.GetInstance().RequestCBattleMakeGameRoom(this._eboss.idx, 0, 1, false);
        }
    }
}
