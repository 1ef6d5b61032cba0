/// <summary>
/// Room list tab of the alliance (boss team) battle, large popup 39: on open the player joins the
/// lobby and gets its rooms, one VConfederationRoom row each; the lobby's pushes add, recount and
/// remove rows, a row's click joins that room (large popup 40), and the lobby is left on close.
/// </summary>
public class TeamJoinTap : UnityEngine.MonoBehaviour {
    private UIGrid _grid;
    private System.Collections.Generic.List<VConfederationRoom> _rows;

    private void Awake() {
        this._grid = base.gameObject.GetComponentInChildren<UIGrid>();
        this._rows = new System.Collections.Generic.List<VConfederationRoom>();

        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScJoinGuestRoomEvent += this.OnScJoinGuestRoomEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScAddRoomEvent += this.OnScAddRoomEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScUpdateUserCountEvent += this.OnScUpdateUserCountEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScRemoveGameRoomEvent += this.OnScRemoveGameRoomEvent;

        global::SMSendManager.GetInstance().RequestCBattleJoinLobby();
    }

    /// <summary>
    /// The lobby's whole list came (CBATTLE_ROOMLIST): the rows are built again from it.
    /// </summary>
    private void OnScJoinGuestRoomEvent() {
        foreach (VConfederationRoom row in this._rows) {
            UnityEngine.Object.DestroyImmediate(row.gameObject);
        }
        this._rows.Clear();

        foreach (VoUdBattleRoom room in global::UserDataManager.GetInstance().ConfederationBattle.GetBattleRoomList()) {
            this.AddRow(room);
        }
        this._grid.Reposition();
    }

    private void OnScAddRoomEvent(double roomid) {
        this.AddRow(global::UserDataManager.GetInstance().ConfederationBattle.GetBattleRoom(roomid));
        this._grid.Reposition();
    }

    private void OnScUpdateUserCountEvent(double roomid) {
        foreach (VConfederationRoom row in this._rows) {
            if (row.rm.RoomID == roomid) {
                row.UpdateUserCount();
            }
        }
    }

    private void OnScRemoveGameRoomEvent(double[] roomid) {
        for (int i = this._rows.Count - 1; i >= 0; i--) {
            if (System.Array.IndexOf(roomid, this._rows[i].rm.RoomID) >= 0) {
                UnityEngine.Object.DestroyImmediate(this._rows[i].gameObject);
                this._rows.RemoveAt(i);
            }
        }
        this._grid.Reposition();
    }

    private void AddRow(VoUdBattleRoom room) {
        UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(
            UnityEngine.Resources.Load("Prefabs/Popup/LargePopup/buttons/ConfederationRoomBtn"));
        go.transform.parent = this._grid.transform;
        go.transform.localPosition = UnityEngine.Vector3.zero;
        go.transform.localScale = UnityEngine.Vector3.one;
        // The room id names the row, as the room tab names its member slots by player id.
        go.name = "ConfederationRoomBtn" + room.RoomID;

        VConfederationRoom row = go.AddComponent<VConfederationRoom>();
        row.SetBattleRoom(room);
        UIEventListener.Get(go).onClick += this.OnClickRoom;
        this._rows.Add(row);
    }

    private void OnClickRoom(UnityEngine.GameObject go) {
        global::EffectSoundManager.GetInstance().PlayEffectSound(global::EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        // CBATTLE_JOINROOM opens large popup 40, which replaces this tab.
        global::SMSendManager.GetInstance().RequestCBattleJoinGameRoom(go.GetComponent<VConfederationRoom>().rm.RoomID);
    }

    private void OnDestroy() {
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScJoinGuestRoomEvent -= this.OnScJoinGuestRoomEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScAddRoomEvent -= this.OnScAddRoomEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScUpdateUserCountEvent -= this.OnScUpdateUserCountEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScRemoveGameRoomEvent -= this.OnScRemoveGameRoomEvent;

        global::SMSendManager.GetInstance().RequestCBattleExitLobby();
    }
}
