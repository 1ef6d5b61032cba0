/*
 * Acts as one shared hub through which game code announces server results and client-side changes
 * to whatever listeners care about them. Each notification is a pair: a public event that
 * listeners join with += and leave with -=, and a public method ending in Action that raises it
 * once it has checked that a listener exists. C# lets only the declaring class invoke an event, so
 * outside code must go through the Action method to raise one. Raisers and listeners must reach
 * the same object through GetInstance, which builds it on first use and keeps it in a static
 * field. Arguments pass through unchanged, and beyond the handler lists and that field the class
 * keeps no state.
 */
using Sfs2X.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace EventDispatcher
{
    /// <summary>
    /// No constructor is declared, so the compiler supplies a public parameterless one. An object
    /// built with new instead of GetInstance starts with empty handler lists of its own, so raising
    /// an event on it reaches none of the listeners registered on the shared instance.
    /// </summary>
    public class NetworkEventDispatcher
    {
        /// <summary>
        /// Starts null and is filled by the first GetInstance call. Nothing in this class clears
        /// it, so every handler added to the shared instance stays registered until it is removed
        /// with -=. The object behind each subscribed method stays reachable through that handler,
        /// and it keeps being called after its owner stops caring.
        /// </summary>
        private static NetworkEventDispatcher _instance = null;

        //유저 재화 갯수 갱신시 발송

        //코인 현재량
        public delegate void UpdateCoinEventDelegate(int val);
        /// <summary>
        /// UpdateCoinUpdateAction raises this with exactly the int it was given. For example,
        /// UpdateCoinUpdateAction(1200) hands 1200 to each handler in the order they subscribed.
        /// There is no range check, so zero or negative amounts reach handlers as given.
        /// </summary>
        public event UpdateCoinEventDelegate UpdateCoinUpdateEvent;

        //코인 최대량
        public delegate void UpdateMaxCoinEventDelegate();
        /// <summary>
        /// Carries no value. A handler that needs the new maximum has to fetch it itself after it
        /// is notified, because nothing travels with the call.
        /// </summary>
        public event UpdateMaxCoinEventDelegate UpdateMaxCoinUpdateEvent;

        //식량 현재량
        public delegate void UpdateFoodEventDelegate(int val);
        /// <summary>
        /// Food follows the coin pattern. The current amount travels as the int argument of
        /// UpdateFoodUpdateAction, while the maximum is announced separately through
        /// UpdateMaxFoodUpdateAction with no argument.
        /// </summary>
        public event UpdateFoodEventDelegate UpdateFoodUpdateEvent;

        //식량 최대량
        public delegate void UpdateMaxFoodEventDelegate();
        public event UpdateMaxFoodEventDelegate UpdateMaxFoodUpdateEvent;


        //유저 레벨 갯수 갱신시 발송
        public delegate void UpdateUserLevelEventDelegate(int val);
        /// <summary>
        /// UpdateUserLevelAction forwards its int unchanged, so any ordering or bounds on levels
        /// must be enforced by whoever calls it.
        /// </summary>
        public event UpdateUserLevelEventDelegate UpdateUserLevelEvent;

        //유저 포인트 갯수 갱신시 발송
        public delegate void UpdatePointEventDelegate(int val);
        /// <summary>
        /// A separate handler list from the level event even though the delegate shape is the same.
        /// A listener that needs both must subscribe to each one.
        /// </summary>
        public event UpdatePointEventDelegate UpdatePointEvent;

        //유저 버프정보 갱신시 발송
        public delegate void UpdateGameBuffEventDelegate();
        /// <summary>
        /// Parameterless. Handlers re-read buff data themselves, because the dispatcher neither
        /// stores nor passes it.
        /// </summary>
        public event UpdateGameBuffEventDelegate UpdateGameBuffEvent;

        //병사 현재량
        public delegate void UpdateSolderEventDelegate(int val);
        /// <summary>
        /// Soldier counts are split like coin and food. UpdateSolderAction passes the current
        /// count, and UpdateMaxSolderAction announces only that the maximum changed.
        /// </summary>
        public event UpdateSolderEventDelegate UpdateSolderEvent;

        //병사 최대량
        public delegate void UpdateMaxSolderEventDelegate();
        public event UpdateMaxSolderEventDelegate UpdateMaxSolderEvent;

        //공적 갱신시 발송
        public delegate void UpdateCommendEventDelegate(int val);
        public event UpdateCommendEventDelegate UpdateCommendEvent;

        //공적 갱신시 발송
        public delegate void UpdatePubliclyEventDelegate(int val);
        /// <summary>
        /// Shares its int signature with UpdateCommendEvent but keeps its own handler list. Only
        /// UpdatePubliclyAction raises it, so listeners on one of the two never hear the other.
        /// </summary>
        public event UpdatePubliclyEventDelegate UpdatePubliclyEvent;

        //건설 가능 최대 Count 갱신시 발송
        public delegate void UpdateMaxDevelopBuildingCountEventDelegate();
        /// <summary>
        /// Parameterless like the other maximum-changed notices. Listeners read the new building
        /// limit on their own.
        /// </summary>
        public event UpdateMaxDevelopBuildingCountEventDelegate UpdateMaxDevelopBuildingCountEvent;

        //세금 정보 갱신시 발송
        public delegate void UpdateReciveTaxEventDelegate();
        /// <summary>
        /// The three tax notifications each have their own Action method, and raising one never
        /// raises the others. Any order among them, such as data arriving before the result popup,
        /// is set entirely by the callers and not by this class.
        /// </summary>
        public event UpdateReciveTaxEventDelegate UpdateReciveTaxEvent;

        //세금정보 받아옴
        public delegate void ReciveTaxDataComplateDelegate();
        public event ReciveTaxDataComplateDelegate ReciveTaxDataComplateEvent;

        //세금 수령 연출 스킵 후 팝업 출력하기위해
        //세금 이벤트 연출 종료시
        public delegate void TaxEventResultDelegate();
        public event TaxEventResultDelegate TaxEventResultEvent;


        //로딩 스크린 열기
        public delegate void LoadingOpenDelegate();
        /// <summary>
        /// Open, close and next-step are independent events. The dispatcher does not track whether
        /// the loading screen is showing, so calling LoadingCloseAction without an earlier
        /// LoadingOpenAction still reaches every close handler.
        /// </summary>
        public event LoadingOpenDelegate LoadingOpenEvent;
        //로딩 스크린 닫기
        public delegate void LoadingCloseDelegate();
        public event LoadingCloseDelegate LoadingCloseEvent;
        //로딩 스크린 내용 갱신
        public delegate void LoadingNextProcDelegate();
        public event LoadingNextProcDelegate LoadingNextProcEvent;

        //영웅훈련 수신
        public delegate void ScHeroTrainingStartReciveDelegate();
        /// <summary>
        /// The hero-training notices below carry no data. Each has exactly one raiser, named after
        /// it with Action in place of Event, and handlers read the new training state themselves.
        /// </summary>
        public event ScHeroTrainingStartReciveDelegate ScHeroTrainingStartEvent;
        //영웅훈련종료 수신
        public delegate void ScHeroTrainingEndReciveDelegate();
        public event ScHeroTrainingEndReciveDelegate ScHeroTrainingEndEvent;
        //영웅훈련타입 수신
        public delegate void ScHeroTrainingTypeReciveDelegate();
        public event ScHeroTrainingTypeReciveDelegate ScHeroTrainingTypeEvent;
        //영웅 경험치 갯수 수신
        public delegate void ScHeroAddExpReciveDelegate();
        public event ScHeroAddExpReciveDelegate ScHeroAddExpEvent;
        //보유 영웅 목록 수신
        public delegate void ScHeroListReciveDelegate();
        public event ScHeroListReciveDelegate ScHeroListEvent;
        //훈련종료 항목 팝업 컨트롤러에 전송.
        public delegate void HeroTrainingComplateDelegate(double ownerheroid);
        /// <summary>
        /// Unlike the Sc-prefixed training events, this one carries the hero id as a double. It is
        /// raised by HeroTrainingComplateAction, not by ScHeroTrainingEndAction, so handlers of
        /// ScHeroTrainingEndEvent do not receive it.
        /// </summary>
        public event HeroTrainingComplateDelegate HeroTrainingEndEvent;
        //훈련슬롯 추가 수신
        public delegate void ScAddTrainingSlotDelegate();
        public event ScAddTrainingSlotDelegate ScAddTrainingSlotEvent;

        //영웅채용
        public delegate void ScHeroRecruitDelegate();
        public event ScHeroRecruitDelegate ScHeroRecruitEvent;
        //영웅 해고
        public delegate void ScHeroFireDelegate();
        public event ScHeroFireDelegate ScHeroFireEvent;
        //영웅 해고 여부 체크
        public delegate void ScHeroCheckDelegate();
        public event ScHeroFireDelegate ScHeroCheckEvent;

        //연구소 정보 수신
        public delegate void ScResearchInfoDelegate();
        /// <summary>
        /// The research and formation events are all parameterless. A listener learns only that the
        /// matching server reply arrived and must pull the details itself.
        /// </summary>
        public event ScResearchInfoDelegate ScResearchInfoEvent;
        //연구소 업그레이드
        public delegate void ScResearchUpgradeDelegate();
        public event ScResearchUpgradeDelegate ScResearchUpgradeEvent;

        //편성 정보 수신
        public delegate void ScFormationInfoDelegate();
        public event ScFormationInfoDelegate ScFormationInfoEvent;
        //캐릭터 배치 편성
        public delegate void ScFormationArrangeDelegate();
        public event ScFormationArrangeDelegate ScFormationArrangeEvent;
        //편성 변경
        public delegate void ScFormationSelectDelegate();
        public event ScFormationSelectDelegate ScFormationSelectEvent;

        //아이템 목록
        public delegate void ScItemListDelegate();
        /// <summary>
        /// The item events from here through the inventory-slot event carry no payload. Several may
        /// fire in a row, for example a list refresh after an equip, and every handler runs once
        /// per raise, so handlers should tolerate repeated refreshes.
        /// </summary>
        public event ScItemListDelegate ScItemListEvent;
        //아이템 장착
        public delegate void ScItemEquipDelegate();
        public event ScItemEquipDelegate ScItemEquipEvent;
        //아이템 제작대기 추가
        public delegate void ScItemAddDismountDelegate();
        public event ScItemAddDismountDelegate ScItemAddDismountEvent;
        //아이템 해체
        public delegate void ScItemDismountDelegate();
        public event ScItemDismountDelegate ScItemDismountEvent;
        //특성 재설정
        public delegate void ScResetStatDelegate();
        public event ScResetStatDelegate ScResetStatEvent;
        //특성 바꾸기
        public delegate void ScChangeStatDelegate();
        public event ScChangeStatDelegate ScChangeStatEvent;
        //장비 업그레이드
        public delegate void ScItemUpgradeDelegate();
        public event ScItemUpgradeDelegate ScItemUpgradeEvent;
        //장비 다운그레이드
        public delegate void ScItemDowngradeDelegate();
        public event ScItemDowngradeDelegate ScItemDowngradeEvent;
        //시간아이템 사용
        public delegate void ScWaittingTimeInitDelegate();
        public event ScWaittingTimeInitDelegate ScWaittingTimeInitEvent;
        //영웅 재교육
        public delegate void ScHeroRebirthDelegate();
        public event ScHeroRebirthDelegate ScHeroRebirthEvent;
        //보물상자 열기
        public delegate void ScTreasureBoxOpenDelegate();
        public event ScTreasureBoxOpenDelegate ScTreasureBoxOpenEvent;
        // 아이템 등록
        public delegate void ScItemRegisterDelegate();
        public event ScItemRegisterDelegate ScItemRegisterEvent;

        // 아이템 판매
        public delegate void ScItemSellDelegate();
        public event ScItemSellDelegate ScItemSellEvent;

        // 아이템 슬롯 증가
        public delegate void ScIncreaseInventorySlotDelegate();
        public event ScIncreaseInventorySlotDelegate ScIncreaseInventorySlotEvent;

        // 증설정보
        public delegate void ScReinforcementInfoDelegate();
        public event ScReinforcementInfoDelegate ScReinforcementInfoEvent;
        
        // 장비중인 물건
        public delegate void ScEquipItemListDelegate();
        public event ScEquipItemListDelegate ScEquipItemListEvent;

        // 전투지역 정보
        public delegate void ScBattleAreaInfoDelegate();
        /// <summary>
        /// Parameterless, unlike the battle-count event that follows, which delivers its value
        /// directly.
        /// </summary>
        public event ScBattleAreaInfoDelegate ScBattleAreaInfoEvent;

        // 전투횟수 변동
        public delegate void ScBattleCountDelegate(int cnt);
        /// <summary>
        /// ScBattleCountAction forwards cnt exactly as given. A call with 0 still notifies every
        /// handler, and the value is never checked.
        /// </summary>
        public event ScBattleCountDelegate ScBattleCountEvent;

        // 게스트 가입
        public delegate void ScGuestRoomJoinDelegate();
        public event ScGuestRoomJoinDelegate ScGuestRoomJoinEvent;

        // 게임가입
        public delegate void ScGameRoomJoinDelegate(Room room);
        /// <summary>
        /// Carries the Room entity type imported from Sfs2X.Entities as the caller passes it. A
        /// null room is forwarded without any check.
        /// </summary>
        public event ScGameRoomJoinDelegate ScGameRoomJoinEvent;

        // 방 입장
        public delegate void ScJoinUserDelegate(User player);
        /// <summary>
        /// The join and leave events each pass a User object from the same library. They use
        /// separate handler lists, so a listener tracking room members needs both subscriptions.
        /// </summary>
        public event ScJoinUserDelegate ScJoinUserEvent;
        // 방 퇴장
        public delegate void ScLeaveUserDelegate(User player);
        public event ScLeaveUserDelegate ScLeaveUserEvent;
        // 게임시작
        public delegate void ScGameStartDelegate();
        public event ScGameStartDelegate ScGameStartEvent;
        // 방 퇴장
        public delegate void ScLeaveRoomDelegate();
        public event ScLeaveRoomDelegate ScLeaveRoomEvent;
        // 게스트 룸 가입
        public delegate void ScJoinGuestRoomDelegate();
        public event ScJoinGuestRoomDelegate ScJoinGuestRoomEvent;

        // 방 추가
        public delegate void ScAddRoomDelegate(double roomid); 
        /// <summary>
        /// Room ids travel as double here and in the user-count event. Comparisons against stored
        /// ids must use the same type to match.
        /// </summary>
        public event ScAddRoomDelegate ScAddRoomEvent;

        // 방 제거
        public delegate void ScRemoveGameRoomDelegate(double[] roomid); 
        /// <summary>
        /// Takes an array so several rooms can be reported in one call. The same array reference
        /// reaches each handler in turn, so a handler that writes into it changes what later
        /// handlers see.
        /// </summary>
        public event ScRemoveGameRoomDelegate ScRemoveGameRoomEvent;

        // 방인원 업데이트
        public delegate void ScUpdateUserCountDelegate(double roomid); 
        public event ScUpdateUserCountDelegate ScUpdateUserCountEvent;

        // 방인원 정보 갱신
        public delegate void ScUpdateRoomUserDelegate();
        public event ScUpdateRoomUserDelegate ScUpdateRoomUserEvent;

        // 게임 방 파괴
        public delegate void ScBreakUpGameRoomDelegate();
        public event ScBreakUpGameRoomDelegate ScBreakUpGameRoomEvent;

        // 게임 방 밴 발동
        public delegate void ScGameRoomBannedDelegate();
        public event ScGameRoomBannedDelegate ScGameRoomBannedEvent;


        // 캐쉬아이템 정보
        public delegate void ScCashItemListDelegate();
        public event ScCashItemListDelegate ScCashItemListEvent;

        // 아이템 구매 목록
        public delegate void ScItemBuyDelegate(Model.UserData.vo.VoUdItem obj);
        /// <summary>
        /// The item payload is passed straight through. Handlers get whatever object the caller
        /// supplied, including null.
        /// </summary>
        public event ScItemBuyDelegate ScItemBuyEvent;

        // 프로모션 받기
        public delegate void ScPromotioinInfoDelegate();
        public event ScPromotioinInfoDelegate ScPromotioinInfoEvent;
        
        // 캐쉬 구매 신청
        public delegate void ScReceivePayDelegate();
        public event ScReceivePayDelegate ScReceivePayEvent;

        // 기부
        public delegate void ScDonationDelegate();
        public event ScDonationDelegate ScDonationEvent;

        // 기부 남은 시간 갱신(매초) _ mainui > BuildingInfoDonation에 연결
        public delegate void UpdateDonationRemainTimeDelegate();
        /// <summary>
        /// Its raiser is spelled UpdateDonationRemaintTimeAction, so a search for this event's
        /// exact name will not find the method that raises it.
        /// </summary>
        public event UpdateDonationRemainTimeDelegate UpdateDonationRemainTimeEvent;

        // 기부하기 버튼 열기 _ ServerProtocol_Donation에서 발송
        public delegate void ResetDonationBtnDelegate();
        public event ResetDonationBtnDelegate ResetDonationBtnEvent;

        // 시장 - 농작물 구입
        public delegate void ScMarketBuyFoodDelegate();
        /// <summary>
        /// The market events are parameterless notices. Buying and selling food are separate lists,
        /// as are the two black-market events.
        /// </summary>
        public event ScMarketBuyFoodDelegate ScMarketBuyFoodEvent;

        // 시장 - 농작물 판매
        public delegate void ScMarketSellFoodDelegate();
        public event ScMarketSellFoodDelegate ScMarketSellFoodEvent;

        // 암시장 - 장비판매
        public delegate void ScMarketBlackDelegate();
        public event ScMarketBlackDelegate ScMarketBlackEvent;

        // 암시장 - 장비 판매
        public delegate void ScMarketBlackSellDelegate();
        public event ScMarketBlackSellDelegate ScMarketBlackSellEvent;

        // 시장 현황
        public delegate void ScMarketInfoDelegate();
        public event ScMarketInfoDelegate ScMarketInfoEvent;


        // 파견 정보
        public delegate void ScDispatchInfoDelegate();
        public event ScDispatchInfoDelegate ScDispatchInfoEvent;

        // 파견 시작
        public delegate void ScDispatchStartDelegate(Model.UserData.vo.VoUdItem obj);
        /// <summary>
        /// Carries the same item type as ScItemBuyEvent but has its own handler list. A buy
        /// listener does not hear dispatch starts.
        /// </summary>
        public event ScDispatchStartDelegate ScDispatchStartEvent;

        // 파견 수령
        public delegate void ScDispatchSellDelegate();
        public event ScDispatchSellDelegate ScDispatchSellEvent;

        // 파견 대기구간 초기화 및 추가
        public delegate void ScDispatchInitDelegate();
        public event ScDispatchInitDelegate ScDispatchInitEvent;

        // 농장정보 수신
        public delegate void ScFarmListDelegate();
        /// <summary>
        /// The farm and mine notices come in parallel pairs for list, occupation and give-up. Only
        /// the two info events at the end carry an object.
        /// </summary>
        public event ScFarmListDelegate ScFarmListEvent;

        // 광산정보 수신
        public delegate void ScMineListDelegate();
        public event ScMineListDelegate ScMineListEvent;

        // 농장 점유 수신
        public delegate void ScFarmOccupationDelegate();
        public event ScFarmOccupationDelegate ScFarmOccupationEvent;

        // 광산 점유 수신
        public delegate void ScMineOccupationDelegate();
        public event ScMineOccupationDelegate ScMineOccupationEvent;

        // 농장 방기 수신
        public delegate void ScFarmGiveUpDelegate();
        public event ScFarmGiveUpDelegate ScFarmGiveUpEvent;

        // 광산 방기 수신
        public delegate void ScMineGiveUpDelegate();
        public event ScMineGiveUpDelegate ScMineGiveUpEvent;

        // 광산 정보
        public delegate void ScMineInfoDelegate(VoUdMine obj);
        /// <summary>
        /// ScMineInfoAction forwards its VoUdMine argument unchanged. The farm counterpart below
        /// does the same with VoUdFarm.
        /// </summary>
        public event ScMineInfoDelegate ScMineInfoEvent;

        // 농장 정보
        public delegate void ScFarmInfoDelegate(VoUdFarm obj);
        public event ScFarmInfoDelegate ScFarmInfoEvent;


        // 지역 목록
        public delegate void ScAreaListDelegate();
        /// <summary>
        /// This event and the trade, occupation and city-list events below have no Event suffix.
        /// Subscribers must use these exact names, while their raisers still end in Action.
        /// </summary>
        public event ScAreaListDelegate ScAreaList;

        // 도시정보
        public delegate void ScAreaCityInforDelegate(Model.UserData.vo.VoUdOccupation data);
        public event ScAreaCityInforDelegate ScAreaCityInfor;

        // 발송 - 응답
        public delegate void ScTradeSendResultDelegate();
        public event ScTradeSendResultDelegate ScTradeSendResult;

        // 발송내용
        public delegate void ScTradeInforDelegate();
        public event ScTradeInforDelegate ScTradeInfor;

        // 발신취소
        public delegate void ScTradeSendCancelDelegate();
        public event ScTradeSendCancelDelegate ScTradeSendCancel;

        // 강제 거래
        public delegate void ScTradeForceTradeDelegate();
        public event ScTradeForceTradeDelegate ScTradeForceTrade;

        // 수신취소
        public delegate void ScTradeReceiveCancelDelegate();
        public event ScTradeReceiveCancelDelegate ScTradeReceiveCancel;

        // 수신 - 응답
        public delegate void ScTradeReciveAcceptDelegate(int coin, int dnt);
        /// <summary>
        /// Both values are int, so swapping coin and dnt at a call site compiles silently.
        /// ScTradeReciveAcceptAction passes them in the order received, and the send-accept event
        /// works the same way.
        /// </summary>
        public event ScTradeReciveAcceptDelegate ScTradeReciveAccept;

        // 수신
        public delegate void ScTradeReceiveDelegate();
        public event ScTradeReceiveDelegate ScTradeReceive;

        // 발신 - 응답
        public delegate void ScTradeSendAcceptDelegate(int coin, int dnt);
        public event ScTradeSendAcceptDelegate ScTradeSendAccept;

        // 수신거부
        public delegate void ScTradeReceiveRefuseDelegate();
        public event ScTradeReceiveRefuseDelegate ScTradeReceiveRefuse;

        // 발신거부
        public delegate void ScTradeSendRefuseDelegate();
        public event ScTradeSendRefuseDelegate ScTradeSendRefuse;

        // 도시 점령
        public delegate void ScOccupationInforDelegate();
        public event ScOccupationInforDelegate ScOccupation;

        // 도시 해방
        public delegate void ScOccupationLiberationDelegate();
        public event ScOccupationLiberationDelegate ScOccupationLiberation;

        // 도시 성벽 선택 보호
        public delegate void ScOccupationSelectProtectDelegate();
        public event ScOccupationSelectProtectDelegate ScOccupationSelectProtectEvent;

        // 도시 성벽 해제
        public delegate void ScOccupationReleaseProtectDelegate();
        public event ScOccupationReleaseProtectDelegate ScOccupationReleaseProtectEvent;

        // 도시상태 수신
        public delegate void ScCityListDelegate();
        public event ScCityListDelegate ScCityList;

        // 전투 다시보기 목록 수신
        public delegate void ScBattleReplayListDelegate(List<VoUdBattleReplayInfo> list);
        /// <summary>
        /// List&lt;T&gt; is a reference type, so every handler receives the same list object.
        /// Adding or removing entries in one handler changes what the handlers after it iterate.
        /// </summary>
        public event ScBattleReplayListDelegate ScBattleReplayListEvent;

        //채팅 수신
        public delegate void ScReceiveChatMsgDelegate(VoUdChatMsg obj);
        /// <summary>
        /// One chat-message object per raise. The dispatcher does not queue messages, so a listener
        /// that subscribes later misses any message already raised.
        /// </summary>
        public event ScReceiveChatMsgDelegate ScReceiveChatMsgEvent;

        //코인컨테이너 목록
        public delegate void ScMedalShopListDelegate();
        public event ScMedalShopListDelegate ScMedalShopListEvent;

        //코인 구매
        public delegate void ScBuyMedalShopItemDelegate();
        public event ScBuyMedalShopItemDelegate ScBuyMedalShopItemEvent;

        //공적품 구매
        public delegate void ScBuyColonyItemDelegate();
        public event ScBuyColonyItemDelegate ScBuyColonyItemEvent;

        //포인트 항목 목록
        public delegate void ScPointDataListDelegate();
        public event ScPointDataListDelegate ScPointDataListEvent;

        //포인트 항목 구매
        public delegate void ScBuyPointDelegate();
        public event ScBuyPointDelegate ScBuyPointEvent;

        //구매 포인트 합계(이목표시)
        public delegate void ScSumPointDelegate();
        public event ScSumPointDelegate ScSumPointEvent;


        //연합게임 정보 갱신
        public delegate void UpdateEPlayerTitleIDDelegate();
        public event UpdateEPlayerTitleIDDelegate UpdateEPlayerTitleIDEvent;

        //항구입장 수신
        public delegate void ScHarborEnterDelegate();
        public event ScHarborEnterDelegate ScHarborEnterEvent;

        //항구퇴장 수신
        public delegate void ScHarborLeaveDelegate();
        public event ScHarborLeaveDelegate ScHarborLeaveEvent;

        //항구버프 수신
        public delegate void ScHarborBuffDelegate(bool IsSuccessBuff);
        /// <summary>
        /// The bool tells handlers whether the buff succeeded. One event covers both outcomes, and
        /// each handler must branch on the flag.
        /// </summary>
        public event ScHarborBuffDelegate ScHarborBuffEvent;

        //항구버프 갱신 수신
        public delegate void ScHarborBuffUpdateDelegate();
        public event ScHarborBuffUpdateDelegate ScHarborBuffUpdateEvent;

        //항구전투 수신
        public delegate void ScHarborBattleStartDelegate();
        public event ScHarborBattleStartDelegate ScHarborBattleStartEvent;

        //항구 포인트 변경 수신
        public delegate void ScColonyPointUpdateDelegate();
        public event ScColonyPointUpdateDelegate ScColonyPointUpdateEvent;

        //빌링키 수신
        public delegate void ScBillingKeyDelegate(string key);
        /// <summary>
        /// The key string is forwarded unchanged, including null or empty values.
        /// </summary>
        public event ScBillingKeyDelegate ScBillingKeyEvent;


        //콜로세움 편성 수신
        public delegate void ScColosseumFormationInfoDelegate();
        public event ScColosseumFormationInfoDelegate ScColosseumFormationInfoEvent;

        //콜로세움 캐릭터 배치 수신
        public delegate void ScColosseumHeroArrangeDelegate();
        public event ScColosseumHeroArrangeDelegate ScColosseumHeroArrangeEvent;

        //콜로세움 편성 선택 수신
        public delegate void ScColosseumSelectFormationDelegate();
        public event ScColosseumSelectFormationDelegate ScColosseumSelectFormationEvent;

        //동계이벤트 종료
        public delegate void ScWinterEventCloseDelegate();
        public event ScWinterEventCloseDelegate ScWinterEventCloseEvent;


        //각성 영웅 정보
        public delegate void ScAwakeHeroInfoDelegate();
        public event ScAwakeHeroInfoDelegate ScAwakeHeroInfoEvent;

        //각성시도
        public delegate void ScAwakeningDelegate();
        public event ScAwakeningDelegate ScAwakeningEvent;

        //각성영웅 등록
        public delegate void ScAwakenHeroDelegate(bool _delete);
        /// <summary>
        /// The bool _delete is passed through as given. Handlers must branch on it, because the
        /// same event covers both values.
        /// </summary>
        public event ScAwakenHeroDelegate ScAwakenHeroEvent;

        //각성 이벤트 종료 패킷
        public delegate void ScAutmnBattleEventCloseDelegate();
        public event ScAutmnBattleEventCloseDelegate ScAutmnBattleEventCloseEvent;

        //병 정보
        public delegate void ScJarInfoDelegate();
        public event ScJarInfoDelegate ScJarInfoEvent;
        //병 열기
        public delegate void ScJarOpenDelegate();
        public event ScJarOpenDelegate ScJarOpenEvent;
        //병 보상 초기화
        public delegate void ScInitJarTableDelegate();
        public event ScInitJarTableDelegate ScInitJarTableEvent;
        // 아이템 변경
        public delegate void ScItemChangeDelegate();
        /// <summary>
        /// Raised by the method spelled ScitemChangeAction, with a lowercase i, not
        /// ScItemChangeAction.
        /// </summary>
        public event ScItemChangeDelegate ScItemChangeEvent;
        // 영웅 무기 변경
        public delegate void ScHeroEquipmentChangeDelegate();
        public event ScHeroEquipmentChangeDelegate ScHeroEquipmentChangeEvent;

        /// <summary>
        /// Lazily creates the shared dispatcher. The first call finds _instance null and builds it,
        /// and every later call returns that same object, so listeners added through one call are
        /// seen by raises made through any other.
        /// </summary>
        public static NetworkEventDispatcher GetInstance()
        {
            // Only the first call takes this branch. After that the stored object is reused and no
            // new handler lists are made.
            if (_instance == null)
            {
                _instance = new NetworkEventDispatcher();
            }

            // Returns the same reference every time, so caching the result in a field is the same
            // as calling GetInstance again.
            return _instance;
        }

        public void UpdateCoinUpdateAction(int val)
        {
            // Every Action method has this shape: test the event for null, then invoke it. An
            // event with no handlers is null in C#, and invoking null throws
            // NullReferenceException, so the test turns a raise nobody listens to into a silent
            // no-op.
            if(UpdateCoinUpdateEvent != null)
            {
                // Handlers run synchronously in subscription order before this method returns. If
                // one throws, the handlers after it are skipped and the exception reaches whoever
                // called UpdateCoinUpdateAction.
                UpdateCoinUpdateEvent(val);
            }
        }

        public void UpdateMaxCoinUpdateAction()
        {
            if (UpdateMaxCoinUpdateEvent != null)
            {
                UpdateMaxCoinUpdateEvent();
            }
        }

        /// <summary>
        /// UpdateFoodUpdateAction(0) still raises the event, so handlers receive zero as a real
        /// amount, not as a sign that no data arrived.
        /// </summary>
        public void UpdateFoodUpdateAction(int val)
        {
            if (UpdateFoodUpdateEvent != null)
            {
                UpdateFoodUpdateEvent(val);
            }
        }

        public void UpdateMaxFoodUpdateAction()
        {
            if (UpdateMaxFoodUpdateEvent != null)
            {
                UpdateMaxFoodUpdateEvent();
            }
        }

        public void UpdateUserLevelAction(int val)
        {
            if (UpdateUserLevelEvent != null)
            {
                UpdateUserLevelEvent(val);
            }
        }

        public void UpdatePointAction(int val)
        {
            if (UpdatePointEvent != null)
            {
                UpdatePointEvent(val);
            }
        }

        public void UpdateGameBuffAction()
        {
            if (UpdateGameBuffEvent != null)
            {
                UpdateGameBuffEvent();
            }
        }

        public void UpdateSolderAction(int val)
        {
            if (UpdateSolderEvent != null)
            {
                UpdateSolderEvent(val);
            }
        }

        public void UpdateMaxSolderAction()
        {
            if (UpdateMaxSolderEvent != null)
            {
                UpdateMaxSolderEvent();
            }
        }

        public void UpdateCommendAction(int val)
        {
            if (UpdateCommendEvent != null)
            {
                UpdateCommendEvent(val);
            }
        }

        /// <summary>
        /// Has the same shape as UpdateCommendAction. Calling the wrong one of the two compiles
        /// cleanly but notifies the other set of listeners.
        /// </summary>
        public void UpdatePubliclyAction(int val)
        {
            if (UpdatePubliclyEvent != null)
            {
                UpdatePubliclyEvent(val);
            }
        }
        public void UpdateMaxDevelopBuildingCountAction()
        {
            if (UpdateMaxDevelopBuildingCountEvent != null)
            {
                UpdateMaxDevelopBuildingCountEvent();
            }
        }

        public void UpdateReciveTaxAction()
        {
            if (UpdateReciveTaxEvent != null)
            {
                UpdateReciveTaxEvent();
            }
        }

        public void ReciveTaxDataComplateAction()
        {
            if (ReciveTaxDataComplateEvent != null)
            {
                ReciveTaxDataComplateEvent();
            }
        }

        public void TaxEventResultAction()
        {
            if(TaxEventResultEvent != null)
            {
                TaxEventResultEvent();
            }
        }

        /// <summary>
        /// The three loading raisers share no state. Calling LoadingOpenAction twice notifies open
        /// handlers twice, and any counting or guarding is left to the handlers.
        /// </summary>
        public void LoadingOpenAction()
        {
            if (LoadingOpenEvent != null)
            {
                LoadingOpenEvent();
            }
        }

        public void LoadingCloseAction()
        {
            if (LoadingCloseEvent != null)
            {
                LoadingCloseEvent();
            }
        }

        public void LoadingNextProcAction()
        {
            if (LoadingNextProcEvent != null)
            {
                LoadingNextProcEvent();
            }
        }

        public void ScHeroTrainingStartAction()
        {
            if (ScHeroTrainingStartEvent != null)
            {
                ScHeroTrainingStartEvent();
            }
        }

        public void ScHeroTrainingEndAction()
        {
            if (ScHeroTrainingEndEvent != null)
            {
                ScHeroTrainingEndEvent();
            }
        }

        public void ScHeroTrainingTypeAction()
        {
            if (ScHeroTrainingTypeEvent != null)
            {
                ScHeroTrainingTypeEvent();
            }
        }

        public void ScHeroAddExpAction()
        {
            if (ScHeroAddExpEvent != null)
            {
                ScHeroAddExpEvent();
            }
        }

        public void ScHeroListAction()
        {
            if (ScHeroListEvent != null)
            {
                ScHeroListEvent();
            }
        }

        /// <summary>
        /// The only raiser of HeroTrainingEndEvent. The ownerheroid value reaches each handler
        /// exactly as passed, with no lookup or validation.
        /// </summary>
        public void HeroTrainingComplateAction(double ownerheroid)
        {
            if (HeroTrainingEndEvent != null)
            {
                HeroTrainingEndEvent(ownerheroid);
            }
        }

        public void ScAddTrainingSlotAction()
        {
            if (ScAddTrainingSlotEvent != null)
            {
                ScAddTrainingSlotEvent();
            }
        }

        /// <summary>
        /// Recruit and fire are separate notices. A screen that lists heroes and must refresh on
        /// both has to subscribe to each event.
        /// </summary>
        public void ScHeroRecruitAction()
        {
            if (ScHeroRecruitEvent != null)
            {
                ScHeroRecruitEvent();
            }
        }

        public void ScHeroFireAction()
        {
            if (ScHeroFireEvent != null)
            {
                ScHeroFireEvent();
            }
        }
        public void ScHeroCheckAction()
        {
            if (ScHeroCheckEvent != null)
            {
                ScHeroCheckEvent();
            }
        }

        public void ScResearchInfoAction()
        {
            if (ScResearchInfoEvent != null)
            {
                ScResearchInfoEvent();
            }
        }

        public void ScResearchUpgradeAction()
        {
            if (ScResearchUpgradeEvent != null)
            {
                ScResearchUpgradeEvent();
            }
        }

        public void ScFormationInfoAction()
        {
            if (ScFormationInfoEvent != null)
            {
                ScFormationInfoEvent();
            }
        }

        public void ScFormationArrangeAction()
        {
            if (ScFormationArrangeEvent != null)
            {
                ScFormationArrangeEvent();
            }
        }
        public void ScFormationSelectAction()
        {
            if (ScFormationSelectEvent != null)
            {
                ScFormationSelectEvent();
            }
        }

        /// <summary>
        /// A raise here only notifies listeners. The item data must already be stored by the caller
        /// before this is called, because handlers get no payload to read it from.
        /// </summary>
        public void ScItemListAction()
        {
            if (ScItemListEvent != null)
            {
                ScItemListEvent();
            }
        }

        public void ScItemEquipAction()
        {
            if (ScItemEquipEvent != null)
            {
                ScItemEquipEvent();
            }
        }

        public void ScItemAddDismountAction()
        {
            if (ScItemAddDismountEvent != null)
            {
                ScItemAddDismountEvent();
            }
        }

        public void ScItemDismountAction()
        {
            if (ScItemDismountEvent != null)
            {
                ScItemDismountEvent();
            }
        }

        public void ScResetStatAction()
        {
            if (ScResetStatEvent != null)
            {
                ScResetStatEvent();
            }
        }

        public void ScChangeStatAction()
        {
            if (ScChangeStatEvent != null)
            {
                ScChangeStatEvent();
            }
        }

        public void ScItemUpgradeAction()
        {
            if (ScItemUpgradeEvent != null)
            {
                ScItemUpgradeEvent();
            }
        }

        public void ScItemDowngradeAction()
        {
            if (ScItemDowngradeEvent != null)
            {
                ScItemDowngradeEvent();
            }
        }

        public void ScWaittingTimeInitAction()
        {
            if (ScWaittingTimeInitEvent != null)
            {
                ScWaittingTimeInitEvent();
            }
        }

        public void ScHeroRebirthAction()
        {
            if (ScHeroRebirthEvent != null)
            {
                ScHeroRebirthEvent();
            }
        }

        public void ScTreasureBoxOpenAction()
        {
            if (ScTreasureBoxOpenEvent != null)
            {
                ScTreasureBoxOpenEvent();
            }
        }

        public void ScItemRegisterAction()
        {
            if (ScItemRegisterEvent != null)
            {
                ScItemRegisterEvent();
            }
        }

        public void ScItemSellAction()
        {
            if (ScItemSellEvent != null)
            {
                ScItemSellEvent();
            }
        }

        public void ScIncreaseInventorySlotAction()
        {
            if (ScIncreaseInventorySlotEvent != null)
            {
                ScIncreaseInventorySlotEvent();
            }
        }

        public void ScReinforcementInfoAction()
        {
            if (ScReinforcementInfoEvent != null)
            {
                ScReinforcementInfoEvent();
            }
        }

        public void ScEquipItemListAction()
        {
            if (ScEquipItemListEvent != null)
            {
                ScEquipItemListEvent();
            }
        }

        public void ScBattleAreaInfoAction()
        {
            if (ScBattleAreaInfoEvent != null)
            {
                ScBattleAreaInfoEvent();
            }
        }

        /// <summary>
        /// Forwards cnt as given. For example, ScBattleCountAction(3) gives every
        /// ScBattleCountEvent handler the value 3.
        /// </summary>
        public void ScBattleCountAction(int cnt)
        {
            if (ScBattleCountEvent != null)
            {
                ScBattleCountEvent(cnt);
            }
        }

        public void ScGuestRoomJoinAction()
        {
            if (ScGuestRoomJoinEvent != null)
            {
                ScGuestRoomJoinEvent();
            }
        }

        /// <summary>
        /// The Room passes through untouched, so all handlers see the same Room object.
        /// </summary>
        public void ScGameRoomJoinAction(Room room)
        {
            if (ScGameRoomJoinEvent != null)
            {
                ScGameRoomJoinEvent(room);
            }
        }

        public void ScJoinUserAction(User player)
        {
            if (ScJoinUserEvent != null)
            {
                ScJoinUserEvent(player);
            }
        }

        /// <summary>
        /// The leave raiser for a single user. ScLeaveRoomAction below is a different,
        /// parameterless event for leaving the room itself.
        /// </summary>
        public void ScLeaveUserAction(User player)
        {
            if (ScLeaveUserEvent != null)
            {
                ScLeaveUserEvent(player);
            }
        }

        public void ScGameStartAction()
        {
            if (ScGameStartEvent != null)
            {
                ScGameStartEvent();
            }
        }

        public void ScLeaveRoomAction()
        {
            if (ScLeaveRoomEvent != null)
            {
                ScLeaveRoomEvent();
            }
        }

        public void ScJoinGuestRoomAction()
        {
            if (ScJoinGuestRoomEvent != null)
            {
                ScJoinGuestRoomEvent();
            }
        }

        public void ScAddRoomAction(double roomid)
        {
            if (ScAddRoomEvent != null)
            {
                ScAddRoomEvent(roomid);
            }
        }

        /// <summary>
        /// Passes the array reference as received, so a null or empty array still raises the event.
        /// </summary>
        public void ScRemoveGameRoomAction(double[] roomid)
        {
            if (ScRemoveGameRoomEvent != null)
            {
                ScRemoveGameRoomEvent(roomid);
            }
        }

        public void ScUpdateUserCountAction(double roomid)
        {
            if (ScUpdateUserCountEvent != null)
            {
                ScUpdateUserCountEvent(roomid);
            }
        }

        public void ScUpdateRoomUserAction()
        {
            if (ScUpdateRoomUserEvent != null)
            {
                ScUpdateRoomUserEvent();
            }
        }

        public void ScBreakUpGameRoomAction()
        {
            if (ScBreakUpGameRoomEvent != null)
            {
                ScBreakUpGameRoomEvent();
            }
        }

        public void ScGameRoomBannedAction()
        {
            if (ScGameRoomBannedEvent != null)
            {
                ScGameRoomBannedEvent();
            }
        }

        public void ScCashItemListAction()
        {
            if (ScCashItemListEvent != null)
            {
                ScCashItemListEvent();
            }
        }

        /// <summary>
        /// The only raiser of ScItemBuyEvent. The VoUdItem argument is handed on without any check.
        /// </summary>
        public void ScItemBuyAction(Model.UserData.vo.VoUdItem obj)
        {
            if (ScItemBuyEvent != null)
            {
                ScItemBuyEvent(obj);
            }
        }

        public void ScPromotioinInfoAction()
        {
            if (ScPromotioinInfoEvent != null)
            {
                ScPromotioinInfoEvent();
            }
        }

        public void ScReceivePayAction()
        {
            if (ScReceivePayEvent != null)
            {
                ScReceivePayEvent();
            }
        }

        public void ScDonationAction()
        {
            if (ScDonationEvent != null)
            {
                ScDonationEvent();
            }
        }

        /// <summary>
        /// The only raiser of UpdateDonationRemainTimeEvent. Each call runs every handler once, so
        /// a caller that raises this on a timer runs them at that rate.
        /// </summary>
        public void UpdateDonationRemaintTimeAction()
        {
            if (UpdateDonationRemainTimeEvent != null)
            {
                UpdateDonationRemainTimeEvent();
            }
        }

        public void ResetDonationBtnAction()
        {
            if (ResetDonationBtnEvent != null)
            {
                ResetDonationBtnEvent();
            }
        }

        public void ScMarketBuyFoodAction()
        {
            if (ScMarketBuyFoodEvent != null)
            {
                ScMarketBuyFoodEvent();
            }
        }

        public void ScMarketSellFoodAction()
        {
            if (ScMarketSellFoodEvent != null)
            {
                ScMarketSellFoodEvent();
            }
        }

        public void ScMarketBlackAction()
        {
            if (ScMarketBlackEvent != null)
            {
                ScMarketBlackEvent();
            }
        }

        public void ScMarketBlackSellAction()
        {
            if (ScMarketBlackSellEvent != null)
            {
                ScMarketBlackSellEvent();
            }
        }

        public void ScMarketInfoAction()
        {
            if (ScMarketInfoEvent != null)
            {
                ScMarketInfoEvent();
            }
        }




        /// <summary>
        /// From here the same null-check-then-invoke pattern is written on one line per method. The
        /// behaviour is identical to the braced form above.
        /// </summary>
        public void ScDispatchInfoAction()
        {
            if (ScDispatchInfoEvent != null) { ScDispatchInfoEvent(); }
        }

        /// <summary>
        /// Forwards the dispatched item to ScDispatchStartEvent handlers. The ScItemBuyEvent list
        /// is separate, so buy listeners do not run.
        /// </summary>
        public void ScDispatchStartAction(Model.UserData.vo.VoUdItem obj)
        {
            if (ScDispatchStartEvent != null) { ScDispatchStartEvent(obj); }
        }

        public void ScDispatchSellAction()
        {
            if (ScDispatchSellEvent != null) { ScDispatchSellEvent(); }
        }

        public void ScDispatchInitAction()
        {
            if (ScDispatchInitEvent != null) { ScDispatchInitEvent(); }
        }

        public void ScFarmListAction()
        {
            if (ScFarmListEvent != null) { ScFarmListEvent(); }
        }

        public void ScMineListAction()
        {
            if (ScMineListEvent != null) { ScMineListEvent(); }
        }

        public void ScFarmOccupationAction()
        {
            if (ScFarmOccupationEvent != null) { ScFarmOccupationEvent(); }
        }

        public void ScMineOccupationAction()
        {
            if (ScMineOccupationEvent != null) { ScMineOccupationEvent(); }
        }

        public void ScFarmGiveUpAction()
        {
            if (ScFarmGiveUpEvent != null) { ScFarmGiveUpEvent(); }
        }

        public void ScMineGiveUpAction()
        {
            if (ScMineGiveUpEvent != null) { ScMineGiveUpEvent(); }
        }

        /// <summary>
        /// Passes the mine object through as supplied. ScFarmInfoAction below does the same for
        /// farms with its own handler list.
        /// </summary>
        public void ScMineInfoAction(VoUdMine obj)
        {
            if (ScMineInfoEvent != null) { ScMineInfoEvent(obj); }
        }

        public void ScFarmInfoAction(VoUdFarm obj)
        {
            if (ScFarmInfoEvent != null) { ScFarmInfoEvent(obj); }
        }




        /// <summary>
        /// Raises ScAreaList, whose name lacks the Event suffix. The method names keep the usual
        /// Action ending.
        /// </summary>
        public void ScAreaListAction()
        {
            if (ScAreaList != null) { ScAreaList(); }
        }

        public void ScAreaCityInforAction(Model.UserData.vo.VoUdOccupation data)
        {
            if (ScAreaCityInfor != null) { ScAreaCityInfor(data); }
        }

        public void ScTradeSendResultAction()
        {
            if (ScTradeSendResult != null) { ScTradeSendResult(); }
        }

        public void ScTradeInforAction()
        {
            if (ScTradeInfor != null) { ScTradeInfor(); }
        }

        public void ScTradeSendCancelAction()
        {
            if (ScTradeSendCancel != null) { ScTradeSendCancel(); }
        }

        public void ScTradeForceTradeAction()
        {
            if (ScTradeForceTrade != null) { ScTradeForceTrade(); }
        }

        public void ScTradeReceiveCancelAction()
        {
            if (ScTradeReceiveCancel != null) { ScTradeReceiveCancel(); }
        }

        /// <summary>
        /// Passes coin first and dnt second, matching the delegate's parameter order. For example,
        /// ScTradeReciveAcceptAction(500, 20) delivers coin 500 and dnt 20.
        /// </summary>
        public void ScTradeReciveAcceptAction(int coin, int dnt)
        {
            if (ScTradeReciveAccept != null) { ScTradeReciveAccept(coin, dnt); }
        }

        public void ScTradeReceiveAction()
        {
            if (ScTradeReceive != null) { ScTradeReceive(); }
        }

        /// <summary>
        /// Same argument order as the receive-accept raiser but a separate event, so handlers of
        /// one never run for the other.
        /// </summary>
        public void ScTradeSendAcceptAction(int coin, int dnt)
        {
            if (ScTradeSendAccept != null) { ScTradeSendAccept(coin, dnt); }
        }

        public void ScTradeReceiveRefuseAction()
        {
            if (ScTradeReceiveRefuse != null) { ScTradeReceiveRefuse(); }
        }

        public void ScTradeSendRefuseAction()
        {
            if (ScTradeSendRefuse != null) { ScTradeSendRefuse(); }
        }

        /// <summary>
        /// Raises ScOccupation. Liberation and wall protection each have their own event and raiser
        /// below.
        /// </summary>
        public void ScOccupationAction()
        {
            if (ScOccupation != null) { ScOccupation(); }
        }

        public void ScOccupationLiberationAction()
        {
            if (ScOccupationLiberation != null) { ScOccupationLiberation(); }
        }
        public void ScOccupationSelectProtectAction()
        {
            if (ScOccupationSelectProtectEvent != null) { ScOccupationSelectProtectEvent(); }
        }

        public void ScOccupationReleaseProtectAction()
        {
            if (ScOccupationReleaseProtectEvent != null) { ScOccupationReleaseProtectEvent(); }
        }

        public void ScCityListAction()
        {
            if (ScCityList != null) { ScCityList(); }
        }

        /// <summary>
        /// Hands the caller's list to each handler. A null list is passed on as well, since only
        /// the event itself is checked for null.
        /// </summary>
        public void ScBattleReplayListAction(List<VoUdBattleReplayInfo> list)
        {
            if (ScBattleReplayListEvent != null) { ScBattleReplayListEvent(list); }
        }

        /// <summary>
        /// Delivers one chat message per call to every current ScReceiveChatMsgEvent handler.
        /// </summary>
        public void ScReceiveChatMsgAction(VoUdChatMsg obj)
        {
            if (ScReceiveChatMsgEvent != null) { ScReceiveChatMsgEvent(obj); }
        }

        public void ScMedalShopListAction()
        {
            if (ScMedalShopListEvent != null) { ScMedalShopListEvent(); }
        }

        public void ScBuyMedalShopItemAction()
        {
            if (ScBuyMedalShopItemEvent != null) { ScBuyMedalShopItemEvent(); }
        }

        public void ScBuyColonyItemAction()
        {
            if (ScBuyColonyItemEvent != null) { ScBuyColonyItemEvent(); }
        }

        public void ScPointDataListAction()
        {
            if (ScPointDataListEvent != null) { ScPointDataListEvent(); }
        }

        public void ScBuyPointAction()
        {
            if (ScBuyPointEvent != null) { ScBuyPointEvent(); }
        }

        public void ScSumPointAction()
        {
            if (ScSumPointEvent != null) { ScSumPointEvent(); }
        }

        public void UpdateEPlayerTitleIDAction()
        {
            if (UpdateEPlayerTitleIDEvent != null) { UpdateEPlayerTitleIDEvent(); }
        }

        public void ScHarborEnterAction()
        {
            if (ScHarborEnterEvent != null) { ScHarborEnterEvent(); }
        }

        public void ScHarborLeaveAction()
        {
            if (ScHarborLeaveEvent != null) { ScHarborLeaveEvent(); }
        }

        /// <summary>
        /// Forwards the success flag unchanged. Both true and false raise the same
        /// ScHarborBuffEvent.
        /// </summary>
        public void ScHarborBuffAction(bool IsSuccessBuff)
        {
            if (ScHarborBuffEvent != null) { ScHarborBuffEvent(IsSuccessBuff); }
        }

        public void ScHarborBuffUpdateAction()
        {
            if (ScHarborBuffUpdateEvent != null) { ScHarborBuffUpdateEvent(); }
        }

        public void ScHarborBattleStartAction()
        {
            if (ScHarborBattleStartEvent != null) { ScHarborBattleStartEvent(); }
        }

        public void ScColonyPointUpdateAction()
        {
            if (ScColonyPointUpdateEvent != null) { ScColonyPointUpdateEvent(); }
        }

        /// <summary>
        /// Passes the key string straight to ScBillingKeyEvent handlers, with no check on the
        /// value.
        /// </summary>
        public void ScBillingKeyAction(string key)
        {
            if(ScBillingKeyEvent != null) { ScBillingKeyEvent(key); }
        }

        public void ScColosseumFormationInfoAction()
        {
            if (ScColosseumFormationInfoEvent != null) { ScColosseumFormationInfoEvent(); }
        }

        public void ScColosseumHeroArrangeAction()
        {
            if (ScColosseumHeroArrangeEvent != null) { ScColosseumHeroArrangeEvent(); }
        }

        public void ScColosseumSelectFormationAction()
        {
            if (ScColosseumSelectFormationEvent != null) { ScColosseumSelectFormationEvent(); }
        }

        public void ScWinterEventCloseAction()
        {
            if (ScWinterEventCloseEvent != null) { ScWinterEventCloseEvent(); }
        }

        public void ScAwakeHeroInfoAction()
        {
            if (ScAwakeHeroInfoEvent != null) { ScAwakeHeroInfoEvent(); }
        }

        public void ScAwakeningAction()
        {
            if (ScAwakeningEvent != null) { ScAwakeningEvent(); }
        }

        /// <summary>
        /// Forwards _delete to ScAwakenHeroEvent unchanged, whether it is true or false.
        /// </summary>
        public void ScAwakenHeroAction(bool _delete)
        {
            if (ScAwakenHeroEvent != null) { ScAwakenHeroEvent(_delete); }
        }

        public void ScAutmnBattleEventCloseAction()
        {
            if(ScAutmnBattleEventCloseEvent != null) { ScAutmnBattleEventCloseEvent(); }
        }
        public void ScJarInfoAction()
        {
            if (ScJarInfoEvent != null) { ScJarInfoEvent(); }
        }
        public void ScJarOpenAction()
        {
            if (ScJarOpenEvent != null) { ScJarOpenEvent(); }
        }
        public void ScInitJarTableAction()
        {
            if (ScInitJarTableEvent != null) { ScInitJarTableEvent(); }
        }
        public void ScitemChangeAction()
        {
            if (ScItemChangeEvent != null) { ScItemChangeEvent(); }
        }
        /// <summary>
        /// The last raiser follows the same pattern: nothing happens without listeners, and
        /// otherwise handlers run in subscription order.
        /// </summary>
        public void ScHeroEquipmentChangeAction()
        {
            if (ScHeroEquipmentChangeEvent != null) { ScHeroEquipmentChangeEvent(); }
        }

    }
}
