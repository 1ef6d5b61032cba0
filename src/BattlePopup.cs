/*
 * Drives the popup shown for a selected battle target, which is either an ordinary army or a
 * battle boss. Awake caches the child widgets and subscribes to three dispatcher events.
 * InitBattlePopup runs on each NPC selection: it builds a BattleNpcData, fills the portrait, name,
 * level, type, experience and drop labels, then calls SetButton to choose which of the attack,
 * storm and report buttons appear. Network events for the battle count and the replay list are
 * handled separately. Button clicks go through OnClickEvent, which hands the stored
 * _battleArmyData to the player data before it starts a battle check or opens a popup.
 */
using UnityEngine;
using EventDispatcher;
using Model.GameData.vo;
using Util;

public class VBattlePopup : MonoBehaviour
{

    /// <summary>
    /// Child widgets collected once in Awake; every lookup by name in this class searches these
    /// arrays through CommonUtil.
    /// </summary>
    private UISprite[ ] _sps;

    private UILabel[ ] _lbs;

    private UIImageButton[ ] _imgBtns;    

    /// <summary>
    /// The NPC from the latest selection event. OnClickEvent reads it, so clicks rely on
    /// InitBattlePopup having run at least once.
    /// </summary>
    private VNpc _selectNpcData;

    /// <summary>
    /// Built fresh in InitBattlePopup from either the army index or the boss record. It is also
    /// handed to the player data when attacking or storming.
    /// </summary>
    private BattleNpcData _battleArmyData;

    private string lb_ITEM_LEVEL_REQUIRE;

    private string lb_ITEM_LEVEL_REQUIRE_LEVEL;

    private string _strUI_BATTLE_REPLAY_ERROR_MSG;

    private UIImageButton _Battle_STORM_BTN;
    private UIImageButton _Battle_REPORT_BTN;
    private UIImageButton _Battle_ATTACK_BTN;

    /// <summary>
    /// The last count received by OnScBattleCountEvent; it is passed as the limit when a non-boss
    /// attack is checked.
    /// </summary>
    private int _battleNumLimitCnt;

    /// <summary>
    /// Forced attacks remaining for army types 3, 7 and 10. InitBattlePopup sets it as the
    /// configured maximum minus the used count, and SetButton displays it; for other targets it
    /// keeps its last value.
    /// </summary>
    private int remainForceCount;

    void Awake(){


        // GetComponentsInChildren without the includeInactive flag returns only components on
        // active objects, so widgets must be active when Awake runs in order to be found.
        _sps  = gameObject.GetComponentsInChildren<UISprite>( );
        _lbs  = gameObject.GetComponentsInChildren<UILabel>( );
        _imgBtns = gameObject.GetComponentsInChildren<UIImageButton>( );

        _Battle_STORM_BTN = CommonUtil.GetInstance( ).GetImgButton( _imgBtns, "Battle_STORM_BTN" );
        _Battle_REPORT_BTN = CommonUtil.GetInstance( ).GetImgButton( _imgBtns, "Battle_REPORT_BTN" );
        _Battle_ATTACK_BTN = CommonUtil.GetInstance( ).GetImgButton( _imgBtns, "Battle_ATTACK_BTN" );

        // Localized strings are cached once here because InitBattlePopup and the replay handler
        // reuse them on every selection.
        lb_ITEM_LEVEL_REQUIRE = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE");
        lb_ITEM_LEVEL_REQUIRE_LEVEL = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE_LEVEL");
        _strUI_BATTLE_REPLAY_ERROR_MSG = GameDataManager.GetInstance( ).GetLang( "UI_BATTLE_REPLAY_ERROR_MSG" );

        // The storm button and the force-count label start hidden; SetButton decides for each
        // target whether they appear.
        _Battle_STORM_BTN.gameObject.SetActive( false );
        AddEvent( );
        GameDataManager.GetInstance( ).SetLang( _lbs );
        (CommonUtil.GetInstance().GetLabel(_lbs,"lb_FACTIONDCOUNT")).gameObject.SetActive(false);
       

        // These handlers are subscribed to singleton dispatchers, so OnDestroy must remove them or
        // the dispatchers keep calling a destroyed popup.
        BattleEventDispatcher.GetInstance( ).BattleNpcSelectEvent += InitBattlePopup;
        NetworkEventDispatcher.GetInstance( ).ScBattleCountEvent += OnScBattleCountEvent;
        NetworkEventDispatcher.GetInstance( ).ScBattleReplayListEvent += ScBattleReplayListEvent;

        remainForceCount = 0;
    }

