/*
 * Holds the logged-in player's client-side state and exposes it through small getter, setter and
 * add methods, most of which read or write fields of a single VoUdPlayer instance created in the
 * constructor. Some groups of values live in their own value objects instead: promotion, market,
 * dispatch, investment, conscription and the social-login data, plus five ranking lists. The
 * setters and adders for coin, food, soldiers, exploit, military command, point and
 * UpdateUserLevel notify NetworkEventDispatcher after writing, so UI listeners refresh, while the
 * remaining setters only store. Several methods turn server-sent integers into per-slot flags by
 * reading a 32-character binary string from its end. ServerEventRequital turns a server reward
 * array into readable messages and pushes them onto the player's time-event message stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Util;

using Model.GameData.vo;

using Model.UserData.vo;
namespace Model.UserData.Dao
{
    public class DaoUdPlayer : DaoUdBase
    {
        /// <summary>
        /// Backing store for most accessors in this class. It is assigned only in the constructor
        /// and through the private Player setter, which nothing here calls.
        /// </summary>
        private VoUdPlayer _player;
        private VoUdPromotion _promotion;
        private VoUdMarket _market;
        private VoUdDispatch _dispatch;
        private VoUdInvestment _investment;
        private VoUdConscription _conscription;     // 징집

		private VoUdFaceBook _facebook;

		/// <summary>
		/// The four main ranking lists are only emptied and appended to, never replaced, so a list
		/// returned by a getter stays the live list.
		/// </summary>
		private List<VoUdMainRanking> TotalRanking = null;
		private List<VoUdMainRanking> GreenRanking = null;
		private List<VoUdMainRanking> RedRanking = null;
		private List<VoUdMainRanking> BlueRanking = null;

        private List<VoUdColonyRanking> FameRanking = null;

		/// <summary>
		/// Public and zeroed in the constructor. No method in this class reads or writes them
		/// afterward.
		/// </summary>
		public double AttBuff;
		public double DefBuff;


        //-------------------------------------------------------------------------------------------
        public DaoUdPlayer()
        {
            // Every value object and list is allocated here, so getters can be called straight
            // after construction. Numeric fields inside them start at whatever defaults VoUdPlayer
            // and the other value types give.
            _player = new VoUdPlayer();
            _promotion = new VoUdPromotion();
            _market = new VoUdMarket();
            _dispatch = new VoUdDispatch();
            _investment = new VoUdInvestment();
            _conscription = new VoUdConscription();
			_facebook = new VoUdFaceBook();
			TotalRanking = new List<VoUdMainRanking>();
			GreenRanking = new List<VoUdMainRanking>();
			RedRanking = new List<VoUdMainRanking>();
			BlueRanking = new List<VoUdMainRanking>();

			FameRanking = new List<VoUdColonyRanking>();

			AttBuff = 0;
			DefBuff = 0;
        }
        //===========================================================================================

        private VoUdPlayer Player
        {
            // Player and _player are the same object, and methods use either form interchangeably.
            get
            {
                return _player;
            }
            set
            {
                _player = value;
            }
        }
		/// <summary>
		/// SumPoint is a double, unlike the int Point handled by UpdatePoint, AddPoint and
		/// ReducePoint.
		/// </summary>
		public double GetSumPoint()
		{
			return _player.SumPoint;
		}

		public void UpdateSumPoint( double sPoint ){
			_player.SumPoint = sPoint;
		}

        public int GetLevel()
        {
            return Player.Level;
        }

        public int GetECityId()
        {
            return Player.ECityID;
        }

        public void UpdateECityID(int val)
        {
            Player.ECityID = val;
        }

        public void UpdatePageIndex(int val)
        {
            Player.PageIndex = val;
        }

        public int GetCurrentPageIndex()
        {
            return Player.PageIndex;
        }

        public void UpdateEObjectPositionID(int val)
        {
            Player.EObjectPositionID = val;
        }

        public int GetCurrentPositionIndex()
        {
            return Player.EObjectPositionID;
        }

        /// <summary>
        /// Writes the same Level field as UpdateUserLevel but raises no event. Use UpdateUserLevel
        /// when level listeners must refresh.
        /// </summary>
        public void UpdateLevel(int val)
        {
            Player.Level = val;
        }

        /// <summary>
        /// The max-coin event carries no value, unlike the coin event, which passes the new amount.
        /// </summary>
        public void UpdateMaxCoin(int val)
        {
            Player.MaxCoin = val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxCoinUpdateAction();
        }

        public int GetFood()
        {
            return Player.Food;
        }

        public int GetMaxFood()
        {
            return Player.MaxFood;
        }

        /// <summary>
        /// Stores the value and then dispatches it, so the event fires even when the value has not
        /// changed.
        /// </summary>
        public void UpdateFood( int val) 
        {
            Player.Food = val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateFoodUpdateAction(Player.Food);
        }

        /// <summary>
        /// val may be negative to subtract. Nothing clamps the result against zero or MaxFood; for
        /// example, Food 100 with AddFood(-30) stores and dispatches 70.
        /// </summary>
        public void AddFood(int val) 
        {
            if( Player == null ) 
                return;

            Player.Food += val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateFoodUpdateAction(Player.Food);
        }

       /// <summary>
       /// Raises an argument-less event, separate from the food-amount event raised by UpdateFood
       /// and AddFood.
       /// </summary>
       public void UpdateMaxFood(int val)
        {
            Player.MaxFood = val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxFoodUpdateAction();
        }

        public int GetSoldierCount() 
        {
            return Player.SoldierCount;
        }

        /// <summary>
        /// Dispatches the stored soldier count. The max count has its own setter and its own
        /// argument-less event.
        /// </summary>
        public void UpdateSoldierCount( int val ) 
        {
            Player.SoldierCount = val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateSolderAction(Player.SoldierCount);
        }

        public void UpdateMaxSoldierCount(int val)
        {
            Player.MaxSoldierCount = val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxSolderAction();
        }

        public int GetMaxSolderCount() 
        {
            return Player.MaxSoldierCount;
        }

        /// <summary>
        /// Returns the same OwnerPlayerID field as GetPlayerID further down.
        /// </summary>
        public double GetOwnerPlayerID()
        {
            return _player.OwnerPlayerID;
        }

        public void UpdateOwnerPlayerID(double val)
        {
            Player.OwnerPlayerID = val;
        }

        public string GetNickName()
        {
            return Player.NickName;
        }

        public void UpdateNickName(string val)
        {
           Player.NickName = val;
        }
    
        public void UpdateEVIPID(int val)
        {
            Player.EVIPID = val;
        }

        public int GetEVIPID()
        {
            return Player.EVIPID;
        }
        
        public int GetExploit()
        { 
            return Player.Exploit;
        }

        /// <summary>
        /// Exploit changes are reported through UpdatePubliclyAction with the new total, from both
        /// this setter and AddExploit.
        /// </summary>
        public void UpdateExploit(int val) 
        {
            Player.Exploit = val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdatePubliclyAction( Player.Exploit );
        }

        public void AddExploit(int val) 
        {   
            if( Player == null ) 
                return;

            Player.Exploit += val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdatePubliclyAction( Player.Exploit );
        }

        public int GetFame()
        {
            return Player.Fame;      
        }

        /// <summary>
        /// Unlike exploit, fame changes raise no event, so any UI showing fame has to read it again
        /// itself.
        /// </summary>
        public void UpdateFame(int val) 
        {  
            Player.Fame = val;
        }

        public void AddFame(int val)
        {
            if (Player == null)
                return;

            Player.Fame += val;
        }

        /// <summary>
        /// OldFame is a separate field. Nothing in this class copies Fame into it, so the caller
        /// sets both.
        /// </summary>
        public int GetOldFame()
        {
            return Player.OldFame;
        }

        public void UpdateOldFame(int val)
        {
            Player.OldFame = val;
        }
    
        public int GetMilitaryCommand()
        {
            return Player.MilitaryCommand;
        }

        /// <summary>
        /// Both this setter and AddMilitaryCommand report the new total through
        /// UpdateCommendAction.
        /// </summary>
        public void UpdateMilitaryCommand(int val) 
        {
            Player.MilitaryCommand = val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateCommendAction(Player.MilitaryCommand);
        }

        public void AddMilitaryCommand(int val) 
        {
            if( Player == null ) 
                return;

            Player.MilitaryCommand += val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateCommendAction(Player.MilitaryCommand);
        }

        /// <summary>
        /// Writes the same field as SetCurDevelopBuildingCount.
        /// </summary>
        public void UpdateCurDevelopBuildingCount(int val) 
        {
            Player.CurDevelopBuildingCount = val;
        }

        public void UpdateECountryTypeID(int val) 
        {
            Player.ECountryTypeID = val;
        }

        public void UpdateCityLoyalty(int val)
        {
            Player.CityLoyalty = val;
        }

        public int GetExpBook() 
        {
           return Player.ExpBook;
        }

        public void UpdateExpBook(int val)
        {
            Player.ExpBook = val;
        }

        public void AddExpBook(int val) 
        {
            if( Player == null ) 
                return;

            Player.ExpBook += val;
        }
       
        public double GetPlayerID() {
            return Player.OwnerPlayerID;
        }
        public int GetCityLoyalty() 
        {
            return Player.CityLoyalty;
        }

        /// <summary>
        /// Coin has both an overwrite path here and a delta path in AddCoin. Both dispatch the
        /// resulting total, but neither checks it against MaxCoin.
        /// </summary>
        public void UpdateCoin(int val)
        {
            Player.Coin = val;

            EventDispatcher.
                NetworkEventDispatcher.
                GetInstance().
                UpdateCoinUpdateAction(Player.Coin);
        }

        public void AddCoin(int val) {
            if( Player == null ) 
                return;

            Player.Coin += val;

            EventDispatcher.
                NetworkEventDispatcher.
                GetInstance().
                UpdateCoinUpdateAction(Player.Coin);
        }

        public int GetMaxCoin()
        {
            return Player.MaxCoin;
        }

        public int GetCoin()
        {
            return Player.Coin;
        }

        /// <summary>
        /// The level setter that raises an event. It shares the Level field with UpdateLevel.
        /// </summary>
        public void UpdateUserLevel(int val)
        {
            Player.Level = val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateUserLevelAction(Player.Level);
        }

        public int GetUserLevel()
        {
            return Player.Level;
        }

        public void UpdatePoint(int val)
        {
            Player.Point = val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdatePointAction(Player.Point);
        }

        public int GetPoint()
        {
            return Player.Point;
        }

        public void AddPoint(int val ) 
        {
            if( Player == null ) 
                return;

            Player.Point += val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdatePointAction(Player.Point);
        }

        /// <summary>
        /// Subtracts without a lower bound. For example, Point 10 with ReducePoint(15) stores and
        /// dispatches -5.
        /// </summary>
        public void ReducePoint(int val ) 
        {
            if( Player == null ) 
                return;

            Player.Point -= val;

            EventDispatcher.NetworkEventDispatcher.GetInstance().UpdatePointAction(Player.Point);
        }

        public void UpdateMaxDevelopBuildingCount(int val) 
        {
            Player.MaxDevelopBuildingCount = val;
        }

        public int GetMaxDevelopBuildingCount() 
        {
            return Player.MaxDevelopBuildingCount;
        }

        public void UpdateMaxHeroTrainingCount(int val)
        {
            Player.MaxHeroTrainingCount = val;
        }

        public int GetMaxHeroTrainingCount()
        {
            return Player.MaxHeroTrainingCount;
        }

        public void UpdateCurHeroTrainingCount(int val)
        {
            Player.CurHeroTrainingCount = val;
        }

        /// <summary>
        /// This overload ignores any stored value and recomputes it from the hero data's count of
        /// training heroes.
        /// </summary>
        public void UpdateCurHeroTrainingCount()
        {
            Player.CurHeroTrainingCount = UserDataManager.GetInstance().Hero.GetCountTrainHero();
        }

        /// <summary>
        /// Calls the refreshing overload first, so a value written with
        /// UpdateCurHeroTrainingCount(int) is overwritten on every read.
        /// </summary>
        public int GetCurHeroTrainingCount()
        {
            UpdateCurHeroTrainingCount();
            return Player.CurHeroTrainingCount;
        }

        /// <summary>
        /// Same field as UpdateCurDevelopBuildingCount; the two are interchangeable.
        /// </summary>
        public void SetCurDevelopBuildingCount(int val)
        {
            Player.CurDevelopBuildingCount = val;
        }

        public int GetCurDevelopBuildingCount() 
        {
            return Player.CurDevelopBuildingCount;
        }

        public void UpdateMaxRecruitHeroCount(int val)
        {
            Player.MaxRecruitHeroCount = val;
        }

        public int GetMaxRecruitHeroCount() 
        {
            return Player.MaxRecruitHeroCount;
        }

        public void UpdateEPlayerTitleID(int val)
        {
            Player.EPlayerTitleID = val;

        }

        public int GetEPlayerTitleID() {
            return Player.EPlayerTitleID;
        }

        public void UpdateESeasonID(int val)
        {
            Player.ESeasonID = val;
        }

       
        public int GetESeasonID() {
            return Player.ESeasonID;
        }

        /// <summary>
        /// ETempSeasonID is stored separately from ESeasonID, and no method here copies one into
        /// the other.
        /// </summary>
        public int GetETempSeasonID()
        {
            return Player.ETempSeasonID;
        }

        public void UpdateETempSeasonID(int idx)
        {
            Player.ETempSeasonID = idx;
        }

        public void UpdateEBattleCityID(int val)
        {
            Player.EBattleCityID = val;
        }

        public int GetEBattleCityID()
        {
            return Player.EBattleCityID;
        }

        /// <summary>
        /// Kept on the DAO itself rather than in VoUdPlayer. It stays 0 until
        /// UpdatetBattleNpcClearId is called.
        /// </summary>
        private int _battleNpcClearId;
        public int GetBattleNpcClearId()
        {
            return _battleNpcClearId;
        }

        public void UpdatetBattleNpcClearId(int id)
        {
            _battleNpcClearId = id;
        }

        /// <summary>
        /// Null until SetPlayBattleEArmyData is called. The getter returns the very reference that
        /// was stored.
        /// </summary>
        private BattleNpcData _BattleArmy;

        public BattleNpcData GetPlayBattleEArmyData()
        {
            return this._BattleArmy;
        }

        public void SetPlayBattleEArmyData( BattleNpcData val )
        {
            this._BattleArmy = val;
        }

        /// <summary>
        /// These public fields are read and written directly by other code. No method in this class
        /// touches them.
        /// </summary>
        public int _winterFlg;
        public int _eventFlg;
        public int _worldFlg;
        public int _autumnFlg;


        public bool _ownHarbor;

        public int _autumnEventMapID;
        public int _winterEventMapID;
        public int _autmnEventMapID;

        public int _remainFreeTalkingCount;

        public VoGdPoint _eventPackageData;


        /// <summary>
        /// Reads the same ECountryTypeID written by UpdateECountryTypeID.
        /// </summary>
        public int GetEcountryTypeID()
        {
            return _player.ECountryTypeID;
        }

        /// <summary>
        /// Sets both promotion fields at once. The two single-field setters below change one field
        /// and leave the other as it was.
        /// </summary>
        public void UpdatePromotion(bool isreceive, int remaintime)
        {
            _promotion.IsReceive = isreceive;
            _promotion.RemainTime = remaintime;
        }

        public void UpdateReceivePayState(bool isreceive)
        {
            _promotion.IsReceive = isreceive;
        }

        public void UpdateDonationRemainTime(int remaintime)
        {
            _promotion.RemainTime = remaintime;
        }

        public bool GetIsReceivePay()
        {
            return _promotion.IsReceive;
        }

        public int GetDoationRemainTime()
        {
            return _promotion.RemainTime;
        }

        public void UpdateDayBattleCount(int val)
        {
            Player.DayBattleCount = val;
        }

        public int GetDayBattleCount()
        {
            return Player.DayBattleCount;
        }

        public void UpdateTutorialIndex(int val)
        {
            Player.TutorialIndex = val;
        }

        public int GetTutorialIndex()
        {
            return Player.TutorialIndex;
        }

        /// <summary>
        /// The previous and current prices are only written together, through UpdatePrices.
        /// </summary>
        public double GetPrevPrices()
        {
            return _market.PrevPrice;
        }

        public double GetCurrentPrices()
        {
            return _market.CurrentPrice;
        }

        public void UpdatePrices(double prev, double current)
        {
            _market.PrevPrice = prev;
            _market.CurrentPrice = current;
        }

        public int GetTradeValue()
        {
            return _market.TradeValue;
        }

        public void UpdateTradeValue(int val)
        {
            _market.TradeValue = val;
        }

        /// <summary>
        /// Hands obj to the existing _dispatch object's SetDispatch rather than replacing the
        /// field, so references obtained from GetDispatch keep pointing at the held instance.
        /// </summary>
        public void SetDispatch(VoUdDispatch obj)
        {
            _dispatch.SetDispatch(obj);
        }

        public VoUdDispatch GetDispatch()
        {
            return _dispatch;
        }

        /// <summary>
        /// Clears the waiting flag and zeroes the remaining time together. The null guards here
        /// return early only if _dispatch were null, and the constructor allocates it.
        /// </summary>
        public void InitDispatchRemainTime()
        {
            if (_dispatch == null)
                return;

            _dispatch.IsWait = false;
            _dispatch.RemainTime = 0f;
        }

        public float GetDispatchRemainTime()
        {
            if (_dispatch == null)
                return 0f;

            return _dispatch.RemainTime;
        }

        public void UpdateDispatchRemainTime(float val)
        {
            if (_dispatch == null)
                return;

            _dispatch.RemainTime = val;
        }

        /// <summary>
        /// The protection timer is an int, whereas the dispatch and investment timers are floats.
        /// </summary>
        public void UpdateProtectTime(int remaintime)
        {
            _player.ProtectTime = remaintime;
        }

        public int GetProtectTime()
        {
            return _player.ProtectTime;
        }

        public void InitProtectTime()
        {
            _player.ProtectTime = 0;
        }

        /// <summary>
        /// Each of the three hostility slots has a value field and a matching ID field. The slots
        /// are updated independently, with no getters in this class.
        /// </summary>
        public void UpdateHostilityValue1(int val)
        {
            _player.HostilityValue1 = val;
        }

        public void UpdateEHostilityID1(int val)
        {
            _player.EHostilityID1 = val;
        }

        public void UpdateHostilityValue2(int val)
        {
            _player.HostilityValue2 = val;
        }

        public void UpdateEHostilityID2(int val)
        {
            _player.EHostilityID2 = val;
        }

        public void UpdateHostilityValue3(int val)
        {
            _player.HostilityValue3 = val;
        }

        public void UpdateEHostilityID3(int val)
        {
            _player.EHostilityID3 = val;
        }

        /// <summary>
        /// Writes the MirgationTime field under its existing spelling.
        /// </summary>
        public void UpdateMigrationTime(float val)
        {
            _player.MirgationTime = val;
        }

        public float GetMigrationTime()
        {
            return _player.MirgationTime;
        }

        /// <summary>
        /// A null guild stores -1 as the guild ID; otherwise the guild's own OwnerGuildID is
        /// stored. The guild-mark update then keys off the stored ID, not off whether guild was
        /// null.
        /// </summary>
        public void UpdateOwnerGuildID(VoUdGuild guild)
        {
            // 길드를 탈퇴시,
            if (guild == null)
            {
                _player.OwnerGuildID = -1;
            }
            else
            {
                _player.OwnerGuildID = guild.OwnerGuildID;
            }

            // 길드마크 색깔 변경(길드 패킷에서 갱신함 ResourceProduct, 소속이 없는경우는 -1(회색) UpdateEGuildMarkID() 패킷은 UdGuild에서 받음
            if (_player.OwnerGuildID == -1)
            {
                // Reached for a null guild or for a guild whose ID is -1. In both cases guild is
                // not dereferenced, and the mark for this player is set to -1.
                UserDataManager.GetInstance().ResourceProduct.UpdateEGuildMarkID(_player.OwnerPlayerID, -1);
            }
            else
            {
                // Only reached when the stored ID is not -1, which requires a non-null guild, so
                // reading guild.EGuildMarkID is guarded.
                UserDataManager.GetInstance().ResourceProduct.UpdateEGuildMarkID(_player.OwnerPlayerID, guild.EGuildMarkID);
            }

        }

        /// <summary>
        /// Sets the raw ID only. Unlike the VoUdGuild overload, it does not update the guild mark
        /// in ResourceProduct.
        /// </summary>
        public void UpdateOwnerGuildID(double ownerguildid)
        {
            _player.OwnerGuildID = ownerguildid;
        }

        public double GetOwnerGuildID()
        {
            return _player.OwnerGuildID;
        }

        /// <summary>
        /// Treasure box counters are plain stores with no events or bounds.
        /// </summary>
        public void UpdateTreasureBox(int val)
        {
            _player.TreasureBox = val;
        }

        public int GetTreasureBox()
        {
            return _player.TreasureBox;
        }

        public void UpdateOffering(int val)
        {
            _player.Offering = val;
        }

        public int GetHighOffering()
        {
            return _player.HighOffering;
        }

        public void UpdateHighOffering( int val )
        {
            _player.HighOffering = val;
        }

        public int GetOffering()
        {
            return _player.Offering;
        }

        public void UpdateTreasureBoxBuyCount(int val)
        {
            _player.TreasureBoxBuyCount = val;
        }

        public int GetPushOption()
        {
            return _player.PushOption; 
        }

        public void UpdatePushOption(int option)
        {
            _player.PushOption = option;
        }

        public int GetTreasureBoxBuyCount()
        {
            return _player.TreasureBoxBuyCount;
        }

        public int GetFreeResetHeroStat()
        {
            return _player.FreeResetHeroStat;
        }

        public void UpdateFreeResetHeroStat(int val)
        {
            _player.FreeResetHeroStat = val;
        }

        public void UpdateInvestmentCount(int val)
        {
            _investment.Count = val;
        }

        public int GetInvestmentCount()
        {
            return _investment.Count;
        }

        public void UpdateInvestmentRemainTime(float val)
        {
            _investment.RemainTime = val;
        }

        public float GetInvestmentRemainTime()
        {
            return _investment.RemainTime;
        }

        public void UpdateMessge(string message)
        {
            _player.Msg = message;
        }

        public string GetMessge()
        {
            return _player.Msg;
        }


        /// <summary>
        /// Creates the stack on the first push. Because it is a stack, consumers popping messages
        /// get the most recently pushed one first.
        /// </summary>
        public void PushTimeEventMsg(string message)
        {
            if (_player.TimeEventMsg == null)
            {
                _player.TimeEventMsg = new Stack<string>();
            }

            _player.TimeEventMsg.Push(message);
        }

        /// <summary>
        /// Returns null when nothing has ever been pushed, so callers must check for null before
        /// reading the stack.
        /// </summary>
        public Stack<string> GetTimeEventMsgList()
        {
            if (_player.TimeEventMsg != null)
                return _player.TimeEventMsg;

            return null;
        }

        public void UpdateDayForceBattleCount(int val)
        {
            _player.DayForceBattleCount = val;
        }

        public int GetDayForceBattleCount()
        {
            return _player.DayForceBattleCount;
        }

        /// <summary>
        /// Writes the same two fields as UpdateConscriptionFreeCount and
        /// UpdateConscriptionFreeRemainTime below.
        /// </summary>
        public void UpdateConscriptionInfo(int count, int remaintime)
        {
            _conscription.DayCount = count;
            _conscription.RemainTime = remaintime;
        }

        public int GetMCBuyCount()
        {
            return _player.MCBuyCount;
        }

        public void UpdateMCBuyCount(int count)
        {
            _player.MCBuyCount = count;
        }

        public  int GetLoginDay() 
        {
            return _player.LoginDay;
        }

        public  void UpdateLoginDay(int day) 
        {
            _player.LoginDay = day;     
        }

        /// <summary>
        /// day is 1-based: day 1 reads index 0. A day of 0 or a day past the array length throws
        /// IndexOutOfRangeException.
        /// </summary>
        public bool GetLoginReceiveRequital(int day) 
        {
            return _player.ListLoginReceiveRequital[day - 1];
        }

        /// <summary>
        /// Spreads a server bitmask over ListLoginReceiveRequital. A '0' character sets an entry
        /// true and a '1' sets it false.
        /// </summary>
        public void UpdateLoginReceiveRequital(int val) 
        {
            string conv_str = CommonUtil.GetInstance().IntToBinary(val);
        
            // Requires IntToBinary to return at least 32 characters, otherwise ToCharArray throws.
            char[] buffer = conv_str.ToCharArray(0, 32);

            int j = 31;

            // Element i reads character 31 - i: element 0 reads the last character, element 1 the
            // one before it, and so on. The array must therefore have at most 32 entries.
            for (int i = 0; i < _player.ListLoginReceiveRequital.Length; i++ ) {            

                if (buffer[j] == '0') {
                    _player.ListLoginReceiveRequital[i] = true;
                }
                else {
                    _player.ListLoginReceiveRequital[i] = false;
                }

                j--;
            }
        }
    
        public int GetLastCBattleID()
        {
            return _player.LastCBattleID;
        }

        public void UpdateLastCBattleID(int val)
        {
            _player.LastCBattleID = val;
        }

        public int GetTutorialChar()
        {
            return _player.TutorialChar;
        }

        public void UpdateTutorialChar(int id)
        {
            _player.TutorialChar = id;
        }

        public int ConscriptionFreeCount() 
        {
            return _conscription.DayCount;
        }

        public void UpdateConscriptionFreeCount(int cnt)
        {
            _conscription.DayCount = cnt;
        }

        public int ConscriptionFreeRemainTime()  
        {
            return _conscription.RemainTime;
        }

        public void UpdateConscriptionFreeRemainTime(int val)
        {
            _conscription.RemainTime = val;
        }

        public char[] GetGameBuff()
        {
            return _player.GameBuff;
        }

        /// <summary>
        /// Turns buff into one '0'/'1' character per bit, with index 0 holding bit 0, then notifies
        /// the buff UI.
        /// </summary>
        public void UpdateGameBuff(int buff)
        {
            // The binary digits are parsed back as a decimal number only so that the D5 format can
            // left-pad them with zeros. For example, 6 gives "110", which parses to 110 and
            // formats to "00110".
            string convStr = System.Convert.ToString(buff, 2);

            convStr = string.Format("{0:D5}", System.Convert.ToInt32(convStr));

            char[] tempBuff = convStr.ToCharArray(0, convStr.Length);

            //비트 전체 순서 변경
            Array.Reverse(tempBuff);

            // 버프 정보 갱신
            _player.GameBuff = tempBuff;
            

            // 버프 UI Update
            EventDispatcher.
                NetworkEventDispatcher.
                GetInstance().
                UpdateGameBuffAction();
        }

        /// <summary>
        /// Empties the list in place, keeping the same list object that GetTotalRanking hands out.
        /// </summary>
        public void ClearTotalRanking()
        {

            for (int i = TotalRanking.Count - 1; 0 <= i; i--)
            {
                TotalRanking.RemoveAt(i);
            }

            TotalRanking.Clear();

        }

        public void AddTotalRanking(VoUdMainRanking obj)
        {
            TotalRanking.Add(obj);
        }

        /// <summary>
        /// Appends without clearing, so loading a fresh page on top of old data keeps both. Clear
        /// first to replace. Duplicate entries are kept as they come.
        /// </summary>
        public void AddTotalRanking(List<VoUdMainRanking> listranking)
        {
            foreach (VoUdMainRanking ranking in listranking)
            {
                TotalRanking.Add(ranking);
            }
        }

        public void ClearGreenRanking()
        {
            for (int i = GreenRanking.Count - 1; 0 <= i; i--)
            {
                GreenRanking.RemoveAt(i);
            }

            GreenRanking.Clear();
        }

        public void AddGreenRanking(VoUdMainRanking obj)
        {
            GreenRanking.Add(obj);
        }

        public void AddGreenRanking(List<VoUdMainRanking> listranking)
        {
            foreach (VoUdMainRanking ranking in listranking)
            {
                GreenRanking.Add(ranking);
            }
        }

        public void ClearRedRanking()
        {
            for (int i = RedRanking.Count - 1; 0 <= i; i--)
            {
                RedRanking.RemoveAt(i);
            }

            RedRanking.Clear();

        }

        public void AddRedRanking(VoUdMainRanking obj)
        {
            RedRanking.Add(obj);
        }

        public void AddRedRanking(List<VoUdMainRanking> listranking)
        {
            foreach (VoUdMainRanking ranking in listranking)
            {
                RedRanking.Add(ranking);
            }
        }

        public void ClearBlueRanking()
        {
            for (int i = BlueRanking.Count - 1; 0 <= i; i--)
            {
                BlueRanking.RemoveAt(i);
            }

            BlueRanking.Clear();
        }

        public void AddBlueRanking(VoUdMainRanking obj)
        {
            BlueRanking.Add(obj);
        }

        public void AddBlueRanking(List<VoUdMainRanking> listranking)
        {
            foreach (VoUdMainRanking ranking in listranking)
            {
                BlueRanking.Add(ranking);
            }
        }


        /// <summary>
        /// Returns the internal list itself, so changes made by callers alter this DAO's data.
        /// </summary>
        public List<VoUdMainRanking> GetTotalRanking()
        {
            return TotalRanking;
        }

        public List<VoUdMainRanking> GetGreenRanking()
        {
            return GreenRanking;
        }

        public List<VoUdMainRanking> GetRedRanking()
        {
            return RedRanking;
        }

        public List<VoUdMainRanking> GetBlueRanking()
        {
            return BlueRanking;
        }

       

		/// <summary>
		/// Stores the array reference as given. Later changes to that array by the caller show up
		/// here.
		/// </summary>
		public void UpdateNotice(string[] na)
		{
			_player.noticeAry = na;
		}

		public string[] GetNotice()
		{
			return _player.noticeAry;
		}



        #region 페이스북 친구 데이터 

		/// <summary>
		/// Registering stores the ID and sets the state to 1. LeaveFaceBook and SetFaceBookState
		/// can later overwrite that state.
		/// </summary>
		public void RegisterFaceBook(double facebookid)
		{
			_facebook.FaceBookID = facebookid;
			_facebook.FaceBookState = 1;
		}

		/// <summary>
		/// The state is always stored. FB.Logout() is called only when the state is -1 and
		/// GameConfig's LoginType is not 1.
		/// </summary>
		public void LeaveFaceBook(int state)
		{
			_facebook.FaceBookState = state;

            if (GameConfig.GetInstance().LoginType != 1 && state == -1)
            {
                FB.Logout();
            }
		}

		/// <summary>
		/// No duplicate check is made, so the same ID added twice is counted twice by
		/// FaceBookFriendCount.
		/// </summary>
		public void AddFaceBookFriend(double facebookid)
		{
			_facebook.ListFriendID.Add(facebookid);			
		}

		public List<double> GetFaceBookFriend()
		{
			return _facebook.ListFriendID;
		}

		public int FaceBookFriendCount()
		{
			return _facebook.ListFriendID.Count;
		}

		public void SetFaceBookState(int state)
		{
			_facebook.FaceBookState = state;
		}

		public int GetFaceBookState()
		{
			return _facebook.FaceBookState;
		}

		public void SetFaceBookCount(int count)
		{
			_facebook.FaceBookCount = count;
		}

		public int GetFaceBookCount()
		{
			return _facebook.FaceBookCount;
		}
		
		public void SetFaceBookTodayCount(int count)
		{
			_facebook.FaceBookTodayCount = count;
		}

		public int GetFaceBookTodayCount()
		{
			return _facebook.FaceBookTodayCount;
		}

		public void SetFaceBookID(double id)
		{
			_facebook.FaceBookID = id;
		}

		public double GetFaceBookID()
		{
			return _facebook.FaceBookID;
		}
		
		public void SetFaceBookName(string name)
		{
			_facebook.FaceBookName = name;
		}

		public string GetFaceBookName()
		{
			return _facebook.FaceBookName;
		}
        #endregion


        /// <summary>
        /// Builds one human-readable reward line per server entry and pushes each onto the
        /// time-event stack held by UserDataManager's Player.
        /// </summary>
        public void ServerEventRequital(Sfs2X.Entities.Data.ISFSArray isfsary)
        {


            // An empty array still pushes one empty message, so the stack gets an entry for this
            // call either way.
            if (isfsary.Size() <= 0)
            {
                UserDataManager.GetInstance().Player.PushTimeEventMsg(string.Empty);
                return;
            }

            for (int i = 0; i < isfsary.Size(); i++)
            {

                // Indices 0 through 14 are always read, so each entry must have at least 15 ints.
                // Shorter arrays throw IndexOutOfRangeException.
                int[] eventdata = isfsary.GetIntArray(i);


                int bsoldier = eventdata[0];
                int rfood = eventdata[1];
                int rwood = eventdata[2];
                int rmetal = eventdata[3];
                int rmarble = eventdata[4];
                int rgold = eventdata[5];
                int cexp = eventdata[6];
                int curmil = eventdata[7];
                int bexpbook = eventdata[8];
                int gtoken = eventdata[9];
                int rtoken = eventdata[10];
                int batoken = eventdata[11];


                int teamtoken = eventdata[12];
                int gcoin = eventdata[13];
                int stoken = eventdata[14];


                // Each positive amount adds "label: amount", with ", " before every part except
                // the first; zero or negative amounts add nothing. For example, 5 at index 0, 0 at
                // index 1 and 3 at index 2 give "<UI_REWARD_0017_TYPE text>: 5,
                // <UI_REWARD_0015_TYPE text>: 3".
                string msg = string.Empty;

                if (bsoldier > 0)
                {
                    msg = GameDataManager.GetInstance().GetLang("UI_REWARD_0017_TYPE") + ": " + bsoldier;
                }
                if (rfood > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0013_TYPE") + ": " + rfood;
                }
                if (rwood > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0015_TYPE") + ": " + rwood;
                }
                if (rmetal > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0016_TYPE") + ": " + rmetal;
                }
                if (rmarble > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0014_TYPE") + ": " + rmarble;
                }
                if (rgold > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0018_TYPE") + ": " + rgold;
                }
                if (cexp > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0024_TYPE") + ": " + cexp;
                }
                if (curmil > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0012_TYPE") + ": " + curmil;
                }
                if (bexpbook > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0025_TYPE") + ": " + bexpbook;
                }
                if (gtoken > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0022_TYPE") + ": " + gtoken;
                }
                if (rtoken > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0023_TYPE") + ": " + rtoken;
                }
                if (batoken > 0)
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0020_TYPE") + ": " + batoken;
                }
                if (teamtoken > 0)  // 팀 아레나에서 추가된 토큰
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN_0001") + ": " + teamtoken;
                }
                if (gcoin > 0)  // 팀 아레나에서 추가된 골드
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN_0002") + ": " + gcoin;
                }
                if (stoken > 0)  // 팀 아레나에서 추가된 보석
                {
                    if (msg.Length > 0)
                    {
                        msg += ", ";
                    }

                    msg += GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN_0003") + ": " + stoken;
                }



                #region 영웅각성 아이템
                // When the array is longer than 15, indices 15 to 17 are read as three item
                // counts, so such arrays must have at least 18 entries.
                if (eventdata.Length > 15) //각성아이템A가 추가되면서 15인덱스에 들어옴 
                {
                    int a_cnt = eventdata[15];
                    int b_cnt = eventdata[16];
                    int c_cnt = eventdata[17];

                    if (a_cnt > 0)  // A
                    {
                        if (msg.Length > 0)
                        {
                            msg += ", ";
                        }
                        // These parts pass the count to ConvTagMsg together with the localized
                        // text, instead of appending ": amount" like the fields above.
                        msg += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems1"), a_cnt);
                    }

                    if (b_cnt > 0)  // B
                    {
                        if (msg.Length > 0)
                        {
                            msg += ", ";
                        }
                        msg += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems2"), b_cnt);
                    }
                    if (c_cnt > 0)  // C
                    {
                        if (msg.Length > 0)
                        {
                            msg += ", ";
                        }
                        msg += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems3"), c_cnt);
                    }
                }
                #endregion


                //21.12.이벤트 입장권및 아이템 쪽입력
                if (18 < eventdata.Length)
                {
                    // Each optional block is a triple of category code, item ID and amount. The
                    // block starting at 18 is read when the length exceeds 18 and needs indices up
                    // to 20.
                    int ed_eventbox_c = eventdata[18];
                    int ed_eventbox_id = eventdata[19];
                    int ed_eventbox_v = eventdata[20];

                    // Category 1 looks the ID up in the normal item table, 2 in the parts table
                    // and 3 in the treasure box table. Any other code adds nothing to the message,
                    // and the item's Name is passed through GetLang before " xamount" is appended.
                    if (ed_eventbox_c == 1){    // 일반 아이템
                    Model.GameData.vo.VoGdNormalItem ed_eventbox_normal = GameDataManager.GetInstance().GetNormalItemData(ed_eventbox_id);
                    if (msg.Length > 0){msg += ", ";}
                    msg += GameDataManager.GetInstance().GetLang(ed_eventbox_normal.Name) + " x" + ed_eventbox_v;
                    }
                    else if (ed_eventbox_c == 2){   // 파츠
                        Model.GameData.vo.VoGdPartsItem ed_eventbox_parts = GameDataManager.GetInstance().GetPartItemData(ed_eventbox_id);
                        if (msg.Length > 0){msg += ", ";}
                        msg += GameDataManager.GetInstance().GetLang(ed_eventbox_parts.Name) + " x" + ed_eventbox_v;
                    }
                    else if (ed_eventbox_c == 3){   // 보물상자
                        Model.GameData.vo.VoGdTreasureBoxItem ed_eventbox_treasure = GameDataManager.GetInstance().GetTreasureBoxItemIData(ed_eventbox_id);                        
                        if (msg.Length > 0){msg += ", ";}
                        msg += GameDataManager.GetInstance().GetLang(ed_eventbox_treasure.Name) + " x" + ed_eventbox_v;
                    }
                }
                
                // 이벤트 입장권 부분 확장 스테이지 입장권 참조
                if (21 < eventdata.Length)
                {
                    // The second triple, at indices 21 to 23, is read when the length exceeds 21
                    // and uses the same three-category lookup.
                    int ed_newsticket_c = eventdata[21];
                    int ed_newsticket_id = eventdata[22];
                    int ed_newsticket_v = eventdata[23];

                    if (ed_newsticket_c == 1){    // 일반 아이템
                    Model.GameData.vo.VoGdNormalItem ed_newsticket_normal = GameDataManager.GetInstance().GetNormalItemData(ed_newsticket_id);
                    if (msg.Length > 0){msg += ", ";}
                    msg += GameDataManager.GetInstance().GetLang(ed_newsticket_normal.Name) + " x" + ed_newsticket_v;
                    }
                    else if (ed_newsticket_c == 2){   // 파츠
                        Model.GameData.vo.VoGdPartsItem ed_newsticket_parts = GameDataManager.GetInstance().GetPartItemData(ed_newsticket_id);
                        if (msg.Length > 0){msg += ", ";}
                        msg += GameDataManager.GetInstance().GetLang(ed_newsticket_parts.Name) + " x" + ed_newsticket_v;
                    }
                    else if (ed_newsticket_c == 3){   // 보물상자
                        Model.GameData.vo.VoGdTreasureBoxItem ed_newsticket_treasure = GameDataManager.GetInstance().GetTreasureBoxItemIData(ed_newsticket_id);                        
                        if (msg.Length > 0){msg += ", ";}
                        msg += GameDataManager.GetInstance().GetLang(ed_newsticket_treasure.Name) + " x" + ed_newsticket_v;
                    }
                }

                // 추가 보상 아이템
                if (24 < eventdata.Length)
                {
                    // The third triple, at indices 24 to 26, follows the same pattern and is read
                    // when the length exceeds 24.
                    int ed_extra_c = eventdata[24];
                    int ed_extra_id = eventdata[25];
                    int ed_extra_v = eventdata[26];

                    if (ed_extra_c == 1){    // 일반 아이템
                        Model.GameData.vo.VoGdNormalItem ed_extra_normal = GameDataManager.GetInstance().GetNormalItemData(ed_extra_id);
                        if (msg.Length > 0){msg += ", ";}
                        msg += GameDataManager.GetInstance().GetLang(ed_extra_normal.Name) + " x" + ed_extra_v;
                    }
                    else if (ed_extra_c == 2){   // 파츠
                        Model.GameData.vo.VoGdPartsItem ed_extra_parts = GameDataManager.GetInstance().GetPartItemData(ed_extra_id);
                        if (msg.Length > 0){msg += ", ";}
                        msg += GameDataManager.GetInstance().GetLang(ed_extra_parts.Name) + " x" + ed_extra_v;
                    }
                    else if (ed_extra_c == 3){   // 보물상자
                        Model.GameData.vo.VoGdTreasureBoxItem ed_extra_treasure = GameDataManager.GetInstance().GetTreasureBoxItemIData(ed_extra_id);
                        if (msg.Length > 0){msg += ", ";}
                        msg += GameDataManager.GetInstance().GetLang(ed_extra_treasure.Name) + " x" + ed_extra_v;
                    }
                }




                // Pushed once per entry, in array order. A consumer popping the stack therefore
                // sees the last entry's message first.
                UserDataManager.GetInstance().Player.PushTimeEventMsg(msg);
              
                
            }


           
        }

        /// <summary>
        /// Unlike the main rankings, fame rankings are only added one at a time.
        /// </summary>
        public void AddFameRanking(VoUdColonyRanking obj)
        {
            FameRanking.Add(obj);
        }

        /// <summary>
        /// Clears in place, so the list reference from GetFameRanking stays valid and simply
        /// becomes empty.
        /// </summary>
        public void ClearFameRanking()
        {
            FameRanking.Clear();
        }
        public List<VoUdColonyRanking> GetFameRanking()
        {
            return FameRanking;
        }

        /// <summary>
        /// Flags only the first entry whose OwnerPlayerID matches this player, then stops. If no
        /// entry matches, nothing changes.
        /// </summary>
        public void UpdateRankingRequitalState(bool state)
        {
            foreach (VoUdColonyRanking ranking in FameRanking)
            {
                if (ranking.OwnerPlayerID == Player.OwnerPlayerID)
                {
                    ranking.IsReceiveRequital = state;
                    return;
                }
            }

        }

        #region 각성아이템

        /// <summary>
        /// Sets all three awakening item counts together. The single-letter setters below change
        /// one count each.
        /// </summary>
        public void UpdateAwakeningCount(int acount, int bcount, int ccount)
        {
            _player.AAwakeningItem = acount;
            _player.BAwakeningItem = bcount;
            _player.CAwakeningItem = ccount;
        }

        public void UpdateAwakeningCount_A(int acount)
        {
            _player.AAwakeningItem = acount;
        }
        public void UpdateAwakeningCount_B(int bcount)
        {
            _player.BAwakeningItem = bcount;
        }
        public void UpdateAwakeningCount_C(int ccount)
        {
            _player.CAwakeningItem = ccount;
        }











        public int GetAwakeningCount_A()
        {
            return _player.AAwakeningItem;
        }
        public int GetAwakeningCount_B()
        {
            return _player.BAwakeningItem;
        }
        public int GetAwakeningCount_C()
        {
            return _player.CAwakeningItem;
        }
        #endregion



        #region  보물상자
        /// <summary>
        /// Stores the free jar count, which ClearJarData reads back through UserDataManager.
        /// </summary>
        public void UpdateFreeJarCount(int count)
        {
            _player.FreeJarCount = count;
        }

        /// <summary>
        /// Reads the 20 lowest slots of the mask into JarOpenState. A '1' character means open, the
        /// opposite mapping from UpdateLoginReceiveRequital.
        /// </summary>
        public void UpdateJarOpenState( int state )
        {
            string conv_str = CommonUtil.GetInstance().IntToBinary(state);

            char[] buffer = conv_str.ToCharArray(0, 32);

            // Slot i, counted from 1, reads character 32 - i and writes index i - 1. For example,
            // slot 1 reads character 31 into index 0. JarOpenState must hold at least 20 entries,
            // which ClearJarData ensures.
            int j = 31; // 배열은 0부터 시작하나 서버의 오픈스테이트는 1부터.. 1씩 빼서 조정
            for (int i = 1; i <= 20; i++)
            {

                if (buffer[j] == '0') {
                    _player.JarOpenState[i-1] = false;
                }
                else {
                    _player.JarOpenState[i-1] = true;
                }

                j--;
            }

        }
        
        /// <summary>
        /// Uses the same bit-to-slot mapping as UpdateJarOpenState, but writes into the jar item
        /// list, creating items when the list is short.
        /// </summary>
        public void UpdateJarReceiveState( int state)
        {
            string conv_str = CommonUtil.GetInstance().IntToBinary(state);

            char[] buffer = conv_str.ToCharArray(0, 32);
            
            int j = 31; // 배열은 0부터 시작하나 서버의 오픈스테이트는 1부터.. 1씩 빼서 조정
            for (int i = 1; i <= 20; i ++)
            {
                if (buffer[j] == '0') {
                    // While the list has fewer than 20 items, each iteration appends a new item
                    // instead of updating slot i - 1. From an empty list this builds items 0 to 19
                    // in slot order. From a list of 5, iterations 1 to 15 append and iterations 16
                    // to 20 update items 15 to 19.
                    if (_player.ListJarItems.Count < 20) {                        
                        _player.ListJarItems.Add(new VoUdJarItem(false));
                    }
                    else {
                        _player.ListJarItems[i-1].SetIsReveiveState(false);
                    }
                    
                }
                else {
                    if (_player.ListJarItems.Count < 20)
                    {
                        _player.ListJarItems.Add(new VoUdJarItem(true));
                    }else {
                       _player.ListJarItems[i-1].SetIsReveiveState(true);
                    }
                    
                }

                j--;
            }
        }
        

        //자료 모두 초기화
        public void ClearJarData() {
            // Resets counters, allocates a fresh 20-slot open-state array and a new empty item
            // list. Callers holding the old array or list keep the old objects.
            UnityEngine.Debug.Log("ClearJarData()");
            _player.JarCountOfBuy = 0;
            _player.JarCountOfInit = 0;
            _player.JarOpenState = null;
            _player.JarOpenState = new bool[20];

            // The free jar count is not zeroed but re-read from UserDataManager's Player.
            _player.FreeJarCount = UserDataManager.GetInstance().Player.GetFreeJarCount();

            // Clearing and then replacing leaves any list previously returned by GetJarPN empty,
            // rather than holding stale items.
            _player.ListJarItems.Clear();
            _player.ListJarItems = null;
            _player.ListJarItems = new List<VoUdJarItem>();
        }

        public void UpdateJarCountOfBuy(int count)
        {
            _player.JarCountOfBuy = count;
        }

        public void UpdateJarCountOfInit(int count)
        {
            _player.JarCountOfInit = count;
        }

        /// <summary>
        /// Does nothing while the item list is empty. Otherwise eobjid[i] goes to item i, so eobjid
        /// must not be longer than the list or the index throws.
        /// </summary>
        public void SetJarTable(int[] eobjid) {
            if (_player.ListJarItems.Count == 0)
                return;

            for (int i = 0; i < eobjid.Length; i++) {
                _player.ListJarItems[i].SetJarTable(eobjid[i]);
            }
        }

        /// <summary>
        /// Same rule as SetJarTable: the pn array is matched to items by position and must not
        /// exceed the list's length.
        /// </summary>
        public void SetJarPN(int[] pn) {
            if (_player.ListJarItems.Count == 0)
                return;

            for (int i = 0; i < pn.Length; i++) {
                _player.ListJarItems[i].SetJarPN( pn[i] );
            }
        }

        /// <summary>
        /// Returns the live item list, which ClearJarData later replaces with a new list.
        /// </summary>
        public List<VoUdJarItem> GetJarPN()
        {
            return _player.ListJarItems;
        }

        public int GetJarCountOfBuy()
        {
            return _player.JarCountOfBuy;
        }

        public int GetFreeJarCount()
        {
            return _player.FreeJarCount;
        }

        public bool[] GetJarOpenState()
        {
            return _player.JarOpenState;
        }

        public int GetJarCountOfInit()
        {
            return _player.JarCountOfInit;
        }
        #endregion 보물상자

        // 영웅 스탯 초기화 패킷
        public void UpdateItemResetCount(int count)
        {
            // A plain store of the reset count, with no event and no bounds check.
            _player.ItemResetCount = count;
        }
        public int GetItemResetCount()
        {
            return _player.ItemResetCount;
        }

        // VIP 패킷 
        public void UpdateVIPPoint(int point)
        {
            // The VIP point is stored separately from EVIPID, and neither setter updates the
            // other.
            _player.VIPPoint = point;
        }
        public int GetVIPPoint()
        {
            return _player.VIPPoint;
        }

        // 메인에서 FaceBookSyncType

        public void UpdateFBSyncType(int type)
        {
            // Stored as given, with no event and no check on the value.
            _player.FBSyncType = type;
        }
        public int GetFBSyncType()
        {
            return _player.FBSyncType;
        }
    }
}
