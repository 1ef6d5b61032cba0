/*
 * Shows up to four battle replays for a target and sends a replay request when one is clicked.
 * Awake collects buttons whose names contain RePlayBtn into fixed slots. Open activates the popup
 * and binds each slot to a list entry or to null. Enabling and disabling keep the object in the
 * shared popup list.
 */
using UnityEngine;

public class VBattleReportPopup : MonoBehaviour
{

    private UIButton[ ] _btns;
    private UIButton[ ] _repbtns;

    private UILabel[ ] _lbs;

    private System.Collections.Generic.List<VoUdBattleReplayInfo> _dataList;

    void Awake( ) {
        _btns = gameObject.GetComponentsInChildren<UIButton>( );
        _lbs = gameObject.GetComponentsInChildren<UILabel>( );

        // Four slots, filled in the order GetComponentsInChildren returns the matching buttons.
        _repbtns = new UIButton[4];

        int index = 0;
        foreach ( UIButton btn in _btns ) {
            if ( btn.name.Contains( "RePlayBtn" ) ) {
                _repbtns[ index ] = btn;
                index++;
            }
        }

        GameDataManager.GetInstance( ).SetLang( _lbs );

        foreach ( UIButton btn in _btns ) {
            UIEventListener.Get( btn.gameObject ).onClick += OnClickEvent;
        }
    }

    /* 
     * btn ClickEvent
     */
    private void OnClickEvent( GameObject go ) {
        EffectSoundManager.GetInstance( ).PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1, false );
        if ( go.name == "BtnClose" ) {
            Close( );
        }
        else {
            // Only buttons carrying VBtnBattleReplay send a request, and a replay id of -1 is
            // ignored.
            if ( go.GetComponent<VBtnBattleReplay>( ) != null ) {
                if ( go.GetComponent<VBtnBattleReplay>( ).Ownerbattlereplayid == -1 ) {
                    return;
                }

                double Ownerbattlereplayid = go.GetComponent<VBtnBattleReplay>( ).Ownerbattlereplayid;
                int npcID = go.GetComponent<VBtnBattleReplay>( ).NpcId;
                SMSendManager.GetInstance( ).SendBattleReplay.CsBattleReplayInfo( Ownerbattlereplayid, npcID );
            }
        }
    }

    /// <summary>
    /// Slot i shows entry i, and slots past the end of the list get null. With a list of 2, slots 2
    /// and 3 are cleared.
    /// </summary>
    private void SetReplayButton( ) {
        for ( int i = 0; i < _repbtns.Length; i++ ) {
            if ( _dataList.Count > i ) {
                _repbtns[ i ].GetComponent<VBtnBattleReplay>( ).SetData( _dataList[ i ] );
            }
            else
                _repbtns[ i ].GetComponent<VBtnBattleReplay>( ).SetData( null );
        }
    }

    /*
     * 전투보고서 팝업 열기
     */
    public void Open( System.Collections.Generic.List<VoUdBattleReplayInfo> list ) {
        // Activating first triggers OnEnable, which registers the popup before its buttons are
        // bound.
        gameObject.SetActive( true );
        _dataList = list;
        SetReplayButton( );
    }

    /*
     * 전투보고서 팝업 닫기
     */
    public void Close( ) {
        gameObject.SetActive( false );
    }

    void OnEnable( ) {

        // The Contains checks keep the shared list free of duplicates across repeated enabling and
        // disabling.
        if ( !UIEventDispatcher.GetInstance( ).PopupList.Contains( gameObject ) ) {
            UIEventDispatcher.GetInstance( ).PopupList.Add( gameObject );
        }
    }

    void OnDisable( ) {

        if ( UIEventDispatcher.GetInstance( ).PopupList.Contains( gameObject ) ) {
            UIEventDispatcher.GetInstance( ).PopupList.Remove( gameObject );
        }
    }

    void OnDestroy( ) {

        foreach ( UIButton btn in _btns ) {
            UIEventListener.Get( btn.gameObject ).onClick -= OnClickEvent;
        }

        _btns = null;
        _lbs = null;
        _dataList = null;
    }
}