    private void OnScBattleCountEvent( int cnt ) {

        // Stores the count for the later attack check and writes it into the limit label through
        // the message template.
        _battleNumLimitCnt = cnt;
        string msg = GameDataManager.GetInstance( ).GetLang( "UI_MSGBOX_NPC_NUMLIMIT_1" );

        CommonUtil.GetInstance().GetLabel( _lbs, "lb_UI_MSGBOX_NPC_NUMLIMIT" ).text 
            = CommonUtil.GetInstance( ).ConvTagMsg( msg, _battleNumLimitCnt + string.Empty );
    }

    private void ScBattleReplayListEvent( System.Collections.Generic.List<VoUdBattleReplayInfo> list ) {

        // An empty replay list shows the error message box instead of opening the report popup
        // with no entries.
        if ( list.Count == 0 ) {

            PopupEventDispatcher.GetInstance( )
                .OpenMsgPopupAction( 0, _strUI_BATTLE_REPLAY_ERROR_MSG, string.Empty, null );

            return;
        }

        PopupEventDispatcher.GetInstance( ).OpenBReportPopEventAction( list );
    }

    private void InitBattlePopup( VNpc data ) {

        _selectNpcData = data;

        // Only armies with no NPC type id and of battle type 3, 7 or 10 track forced attacks. For
        // example, a maximum of 5 with 2 already used gives remainForceCount 3.
        if ( _selectNpcData.GameArmyInfo != null && _selectNpcData.GameArmyInfo.NPCTypeID <= 0 ) {
          
            if ( _selectNpcData.GameArmyInfo.EBattleArmyTypeID == 3
                || _selectNpcData.GameArmyInfo.EBattleArmyTypeID == 7
                || _selectNpcData.GameArmyInfo.EBattleArmyTypeID == 10 ) {

                int oldForceCount = ( int )UserDataManager.GetInstance( ).BattleInfo.GetCaptainArmyForceAttackCount( )[ _selectNpcData.GameArmyInfo.idx ];
                int maxForceCount = GameDataManager.GetInstance( ).GetWorldConfig( ).ForceAttackCount;
                remainForceCount = maxForceCount - oldForceCount;
            }
        }

        // Front NPCs cannot be attacked from here, so the attack button is hidden for them.
        if( _selectNpcData.IsFrontNpc ) _Battle_ATTACK_BTN.gameObject.SetActive( false );
        else _Battle_ATTACK_BTN.gameObject.SetActive( true );

        // No army info means the target is a boss: the army index is -1 and the boss record is
        // kept. Otherwise the boss is null. Either branch asks the server for the matching battle
        // count.
        if ( data.GameArmyInfo == null ) {
            _battleArmyData = new BattleNpcData( -1, data.GameBattleBoss );

            SMSendManager.GetInstance( ).RequestCBattleCount( data.GameBattleBoss.idx );//cnt
        }
        else {
            _battleArmyData = new BattleNpcData( data.GameArmyInfo.idx, ( VoGdBattleBoss )null );
            
            SMSendManager.GetInstance( ).RequestSingleBattleCount( data.GameArmyInfo.idx );//cnt
        }
		
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_ITEM_EFFECT_0001").text = "";
        
        // Army targets take image, name, description and level from the army tables, and their
        // type label uses the key UI_MSGBOX_NPC_TYPE_ plus the type id. Bosses use their own
        // record and leave the type label empty.
        if ( _battleArmyData.GetBattleBossData( ) == null ) {

            CommonUtil.GetInstance( ).GetSprite( _sps, "BattleNPCImage" ).spriteName = _battleArmyData.GetBaseArmyData( ).ImageName;
            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_MAP_NPC_ID_0001_NAME" ).text = GameDataManager.GetInstance( ).GetLang( _battleArmyData.GetBaseArmyData( ).Name ) ;
            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_MAP_NPC_ID_0001_DESP" ).text = GameDataManager.GetInstance( ).GetLang( _battleArmyData.GetBaseArmyData( ).Desc ) ;

            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_UI_MSGBOX_NPC_LEVEL" ).text
                = CommonUtil.GetInstance( ).ConvTagMsg(
                GameDataManager.GetInstance( ).GetLang( "UI_MSGBOX_NPC_LEVEL" )
                , _battleArmyData.GetArmyData( ).NPCLevel + string.Empty );

            string key = "UI_MSGBOX_NPC_TYPE_" + _battleArmyData.GetBaseArmyData( ).EBattleArmyTypeID + string.Empty;
            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_UI_MSGBOX_NPC_TYPE_1" ).text = GameDataManager.GetInstance( ).GetLang( key );
        }
        else {

            CommonUtil.GetInstance( ).GetSprite( _sps, "BattleNPCImage" ).spriteName = _battleArmyData.GetBattleBossData( ).imageName; 
            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_MAP_NPC_ID_0001_NAME" ).text = GameDataManager.GetInstance( ).GetLang( _battleArmyData.GetBattleBossData( ).title ) ; 
            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_MAP_NPC_ID_0001_DESP" ).text = GameDataManager.GetInstance( ).GetLang( _battleArmyData.GetBattleBossData( ).BossDesc ) ;

            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_UI_MSGBOX_NPC_LEVEL" ).text
                = CommonUtil.GetInstance( ).ConvTagMsg(
                GameDataManager.GetInstance( ).GetLang( "UI_MSGBOX_NPC_LEVEL" )
                , _battleArmyData.GetBattleBossData( ).NPCLevel + string.Empty );

            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_UI_MSGBOX_NPC_TYPE_1" ).text = string.Empty;
        }

        string msgRate = GameDataManager.GetInstance( ).GetLang( "UI_USER_EXP" );
        CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_UI_USER_EXP" ).text 
            = CommonUtil.GetInstance( ).ConvTagMsg( msgRate, GetBattleExp( ) + string.Empty );

        // Item labels are cleared before the drop type is checked, so a target with no item or an
        // unknown type shows blank item text.
        CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_DESC" ).text = string.Empty;
        CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_ID_0001_NAME" ).text = string.Empty;

        CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_ID_0001_NAME" ).text = string.Empty;
        CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_EFFECT_0001" ).text = string.Empty;
        CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_LEVEL_REQUIRE" ).text = string.Empty;

        // Type 0 means no drop. The item image, frame and heading are shrunk to near-zero scale
        // rather than deactivated, and the item types below restore the full scale.
        if ( _battleArmyData.EItemTypeID == 0 ) {
		
			CommonUtil.GetInstance( ).GetSprite( _sps, "Battle_GetItemImage" ).transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			CommonUtil.GetInstance( ).GetSprite( _sps, "spItemRect" ).transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			CommonUtil.GetInstance( ).GetLabel( _lbs, "UI_MSGBOX_NPC_FALL" ).transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        }

        // Type 2 item names are prefixed with the grade colour and closed with the NGUI tag [-].
        // The effect label uses the key ITEM_EFFECT3_000 plus the main stat type id and is filled
        // with the main stat value.
        if ( _battleArmyData.EItemTypeID == 2 ) {
		
            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_ID_0001_NAME" ).text = CommonUtil.GetInstance( ).GetItemGradeColer( _battleArmyData.pItem.EGradeID ) +
                GameDataManager.GetInstance( ).GetLang( _battleArmyData.pItem.Name ) + "[-]";

            CommonUtil.GetInstance( ).GetSprite( _sps, "Battle_GetItemImage" ).spriteName = _battleArmyData.pItem.ImageName;

            string key = "ITEM_EFFECT3_000" + _battleArmyData.pItem.MainEItemStatTypeID + string.Empty;
            key = GameDataManager.GetInstance( ).GetLang( key );

            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_EFFECT_0001" ).text 
                = CommonUtil.GetInstance( ).ConvTagMsg( key, _battleArmyData.pItem.MainDefaultStat + string.Empty );

            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_LEVEL_REQUIRE" ).text = lb_ITEM_LEVEL_REQUIRE + CommonUtil.GetInstance( ).ConvTagMsg( lb_ITEM_LEVEL_REQUIRE_LEVEL, _battleArmyData.pItem.WearLevel + string.Empty );

			CommonUtil.GetInstance( ).GetSprite( _sps, "Battle_GetItemImage" ).transform.localScale = new Vector3(60f, 60f, 1f);
			CommonUtil.GetInstance( ).GetSprite( _sps, "spItemRect" ).transform.localScale = new Vector3(68f, 68f, 1f);
			CommonUtil.GetInstance( ).GetLabel( _lbs, "UI_MSGBOX_NPC_FALL" ).transform.localScale = new Vector3(19f, 19f, 1f);
			
        }

        // Types 1 and 3 also reactivate the heading and image, and they show name and description
        // instead of a stat and a level requirement.
        if ( _battleArmyData.EItemTypeID == 1 ) {
            CommonUtil.GetInstance( ).GetLabel(_lbs,"UI_MSGBOX_NPC_FALL").gameObject.SetActive(true);
            CommonUtil.GetInstance( ).GetSprite(_sps,"Battle_GetItemImage").gameObject.SetActive(true);

            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_ID_0001_NAME" ).text = GameDataManager.GetInstance( ).GetLang( _battleArmyData.nItem.Name );

            CommonUtil.GetInstance( ).GetSprite( _sps, "Battle_GetItemImage" ).spriteName = _battleArmyData.nItem.ImageName;

            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_DESC" ).text = GameDataManager.GetInstance( ).GetLang( _battleArmyData.nItem.ItemDesc );
			
            CommonUtil.GetInstance( ).GetSprite( _sps, "Battle_GetItemImage" ).transform.localScale = new Vector3(60f, 60f, 1f);
			CommonUtil.GetInstance( ).GetSprite( _sps, "spItemRect" ).transform.localScale = new Vector3(68f, 68f, 1f);
			CommonUtil.GetInstance( ).GetLabel( _lbs, "UI_MSGBOX_NPC_FALL" ).transform.localScale = new Vector3(19f, 19f, 1f);
			
        }

        if ( _battleArmyData.EItemTypeID == 3 ) {
            CommonUtil.GetInstance( ).GetLabel(_lbs,"UI_MSGBOX_NPC_FALL").gameObject.SetActive(true);
            CommonUtil.GetInstance( ).GetSprite(_sps,"Battle_GetItemImage").gameObject.SetActive(true);

            CommonUtil.GetInstance( ).GetSprite( _sps, "Battle_GetItemImage" ).spriteName = _battleArmyData.tItem.ImageName;

            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_ID_0001_NAME" ).text = GameDataManager.GetInstance( ).GetLang( _battleArmyData.tItem.Name );
            CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_ITEM_DESC" ).text = GameDataManager.GetInstance( ).GetLang( _battleArmyData.tItem.ItemDesc );
			
            CommonUtil.GetInstance( ).GetSprite( _sps, "Battle_GetItemImage" ).transform.localScale = new Vector3(60f, 60f, 1f);
			CommonUtil.GetInstance( ).GetSprite( _sps, "spItemRect" ).transform.localScale = new Vector3(68f, 68f, 1f);
			CommonUtil.GetInstance( ).GetLabel( _lbs, "UI_MSGBOX_NPC_FALL" ).transform.localScale = new Vector3(19f, 19f, 1f);
			
        }

        // Drop descriptions 1 to 4 each select a language key; any other value leaves the label
        // empty.
        string _strItemDropDesc = string.Empty;

        if ( _battleArmyData.ItemDropDesc == 1 ) {
            _strItemDropDesc = GameDataManager.GetInstance( ).GetLang( "UI_MSGBOX_NPC_FALL_1" );
        }

        if ( _battleArmyData.ItemDropDesc == 2 ) {
            _strItemDropDesc = GameDataManager.GetInstance( ).GetLang( "UI_MSGBOX_NPC_FALL_2" );
        }

        if ( _battleArmyData.ItemDropDesc == 3 ) {
            _strItemDropDesc = GameDataManager.GetInstance( ).GetLang( "UI_MSGBOX_NPC_FALL_3" );
        }

        if ( _battleArmyData.ItemDropDesc == 4 ) {
            _strItemDropDesc = GameDataManager.GetInstance( ).GetLang( "UI_MSGBOX_NPC_FALL_4" );
        }

        CommonUtil.GetInstance( ).GetLabel( _lbs, "lb_UI_MSGBOX_NPC_FALL_1" ).text = _strItemDropDesc;
        // SetButton runs last because it reads the _battleArmyData and remainForceCount values set
        // above.
        SetButton( );
    }

