/*
 * Builds the cost-confirmation popups for speeding up timers, buying extra slots, buying military
 * command and starting battles, and turns the player's confirmation into a server request. Each
 * public Check method first saves its figures in the shared fields: cost, gold held at prompt
 * time, matching item count, waiting-timer id, message and title. It then opens an OK/CANCEL popup
 * whose callback (WaitingTimeAcc, mcBuy, fcAtk, the slot callbacks) reads those fields later. So a
 * callback relies on the most recent Check call; a second Check call made before the popup is
 * confirmed overwrites what the first one saved. When gold falls short, every callback opens a
 * popup that leads to buyGold.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;

/// <summary>
/// 체크 로직 관련
/// </summary>
public class Check {

	/// <summary>
	/// Single shared instance, so every caller reads and writes the same cached cost and message
	/// fields.
	/// </summary>
	private static Check _instance;

	// singleton
	public static Check GetInstance() 
	{
		// Created lazily on the first call and reused by every later call.
		if( _instance == null ) {
			_instance = new Check();
		}
		return _instance;
	}

	// 건설 대기 시간 단축 비용 체크
	private int _costPoint;
	private int _curPoint;		// 현재 골드 량
	private int _curItemPoint;  // 현재 아이템 가능 량
	/// <summary>
	/// Army index of the NPC target in a forced-attack prompt, taken from the VNpc argument.
	/// </summary>
	private int _armyIdx;
	/// <summary>
	/// Waiting-timer id saved by a Check method and sent to the server by WaitingTimeAcc or
	/// ReceiveFastCallbackFunc when the popup is confirmed.
	/// </summary>
	private double _curOwnerWaittingId;
	private string _curItemName;
	private string _msg;
	private string _title;

	/// <summary>
	/// Set by IsCheckCanDoBattle when the selected formation has no hero, and cleared by
	/// CheckBattleTimeAcc after it shows the empty-formation message.
	/// </summary>
	private bool IsNoBFHero;

	/// <summary>
	/// 체크 _ 건설 대기 시간 단축
	/// 대기 시간이 없으면 이팩트 팝업 처리
	/// </summary>
	public void CheckBuildingWaittingAcc( Model.UserData.vo.VoUdWaittingTime wList, int type )
	{
		// 콤마 칸 없애는 방식 수정.
		if (wList != null)
		{
			// Type-1 items are scanned for the one with EItemID 1005; its count can pay the cost
			// in place of gold.
			List<VoUdItem> items = UserDataManager.GetInstance().Item.GetItemType( 1 );

			// Reset first, so a player without the item gets 0 and drops to the gold-only branch
			// below.
			_curItemPoint = 0;
			// The count is assigned, not added, so if several entries match, only the last one's
			// count is kept.
			foreach( VoUdItem item in items ) {
				if( item.EItemID == 1005 ) {
					_curItemPoint = item.Count;
					VoGdNormalItem tt = GameDataManager.GetInstance().GetNormalItemData( item.EItemID );
					_curItemName = GameDataManager.GetInstance().GetLang( tt.Name );
				}
			}
			items = null;

			_curOwnerWaittingId = wList.OwnerWaittingTimeID;
			// Cost is the configured rate times RemainTime / 60, cut to an int and then raised by
			// one; with rate 3 and RemainTime 120 it is 3 * 2 = 6, then 7. A product that is
			// already whole still gains one.
			_costPoint = ( int )(GameDataManager.GetInstance().GetWorldConfig().BuildingWaittingTimePoint * (wList.RemainTime / 60));
			// 올림 처리
			++_costPoint;

			// Gold is saved here so WaitingTimeAcc can check items plus gold against the cost
			// after the popup is confirmed.
			_curPoint = UserDataManager.GetInstance().Player.GetPoint();
			_title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_CD" ); // 부분 시간 단축

			// 이벤트, 사은품, 부스트 아이템 확인.
			if( _curItemPoint >= _costPoint ) {
				// Items alone cover the cost, e.g. 10 items against a cost of 7. The item name
				// fills {2} and {4}, the item count {1}, the cost {3} and the formatted gold {5}.
				_msg = GameDataManager.GetInstance().GetLang( "UI_BUILDING_UPGRADE_CD_1" );
				_msg = _msg.Replace( "{2}", _curItemName );
				_msg = _msg.Replace( "{4}", _curItemName );
				_msg = _msg.Replace( "{1}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{3}", _costPoint.ToString() ).Replace( "{5}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );

				// 타입별 표지.
				CheckBuildingWaittingType(type);

				// WaitingTimeAcc runs only if the player presses OK; it reads the fields filled
				// above.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else if( _curItemPoint > 0 ) {
				// Items cover only part of the cost: with cost 7 and 3 items, {1} and {3} show 3
				// and {5} shows the 4 still owed in gold.
				_msg = GameDataManager.GetInstance().GetLang( "UI_BUILDING_UPGRADE_CD_2" );
				_msg = _msg.Replace( "{2}", _curItemName );
				_msg = _msg.Replace( "{4}", _curItemName );
				_msg = _msg.Replace( "{1}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{3}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{5}", (_costPoint - _curItemPoint).ToString() ).Replace( "{6}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );

				// 타입별 표지.
				CheckBuildingWaittingType(type);

				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else {			
				// No matching items, so the text shows only the full cost in {1} and the formatted
				// gold in {2}.
				_msg = GameDataManager.GetInstance().GetLang( "UI_BUILDING_UPGRADE_CD" );
				_msg = _msg.Replace( "{1}", _costPoint.ToString() ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );

				// 타입별 표지.
				CheckBuildingWaittingType(type);

				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			}
		}
		
		// 오브졝트 릴리즈.
		wList = null;
	}
	
	// 체크_ 건설 타입 표시.
	void CheckBuildingWaittingType(int type)
	{
		// Types 6 through 12 map to label keys 1 through 7; type 8 gives "UI_BUILDING_CD_TYPE_3".
		// Any other type leaves {0} in the message unreplaced. This must run after _msg is built
		// and before the popup opens, because the popup gets the finished text.
		if (type >= 6 && type <= 12)
		{
			_msg = _msg.Replace( "{0}", GameDataManager.GetInstance().GetLang("UI_BUILDING_CD_TYPE_" + (type - 5)) );
		}
	}

	/// <summary>
	/// 체크 _ 건설 슬롯 긴급 건설 창 증설
	/// </summary>
	public void CheckHeroCountAdd()
	{

		// The VIP row for the player's VIP id gives the most recruit slots allowed.
		VoGdVIP vgVip = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID());
		int curCount = UserDataManager.GetInstance().Player.GetMaxRecruitHeroCount();
		// Blocks the purchase once the current count reaches the VIP limit: a limit of 3 with 3
		// slots shows the error, while 2 slots go on to the price prompt.
		if (vgVip.AddRecruitCount <= curCount)
		{
			//VIP 건설 슬롯이 모자랍니다.
			_msg = GameDataManager.GetInstance().GetLang("ERROR_130203");
			// A plain OK popup with no callback, so nothing is requested.
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, _msg, string.Empty, null );
		}else{
			// The price comes from the spend-table row for the slot being bought (current count +
			// 1).
			_costPoint = GameDataManager.GetInstance().GetSpendData( curCount + 1 ).AddRecruitHeroPrice;
			_curPoint = UserDataManager.GetInstance().Player.GetPoint ();		// 현재 골드 량
			
			_msg = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_ADDHERORecruit");
			_msg = Util.CommonUtil.GetInstance().ConvTagMsg( _msg, _costPoint.ToString() + "" ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
			// AddHeroCountCallbackFunc later compares the _curPoint and _costPoint saved just
			// above.
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction ((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, AddHeroCountCallbackFunc);
		}
	}


	private void AddHeroCountCallbackFunc() 
	{
		// Uses the gold saved when the prompt opened, not a fresh value.
		if( _curPoint < _costPoint ) {
			
			_title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_CD" );
			_msg = GameDataManager.GetInstance().GetLang( "ERROR_20001" );
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, buyGold );
		} else {
			// Requests one more waiting-time slot of kind 10; the server applies it.
			SMSendManager.GetInstance().RequestAddWaittingTimeSlot( 10 );
		}
	}

	/// <summary>
	/// 체크 _ 건설중인 건물 슬롯 증설
	/// </summary>
	public void CheckBuildingWaittingAdd()
	{
		VoGdVIP vgVip = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID());
		int curCount = UserDataManager.GetInstance().Player.GetMaxDevelopBuildingCount();
		// Allowed only while the VIP BuildingProgressCount is at least one more than the current
		// count: limit 3 with 2 slots proceeds, and limit 3 with 3 slots shows the error.
		if (vgVip.BuildingProgressCount < (curCount + 1))
		{
			//VIP 건설 슬롯이 모자랍니다.
			_msg = GameDataManager.GetInstance().GetLang("ERROR_130203");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, _msg, string.Empty, null );
		}else{
			// The price is read from the spend-table row at curCount - 1.
			_costPoint = GameDataManager.GetInstance().GetSpendData( curCount - 1 ).AddDevelopBuildingCount;
			_curPoint = UserDataManager.GetInstance().Player.GetPoint ();		// 현재 골드 량
			
			_title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_BUILDING" ); // SLOT 추가
			_msg = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_ADDBUILDING");
			_msg = Util.CommonUtil.GetInstance().ConvTagMsg( _msg, _costPoint.ToString() + "" ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction ((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, AddBuildingWaittingSlotCallbackFunc);
		}
	}

	private void AddBuildingWaittingSlotCallbackFunc() 
	{
		// Compares the gold saved in CheckBuildingWaittingAdd with the saved price; if it is
		// short, the player is offered buyGold.
		if( _curPoint < _costPoint ) {
			
			_title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_CD" );
			_msg = GameDataManager.GetInstance().GetLang( "ERROR_20001" );
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, buyGold );
		} else {
			// Requests one more waiting-time slot of kind 6.
			SMSendManager.GetInstance().RequestAddWaittingTimeSlot( 6 );
		}
	}


	/// <summary>
	/// 체크 _ 세금 수령 단축 처리
	/// </summary>
	public void CheckTaxRecive( VoUdWaittingTime data )
	{
		
		// Same rounding as the other timers: cut the product to an int, then add one, so the cost
		// is always at least 1 when the product is not negative.
		_costPoint = ( int )(GameDataManager.GetInstance().GetWorldConfig().TaxWaittingTimePoint * (data.RemainTime / 60));
		// 올림 처리
		++_costPoint;
		
		_curOwnerWaittingId = data.OwnerWaittingTimeID;
		
		// The message is the cost number followed by the localized text, with {1} in that text
		// replaced by the formatted gold.
		string msg = _costPoint.ToString() + GameDataManager.GetInstance().GetLang("UI_LEFTMSG_GLOD").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
		string title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_CD" ); // 부분 시간 단축
		
		// Unlike WaitingTimeAcc, the confirm callback does not compare gold with the cost before
		// sending.
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, msg, title, ReceiveFastCallbackFunc );
	}

	private void ReceiveFastCallbackFunc()
	{
		// Sends the saved waiting-timer id through the SendWaittingTime sender.
		SMSendManager.GetInstance().SendWaittingTime.CsWaittingTimeInit( _curOwnerWaittingId );
	}

	/// <summary>
	/// 닥터 대기 비용 체크 기능
	/// </summary>
	public void CheckDispatch()
	{
		// Nothing is shown when the remaining time is negative; zero still produces a prompt with
		// a cost of 1.
		float remainTime = UserDataManager.GetInstance().Player.GetDispatchRemainTime();
		
		if (remainTime >= 0)
		{
			_curPoint = UserDataManager.GetInstance ().Player.GetPoint ();		// 현재 골드 량
			// Float division here: with rate 2 and remainTime 150, 150 / 60f = 2.5, times 2 = 5,
			// cut to 5, then 6.
			_costPoint = ( int )(GameDataManager.GetInstance().GetWorldConfig().DispatchWaittingTimePoint * (remainTime / 60f));
			// 올림 처리
			++_costPoint;
			
			_title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_CD" ); // 부분 시간 단축
			
			string msg = GameDataManager.GetInstance().GetLang("UI_APPOINT_MSGBOX_CLEAR_CD");
			msg = msg.Replace( "{1}", _costPoint.ToString() ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, msg, _title, DispatchAcc );
		}
	}

	private void DispatchAcc()
	{

		// Gold only; the item count is not considered for this cost.
		if( _curPoint >= _costPoint ) {
			SMSendManager.GetInstance().RequestDispatchInInt();
		} else {
			// 골드 없다고 띄운다.
			_msg = GameDataManager.GetInstance().GetLang( "ERROR_130204" );
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, buyGold );
		}
	}

	/// <summary>
	/// 체크 _ 장병 훈련 대기 시간 단축
	/// 대기 시간이 없으면 이팩트 팝업 처리
	/// </summary>
	public void CheckExpAccTraining( Model.UserData.vo.VoUdWaittingTime wList ) 
	{
		// 콤마 칸 없애는 방식 수정.
		if (wList != null)
		{
			// Same flow as CheckBuildingWaittingAcc, but the item matched is 1003, the rate is
			// ExpIncreasePoint, and no type label is applied.
			List<VoUdItem> items = UserDataManager.GetInstance().Item.GetItemType( 1 );
			
			_curItemPoint = 0;
			foreach( VoUdItem item in items ) {
				if( item.EItemID == 1003 ) {
					_curItemPoint = item.Count;
					VoGdNormalItem tt = GameDataManager.GetInstance().GetNormalItemData( item.EItemID );
					_curItemName = GameDataManager.GetInstance().GetLang( tt.Name );
				}
			}
			items = null;
			
			_curOwnerWaittingId = wList.OwnerWaittingTimeID;
			_costPoint = ( int )(GameDataManager.GetInstance().GetWorldConfig().ExpIncreasePoint * (wList.RemainTime / 60));
			// 올림 처리
			++_costPoint;
			
			_curPoint = UserDataManager.GetInstance().Player.GetPoint();
			_title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_CD" ); // 부분 시간 단축
			
			// 이벤트, 사은품, 부스트 아이템 확인.
			if( _curItemPoint >= _costPoint ) {
				// Branch order matches the building version: items cover the cost, items cover
				// part of it, or no items.
				_msg = GameDataManager.GetInstance().GetLang( "UI_HERO_TRAN_MSGBOX_CLEAR_CD_1" );
				_msg = _msg.Replace( "{2}", _curItemName );
				_msg = _msg.Replace( "{4}", _curItemName );
				_msg = _msg.Replace( "{1}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{3}", _costPoint.ToString() ).Replace( "{5}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else if( _curItemPoint > 0 ) {
				_msg = GameDataManager.GetInstance().GetLang( "UI_HERO_TRAN_MSGBOX_CLEAR_CD_2" );
				_msg = _msg.Replace( "{2}", _curItemName );
				_msg = _msg.Replace( "{4}", _curItemName );
				_msg = _msg.Replace( "{1}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{3}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{5}", (_costPoint - _curItemPoint).ToString() ).Replace( "{6}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else {
				_msg = GameDataManager.GetInstance().GetLang( "UI_HERO_TRAN_MSGBOX_CLEAR_CD" );
				_msg = _msg.Replace( "{1}", _costPoint.ToString() ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			}
		}

		// 오브졝트 릴리즈.
		wList = null;
	}
	
	
	/// <summary>
	/// 체크 _ 장병 훈련 슬롯 추가 비용
	/// </summary>
	public void CheckAddTrainingSlot()
	{
		// Count of training slots already owned; it is checked against the VIP limit and picks the
		// spend-table row.
		Model.UserData.Dao.DaoUdPlayer player = UserDataManager.GetInstance().Player;
		
		int trainingCount = player.GetMaxHeroTrainingCount();
		
		int VIPLevel = UserDataManager.GetInstance().Player.GetEVIPID();
		VoGdVIP vvgVip = GameDataManager.GetInstance().GetVIPByLevel(VIPLevel);
		
		// Same rule as building slots: the VIP TrainingProgressCount must be at least
		// trainingCount + 1.
		if (vvgVip.TrainingProgressCount < (trainingCount + 1))
		{
			//VIP 건설 슬롯이 모자랍니다.
			_msg = GameDataManager.GetInstance().GetLang("ERROR_130203");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, _msg, string.Empty, null );
		}else{

			// The price comes from the row at the current count; _curPoint is not saved here,
			// because the callback reads gold itself.
			_costPoint = GameDataManager.GetInstance().GetSpendData( trainingCount ).AddDevelopTrainingCount;
			
			
			_msg = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_MSGBOX_ADD");
			_msg = Util.CommonUtil.GetInstance().ConvTagMsg( _msg, _costPoint.ToString() + "" ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction ((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, AddTrainingWaittingSlotCallbackFunc);
		}
	}

	public void AddTrainingWaittingSlotCallbackFunc() 
	{
		// Reads gold fresh when OK is pressed instead of using a saved value.
		int curPoint = UserDataManager.GetInstance().Player.GetPoint();
		
		if( _costPoint > curPoint ) {
			
			_msg = GameDataManager.GetInstance().GetLang( "ERROR_20001" );
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, buyGold );
		} else {
			// Requests one more waiting-time slot of kind 4.
			SMSendManager.GetInstance().RequestAddWaittingTimeSlot( 4 );
		}
	}



	/// <summary>
	/// 체크 _ 연구 대기 시간 단축
	/// 대기 시간이 없으면 이팩트 팝업 처리
	/// </summary>
	public void CheckTechTimeAcc()
	{
		// Only the first timer in list 3 is sped up; an empty list shows nothing.
		List<VoUdWaittingTime> wList = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList( 3 );

		// 콤마 칸 없애는 방식 수정.
		if (wList.Count > 0)
		{
			List<VoUdItem> items = UserDataManager.GetInstance().Item.GetItemType( 1 );
			
			_curItemPoint = 0;
			foreach( VoUdItem item in items ) {
				if( item.EItemID == 1002 ) {
					_curItemPoint = item.Count;
					VoGdNormalItem tt = GameDataManager.GetInstance().GetNormalItemData( item.EItemID );
					_curItemName = GameDataManager.GetInstance().GetLang( tt.Name );
				}
			}
			items = null;
			
			// The id and remaining time come from wList[0], so the order of the list decides which
			// timer is charged.
			_curOwnerWaittingId = wList[0].OwnerWaittingTimeID;
			_costPoint = ( int )(GameDataManager.GetInstance().GetWorldConfig().ResearchWaittingTimePoint * (wList[0].RemainTime / 60));
			// 올림 처리
			++_costPoint;
			
			_curPoint = UserDataManager.GetInstance().Player.GetPoint();
			_title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_CD" ); // 부분 시간 단축
			
			// 이벤트, 사은품, 부스트 아이템 확인.
			if( _curItemPoint >= _costPoint ) {
				_msg = GameDataManager.GetInstance().GetLang( "UI_TECHNOLOGY_CD_1" );
				_msg = _msg.Replace( "{2}", _curItemName );
				_msg = _msg.Replace( "{4}", _curItemName );
				_msg = _msg.Replace( "{1}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{3}", _costPoint.ToString() ).Replace( "{5}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else if( _curItemPoint > 0 ) {
				_msg = GameDataManager.GetInstance().GetLang( "UI_TECHNOLOGY_CD_2" );
				_msg = _msg.Replace( "{2}", _curItemName );
				_msg = _msg.Replace( "{4}", _curItemName );
				_msg = _msg.Replace( "{1}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{3}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{5}", (_costPoint - _curItemPoint).ToString() ).Replace( "{6}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else {
				// With no items, the text is the cost number followed by the localized gold text,
				// like CheckTaxRecive, not a placeholder template.
				_msg = _costPoint + GameDataManager.GetInstance().GetLang("UI_LEFTMSG_GLOD").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			}
		}

		// 오브졝트 릴리즈.
		wList = null;
	}


	/// <summary>
	/// 체크 _ 강화 대기 시간 단축
	/// 대기 시간이 없으면 이팩트 팝업 처리
	/// </summary>
	public void CheckStrengthTimeAcc()
	{
		// Same pattern as CheckTechTimeAcc, using list 5, item 1004 and the
		// ReinforcementWaittingTimePoint rate.
		List<VoUdWaittingTime> wList =  UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList( 5 );
		
		if( wList.Count > 0 ) 
		{
			List<VoUdItem> items = UserDataManager.GetInstance().Item.GetItemType( 1 );
			
			_curItemPoint = 0;
			foreach( VoUdItem item in items ) {
				if( item.EItemID == 1004 ) {
					_curItemPoint = item.Count;
					VoGdNormalItem normalItem = GameDataManager.GetInstance().GetNormalItemData( item.EItemID );
					_curItemName = GameDataManager.GetInstance().GetLang( normalItem.Name );
				}
			}
			items = null;
			
			_curOwnerWaittingId = wList[0].OwnerWaittingTimeID;
			_costPoint = ( int )(GameDataManager.GetInstance().GetWorldConfig().ReinforcementWaittingTimePoint * (wList[0].RemainTime / 60));
			// 올림 처리
			++_costPoint;
			
			_curPoint = UserDataManager.GetInstance().Player.GetPoint();
			_title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_CD" ); // 부분 시간 단축
			
			// 이벤트, 사은품, 부스트 아이템 확인.
			if( _curItemPoint >= _costPoint ) {
				_msg = GameDataManager.GetInstance().GetLang( "UI_EQUIPSTRENGTH_EQUIPTYPE_CD_1" );
				_msg = _msg.Replace( "{2}", _curItemName );
				_msg = _msg.Replace( "{4}", _curItemName );
				_msg = _msg.Replace( "{1}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{3}", _costPoint.ToString() ).Replace( "{5}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else if( _curItemPoint > 0 ) {
				_msg = GameDataManager.GetInstance().GetLang( "UI_EQUIPSTRENGTH_EQUIPTYPE_CD_2" );
				_msg = _msg.Replace( "{2}", _curItemName );
				_msg = _msg.Replace( "{4}", _curItemName );
				_msg = _msg.Replace( "{1}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{3}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{5}", (_costPoint - _curItemPoint).ToString() ).Replace( "{6}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else {
				_msg = GameDataManager.GetInstance().GetLang( "UI_EQUIPSTRENGTH_MSGBOX_CLEAR_CD" );
				_msg = _msg.Replace( "{1}", _costPoint.ToString() ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			}
		}
		wList = null;
	}

    /// <summary>
    /// Refund coins for downgrading a part item; -1 means no refund applies.
    /// </summary>
    public int GetDownGradeRefundCoin(VoUdItem obj, bool isInit)
    {
        if (obj == null)
            return -1;

        // Level 1 or lower has nothing to refund, so it returns -1 just like a null item.
        if (obj.GetLevel() <= 1)
            return -1;

        VoGdPartsItem partItem = GameDataManager.GetInstance().GetPartItemData(obj.EItemID);
		if (isInit == false)
		{
			// Single-step refund for the level below the current one: ReinforcementPN(level - 1)
			// times the part-type/grade factor times PartsDownGradeRate, cut to an int.
			int reinforcementPN = GameDataManager.GetInstance().GetReinforcementPN(obj.GetLevel() - 1);
			int reinforcemetPN = GameDataManager.GetInstance().GetEPartsTypeReinforcemetPN(partItem.EPartsTypeID, partItem.EGradeID);
			return (int)(reinforcementPN * reinforcemetPN * GameDataManager.GetInstance().GetWorldConfig().PartsDownGradeRate);
		}else{

			int level = obj.GetLevel();
			int upgradeCost = 0;
			// Full reset adds the one-step refund for each level below the current one: from level
			// 4 it adds the terms for levels 3, 2 and 1. Each term is cut to an int before it is
			// added.
			while (1 < level)
			{
				level -= 1;
                int reinforcementPN = GameDataManager.GetInstance().GetReinforcementPN(level);
                int reinforcemetPN = GameDataManager.GetInstance().GetEPartsTypeReinforcemetPN(partItem.EPartsTypeID, partItem.EGradeID);
                int price = (int)(reinforcementPN * reinforcemetPN * GameDataManager.GetInstance().GetWorldConfig().PartsDownGradeRate);
				upgradeCost += price;
			}
			return upgradeCost;
		}
    }

	/// <summary>
	/// 체크 _ 창고 아이템 갯수 체크
	/// </summary>
	/// <returns>The cur storage item count.</returns>
	public int GetCurStorageItemCount()
	{
		// Returns 0 whatever the storage holds.
		return 0;
	}

	/// <summary>
	/// 병사 훈련 가기 ( 캠프건설 체크 )
	/// </summary>
	private void BuySolder()
	{
		// Soldier training needs building 13 to have at least level 1; otherwise an error popup is
		// shown and nothing else opens.
		int campLv = UserDataManager.GetInstance().Building.GetBuildingLevel(13);
		if (campLv <= 0)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().STR_ERROR_290004, string.Empty, null );
			return;
		}
		// The small popup is closed before the soldier popup opens.
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
		PopupEventDispatcher.GetInstance().OpenSolderPopupAction();
	}

	private void goBfTab()
	{
	}


	/// <summary>
	/// 대기 시간 체크
	/// </summary>
	/// <param name="bt">Battle : 1, 읍수탈 : 2,  맹세부족 : 3,  연구특산 : 4, 채광특산 : 5</param>
	/// <param name="btIdx">Battle : idx, 읍수탈 : idx,  맹세부족 : idx,  연구특산 : 특산idx, 채광특산 : 특산idx</param>
	public void CheckBattleTimeAcc( int bt, double btIdx, VNpc vgbb = null )
	{
		// 전투시 필요 조건 체크.
		bool isBattle = IsCheckCanDoBattle();
		// Covers two failures: the formation has no hero (IsNoBFHero) or the player has no
		// soldiers, which is offered the BuySolder route.
		if (isBattle == false) 
		{
			if (IsNoBFHero == true)
			{
				// 편대가 비었다고 알림.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().STR_ERROR_BF_NOHERO, string.Empty, null );
				// Cleared here so a stale flag does not change the message on a later call.
				IsNoBFHero = false;
			}else{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, GameDataManager.GetInstance().STR_ERROR_340203, string.Empty, BuySolder );
			}
			return;
		}

		// A running battle timer in list 7 with IsWait == 1 takes priority: the player is offered
		// a speed-up instead of a new battle.
		List<VoUdWaittingTime> waittingBattleList = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList( 7 );
		
		bool isWBattle = false;
		if( waittingBattleList.Count > 0 && waittingBattleList[0].IsWait == 1) {
			isWBattle = true;
		}

		if( isWBattle ) {
			CheckBattleWattingTime( waittingBattleList[0] );
			return;
		}

		// 버프 체크.
		char buffChar = UserDataManager.GetInstance().Player.GetGameBuff()[bt];


		// The buff string is indexed by bt, so bt must be within its length. A '1' there lets the
		// battle go ahead even with no military command left; otherwise a count of 0 or less leads
		// to BuyMC.
		if(UserDataManager.GetInstance().Player.GetMilitaryCommand() <= 0 && buffChar != '1')
		{
			BuyMC();
			return;
		}


		// For bt 0, btIdx -1 and -2 are forced-attack prompts that need vgbb to be non-null; any
		// other btIdx starts or refuses a normal battle.
		if( bt == 0 ) { //읍 습격.
			////////// 보스 러시
			if (btIdx == -1)
			{
				_msg = GameDataManager.GetInstance().GetLang( "UI_MSGBOX_NPC_STORM_NEED_MONEY" );

				// The forced-attack price grows with use: the spend row is today's forced battle
				// count + 1.
				Model.GameData.vo.VoGdSpendTable tVo = GameDataManager.GetInstance().GetSpendData( UserDataManager.GetInstance().Player.GetDayForceBattleCount() + 1 );
				_curPoint = UserDataManager.GetInstance().Player.GetPoint();		// 현재 골드 량
				// Saved for this prompt; fcAtk itself reads the army index from the player's
				// battle data.
				_armyIdx = vgbb.GameArmyInfo.idx;

				_costPoint = tVo.ForceAttackPoint;
				
				_msg = _msg.Replace( "{1}", _costPoint.ToString() ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, fcAtk);


			}else if( btIdx == -2 ) {
				_msg = GameDataManager.GetInstance().GetLang( "UI_MSGBOX_NPC_STORM_NEED_MONEY" );
				
				_curPoint = UserDataManager.GetInstance().Player.GetPoint();		// 현재 골드 량
				_armyIdx = vgbb.GameArmyInfo.idx;
				
				// Here the price row comes from this army's own forced-attack count + 1 instead of
				// the daily count.
				Model.GameData.vo.VoGdSpendTable tVo = GameDataManager.GetInstance().GetSpendData( (int)UserDataManager.GetInstance().BattleInfo.GetCaptainArmyForceAttackCount()[_armyIdx] + 1 );
				_costPoint = tVo.ForceAttackPoint;
				
				_msg = _msg.Replace( "{1}", _costPoint.ToString() ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, fcAtk);
			}

			else if( btIdx > 0 || vgbb.UserArmyInfo.GetIsClear() == 0 ) {

				// A normal battle clears the forced flag before the request; fcAtk sets it to
				// true.
				UIEventDispatcher.GetInstance().singleBattleChk = false;
				
				// 터치한 부대의 정보를 가져온다.  
				int armyIdx = UserDataManager.GetInstance().Player.GetPlayBattleEArmyData().GetBaseArmyData().idx;
				
				// The army index comes from the player's current battle army data, not from btIdx.
				SMSendManager.GetInstance().RequestSingleBattleStart( armyIdx,UIEventDispatcher.GetInstance().singleBattleChk );
			} else {

				//240307=#GL% #GL% 후에 다시 도전할 수 있습니다.
				string reMainTime = Util.CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetRemainArmyRenewal(), "ERROR_240307_GL");
				// The army is already cleared and btIdx is not positive, so only the time until
				// army renewal is shown.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, reMainTime, string.Empty, null );

			}
		} else if( bt == 1 ) { //농장탈취
			// bt values 1 to 4 send btIdx straight to their occupation or attack request, with no
			// cost prompt; other values do nothing.
			SMSendManager.GetInstance().SendResourceProduct.CsFarmOccupation( btIdx );
		} else if( bt == 2 ) { //영역탈취
			SMSendManager.GetInstance().RequestAreaAttack( btIdx );
		} else if( bt == 3 ) { // 광산투쟁
			SMSendManager.GetInstance().SendResourceProduct.CsMineOccupation( btIdx );
		} else if( bt == 4 ) {	// 영지 투쟁
			SMSendManager.GetInstance().RequestAreaOccupation( btIdx );
		}
	}
	
	
	public void BuyMC()
	{
		// VIPLevel holds the VIP row's MaxBuyMilitaryCommand and _buyMCcost holds the number of
		// purchases made so far.
		int VIPLevel = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID()).MaxBuyMilitaryCommand;
		int _buyMCcost = UserDataManager.GetInstance().Player.GetMCBuyCount();
		// A limit of 0 or less means the VIP level cannot buy at all, which leads to ERROR_240001.
		if (VIPLevel > 0)
		{
			
			// Buying is allowed while purchases made are below the limit: limit 5 with 4 purchases
			// proceeds, 5 purchases shows the limit message.
			if (VIPLevel > _buyMCcost)
			{
				
				_msg = GameDataManager.GetInstance().GetLang("UI_BUY_ORDER_COMFIRM");
				// The price row is the number of purchases + 1.
				Model.GameData.vo.VoGdSpendTable tVo =  GameDataManager.GetInstance().GetSpendData(_buyMCcost + 1);
				_costPoint = tVo.MilitaryCommandGold;
				_msg = _msg.Replace("{1}", _costPoint.ToString()).Replace("{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
				
				_curPoint = UserDataManager.GetInstance().Player.GetPoint();
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, mcBuy);
			}
			else
			{
				// This local _msg hides the field, so the shared _msg keeps its earlier text.
				string _msg = GameDataManager.GetInstance().GetLang("UI_BUY_ORDER_COMFIRM2");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, _msg, string.Empty, null);
			}
		}
		else
		{
			string _msg = GameDataManager.GetInstance().GetLang("ERROR_240001");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, _msg, string.Empty, null);
		}
	}

	private void WaitingTimeAcc()
	{
		// Items and gold are pooled: 3 items plus 2 gold against a cost of 7 gives 5 < 7, which
		// shows the shortage prompt.
		if( (_curItemPoint + _curPoint) >= _costPoint ) {
			SMSendManager.GetInstance().RequestWaittingTimeInit( _curOwnerWaittingId );
		} else {
			// 골드 없다고 띄운다.
			_msg = GameDataManager.GetInstance().GetLang( "ERROR_130204" );
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, buyGold );
		}
	}

	private void buyGold()
	{
		// Every gold-shortage prompt uses this as its OK action and opens large popup 36.
		PopupEventDispatcher.GetInstance().OpenLargePopAction( 36 );
	}

	private void mcBuy()
	{
		// Compares the gold and price saved in BuyMC before requesting the purchase.
		if( _curPoint >= _costPoint ) {
			
			
			SMSendManager.GetInstance().RequestBuyMilitaryCommand();
		} else {
			// 골드 없다고 띄운다.
			_msg = GameDataManager.GetInstance().GetLang( "ERROR_130204" );
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, buyGold );
		}
	}

	private void fcAtk()
	{	
		if( _curPoint >= _costPoint ) {


			// Marks the next battle request as a paid forced attack.
			UIEventDispatcher.GetInstance().singleBattleChk = true;
			
			// 터치한 부대의 정보를 가져온다.  
			int armyIdx = UserDataManager.GetInstance().Player.GetPlayBattleEArmyData().GetBaseArmyData().idx;
			
			// 차단로직 : 전투한 index 가 있으면 강제 공격전투임(0이면 일반).
			if( UserDataManager.GetInstance().BattleInfo.GetCaptainArmyForceAttackCount()[armyIdx] != null ) {
				// isForceAttack is set only when this army already has a forced-attack count entry
				// and GetBattleNpcClear returns 1.
				if( UserDataManager.GetInstance().BattleInfo.GetBattleNpcClear( armyIdx ) == 1 ) { // 차단로직 : 클리어 하지 않았을 경우만 강제 공격전투임(0이면 일반).
					UserDataManager.GetInstance().BattleInfo.isForceAttack = true;
				}
			}
			SMSendManager.GetInstance().RequestSingleBattleStart( armyIdx,UIEventDispatcher.GetInstance().singleBattleChk );
		} else {
			// 골드 없다고 띄운다.
			_msg = GameDataManager.GetInstance().GetLang( "ERROR_130204" );
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, string.Empty, buyGold );
		}
	}



	/// <summary>
	/// 전투 가능 여부 판단. ( Battle, lackInfoSold, )
	/// </summary>
	/// <returns><c>ture</c>, if check can do battle was ised, <c>false</c> otherwise.</returns>
	public bool IsCheckCanDoBattle()
	{
		// Below level 15 every battle is allowed, without the soldier and formation checks.
		if (UserDataManager.GetInstance().Player.GetLevel() < 15) //튜토리얼중 15레벨 까지는 무조건 가능
		{
			return true;
		}

		int iSoldierCount = UserDataManager.GetInstance().Player.GetSoldierCount();

		// check isolate!!
		if (iSoldierCount == 0) 
		{
			// No soldiers returns false with IsNoBFHero untouched, so CheckBattleTimeAcc shows the
			// buy-soldier prompt.
			return false;
		}

		IsNoBFHero = false;
		VoUdBattleFormation battleFormation = null;

		// With no selected formation, the battle is allowed.
		battleFormation = UserDataManager.GetInstance().GetSelectedBFormation();
		if( battleFormation == null ) {
			return true;
		}

		List<double> listBFormationHeros = battleFormation.ListHero;
		int count = 0;
		// Only ids greater than 0 count as heroes, so a formation of all zero or negative ids is
		// treated as empty.
		foreach (double id in listBFormationHeros)
		{
			if (id > 0)
			{
				++count;
			}
		}

		if (count == 0) 
		{
			// Tells CheckBattleTimeAcc to show the empty-formation message instead of the soldier
			// prompt.
			IsNoBFHero = true;
			return false;
		}
		return true;
	}

	public void CheckBattleWattingTime(VoUdWaittingTime wbTimeList)
	{
		// 콤마 칸 없애는 방식 수정.
		
			List<VoUdItem> items = UserDataManager.GetInstance().Item.GetItemType( 1 );
			
			// Same item-then-gold pricing as the other timers, using item 1001 and
			// BattleWaittingTimePoint; the argument must not be null.
			_curItemPoint = 0;
			foreach( VoUdItem item in items ) {
				if( item.EItemID == 1001 ) {
					_curItemPoint = item.Count;
					VoGdNormalItem tt = GameDataManager.GetInstance().GetNormalItemData( item.EItemID );
					_curItemName = GameDataManager.GetInstance().GetLang( tt.Name );
				}
			}
			items = null;
			
			_curOwnerWaittingId = wbTimeList.OwnerWaittingTimeID;
			_costPoint = ( int )(GameDataManager.GetInstance().GetWorldConfig().BattleWaittingTimePoint * (wbTimeList.RemainTime / 60));
			// 올림 처리
			++_costPoint;
			
			_curPoint = UserDataManager.GetInstance().Player.GetPoint();
			_title = GameDataManager.GetInstance().GetLang( "UI_LEFTMSG_TIPS_CD" ); // 부분 시간 단축
			
			// 이벤트, 사은품, 부스트 아이템 확인.
			if( _curItemPoint >= _costPoint ) {
				// This template numbers its placeholders differently from the others: {1} item
				// name, {2} item count, {3} cost, {4} formatted gold.
				_msg = GameDataManager.GetInstance().GetLang( "UI_SPEED_BATTLEGOLD" );
				_msg = _msg.Replace( "{1}", _curItemName );
				_msg = _msg.Replace( "{2}", _curItemPoint.ToString() );
				_msg = _msg.Replace( "{3}", _costPoint.ToString() );
				_msg = _msg.Replace( "{4}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else if( _curItemPoint > 0 ) {
				_msg = GameDataManager.GetInstance().GetLang( "UI_SPEED_BATTLEGOLD2" );
				_msg = _msg.Replace( "{1}", _curItemName );
				_msg = _msg.Replace( "{2}", _curItemPoint.ToString() );
				// In the partial case {3} shows the gold still owed, e.g. cost 7 with 3 items
				// gives 4.
				_msg = _msg.Replace("{3}", (_costPoint - _curItemPoint).ToString()).Replace("{4}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			} else {
				// No items, so only the full cost in {1} and the formatted gold in {2} are filled
				// in.
				_msg = GameDataManager.GetInstance().GetLang( "UI_SPEED_BATTLEGOLD3" );
				_msg = _msg.Replace( "{1}", _costPoint.ToString() ).Replace( "{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK_CANCEL, _msg, _title, WaitingTimeAcc );
			}

	}
}