    private void AddEvent( ) {

        // Every button shares one handler, and OnClickEvent tells them apart by GameObject name.
        foreach ( UIImageButton btn in _imgBtns ) {
            UIEventListener.Get( btn.gameObject ).onClick += OnClickEvent;
        }
    }

    private void BuySolder( ) {
        PopupEventDispatcher.GetInstance( ).CloseSmallPopEventAction( );
        PopupEventDispatcher.GetInstance( ).OpenSolderPopupAction( );
    }

    private void OnClickEvent( GameObject go ) {

        if ( go.name == "Battle_ATTACK_BTN" ) {

            EffectSoundManager.GetInstance( ).PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1, false );
            // The chosen target is stored on the player before either branch runs, so later battle
            // code can read it.
            UserDataManager.GetInstance( ).Player.SetPlayBattleEArmyData( _battleArmyData );

            // Boss targets open a large popup, choosing id 40 when the player is in a
            // confederation room and 38 otherwise. Ordinary targets go through the battle time
            // check with the last received limit.
            if( _selectNpcData.GameBattleBoss != null) {

                if( UserDataManager.GetInstance( ).ConfederationBattle.GetCurrentJoinRoom( ) != null ) {
                    PopupEventDispatcher.GetInstance().OpenLargePopAction(40);
                }
                else {
                    PopupEventDispatcher.GetInstance().OpenLargePopAction(38);
                }
				  
            }
            else {
                Check.GetInstance( ).CheckBattleTimeAcc( 0, _battleNumLimitCnt, _selectNpcData );
                // The forced-attack flag is cleared after the normal attack check.
                UserDataManager.GetInstance().BattleInfo.isForceAttack = false;
            }
			
            return;
        }

        if ( go.name == "Battle_REPORT_BTN" ) {
            EffectSoundManager.GetInstance( ).PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1, false );
            SMSendManager.GetInstance( ).RequestReplayList( _selectNpcData.GameArmyInfo.idx );
            return;
        }

        if ( go.name == "Battle_STORM_BTN" ) {
            EffectSoundManager.GetInstance( ).PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_2, false );
            UserDataManager.GetInstance( ).Player.SetPlayBattleEArmyData( _battleArmyData );

            // Storm passes -2 as the limit for army types 3, 7 and 10, and -1 for all others, in
            // place of the stored count.
            if ( _battleArmyData.GetBaseArmyData().EBattleArmyTypeID == 3
               || _battleArmyData.GetBaseArmyData().EBattleArmyTypeID == 7
               || _battleArmyData.GetBaseArmyData().EBattleArmyTypeID == 10) {
                Check.GetInstance( ).CheckBattleTimeAcc( 0, -2, _selectNpcData );
            }
            else {
                Check.GetInstance( ).CheckBattleTimeAcc( 0, -1, _selectNpcData );
            }

            return;
        }
    }


    void Start( ) {

    }

    void Update( ) {

    }

    /// <summary>
    /// Computes the reward shown in lb_UI_USER_EXP. Base exploit, taken from the army table or the
    /// boss record, is scaled by a factor chosen from player level minus NPC level. The result is
    /// then raised by research and city bonuses and rounded.
    /// </summary>
    private int GetBattleExp( ) {
        int userLevel = UserDataManager.GetInstance( ).Player.GetLevel( );
        int NpcLevel = 0;

        if ( _battleArmyData.GetBattleBossData( ) == null ) {
            NpcLevel = _battleArmyData.GetArmyData( ).NPCLevel;
        }
        else {
            NpcLevel = _battleArmyData.GetBattleBossData( ).NPCLevel;
        }

        // 차이
        int levelDiff = userLevel - NpcLevel;

        float exploit = 0;
        int returnRate = 0;

        // The level ranges share their end points, and a later branch overwrites an earlier one.
        // The factors agree at those points: -15 gives 2.0, -5 and 5 give 1.0, and 13 gives 0.2,
        // so the curve has no jumps. For example, level 30 against NPC 38 gives -8 and a factor of
        // 1.3.
        if ( levelDiff <= -15 ) {
            if ( _battleArmyData.GetBattleBossData( ) == null ) {
                exploit = 2 * _battleArmyData.GetBaseArmyData( ).DefaultExploit;
            }
            else {
                exploit = 2 * _battleArmyData.GetBattleBossData( ).RequitalExploit;
            }
        }

        if ( -15 <= levelDiff && levelDiff <= -5 ) {
            if ( _battleArmyData.GetBattleBossData( ) == null ) {
                exploit = ( -0.1f * levelDiff + 0.5f ) * _battleArmyData.GetBaseArmyData( ).DefaultExploit;
            }
            else {
                exploit = ( -0.1f * levelDiff + 0.5f ) * _battleArmyData.GetBattleBossData( ).RequitalExploit;
            }
        }
        if ( -5 <= levelDiff && levelDiff <= 5 ) {
            if ( _battleArmyData.GetBattleBossData( ) == null ) {
                exploit = _battleArmyData.GetBaseArmyData( ).DefaultExploit;
            }
            else {
                exploit = _battleArmyData.GetBattleBossData( ).RequitalExploit;
            }
        }
        if ( 5 <= levelDiff && levelDiff <= 13 ) {
            if ( _battleArmyData.GetBattleBossData( ) == null ) {
                exploit = ( -0.1f * levelDiff + 1.5f ) * _battleArmyData.GetBaseArmyData( ).DefaultExploit;
            }
            else {
                exploit = ( -0.1f * levelDiff + 1.5f ) * _battleArmyData.GetBattleBossData( ).RequitalExploit;
            }
        }

        if ( 13 <= levelDiff ) {
            if ( _battleArmyData.GetBattleBossData( ) == null ) {
                exploit = 0.2f * _battleArmyData.GetBaseArmyData( ).DefaultExploit;
            }
            else {
                exploit = 0.2f * _battleArmyData.GetBattleBossData( ).RequitalExploit;
            }
        }

        // 강화수치
        int reinforce = UserDataManager.GetInstance( ).Research.GetResearchLevel( 9 );
        // Bonus steps are the research 9 level, raised to at least 0, plus the home city's exploit
        // feature for the player's country.
        if ( reinforce <= 0 ) {
            reinforce = 0;
        }

        VoUdCity myCity = UserDataManager.GetInstance( ).City.GetCity( UserDataManager.GetInstance( ).Player.GetECityId( ) );

        if ( myCity != null ) {
            reinforce += myCity.GetFeatureExploit( UserDataManager.GetInstance( ).Player.GetEcountryTypeID( ) );
        }

        // Each bonus step adds the research exploit rate. With exploit 130, 2 steps and rate 0.05,
        // the result is RoundToInt(130 × 1.1) = 143.
        float rate = GameDataManager.GetInstance( ).GetResearchData( 9 ).ExploitRate;

        returnRate = Mathf.RoundToInt( exploit * ( 1 + reinforce * rate ) );
        return returnRate;
    }

    /// <summary>
    /// Shows the storm button only for a VIP level whose IsNPCReset is 1, on a target that is
    /// neither a front NPC nor a boss. For army types 3, 7 and 10 it also needs forced attacks
    /// left, and the label shows remainForceCount rather than the amount computed here.
    /// </summary>
    private void SetButton( ) {

        VoGdVIP vipData = GameDataManager.GetInstance( ).GetVIPByLevel( UserDataManager.GetInstance( ).Player.GetEVIPID( ) );
        if ( vipData.IsNPCReset == 1 && !_selectNpcData.IsFrontNpc && _battleArmyData.GetBattleBossData( ) == null)
            {
                
            _Battle_STORM_BTN.gameObject.SetActive( true );
            if ( _battleArmyData.GetBaseArmyData().EBattleArmyTypeID == 3
               || _battleArmyData.GetBaseArmyData().EBattleArmyTypeID == 7
               || _battleArmyData.GetBaseArmyData().EBattleArmyTypeID == 10) {
                   int maxForceCount = GameDataManager.GetInstance( ).GetWorldConfig( ).ForceAttackCount;
                   int oldForceCount = (int)UserDataManager.GetInstance( ).BattleInfo.GetCaptainArmyForceAttackCount( )[ _battleArmyData.GetBaseArmyData().idx ];
                   int amount = maxForceCount - oldForceCount;

                   if ( amount > 0 ) {
                       _Battle_STORM_BTN.gameObject.SetActive (true);
                   }
                   else {
                       _Battle_STORM_BTN.gameObject.SetActive(false);
                   }

                   (CommonUtil.GetInstance().GetLabel(_lbs,"lb_FACTIONDCOUNT")).gameObject.SetActive(true);
                   (CommonUtil.GetInstance().GetLabel(_lbs,"lb_FACTIONDCOUNT")).text = CommonUtil.GetInstance( ).ConvTagMsg( GameDataManager.GetInstance( ).GetLang( "lb_FACTIONDCOUNT" ), remainForceCount );
            }
            else 
                (CommonUtil.GetInstance().GetLabel(_lbs,"lb_FACTIONDCOUNT")).gameObject.SetActive(false);

        }
        else 
        {
            _Battle_STORM_BTN.gameObject.SetActive(false);
            (CommonUtil.GetInstance().GetLabel(_lbs,"lb_FACTIONDCOUNT")).gameObject.SetActive(false);
            }

        // Replays exist only for army targets, so bosses hide the report button.
        if ( _battleArmyData.GetBattleBossData( ) != null ) {
            _Battle_REPORT_BTN.gameObject.SetActive( false );
        }
        else {
            _Battle_REPORT_BTN.gameObject.SetActive( true );
        }
    }

    /// <summary>
    /// Detaches every handler added in Awake and drops the widget references.
    /// </summary>
    void OnDestroy( ) {
        
        BattleEventDispatcher.GetInstance( ).BattleNpcSelectEvent -= InitBattlePopup;
        NetworkEventDispatcher.GetInstance( ).ScBattleCountEvent -= OnScBattleCountEvent;
        NetworkEventDispatcher.GetInstance( ).ScBattleReplayListEvent -= ScBattleReplayListEvent;

        foreach ( UIImageButton btn in _imgBtns ) {
            UIEventListener.Get( btn.gameObject ).onClick -= OnClickEvent;
        }

        _sps = null;
        _lbs = null; 
        _imgBtns = null;
        _Battle_STORM_BTN = null;
        _Battle_REPORT_BTN = null;
        _Battle_ATTACK_BTN = null;
        _battleArmyData = null;
    }
}
