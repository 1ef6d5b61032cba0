/*
 * Holds the client-side state of the ship-making workshop. It stores artisans resolved by id from
 * GameDataManager, per-worker tables for levels, experience, rebirth flags and skills, and a list
 * of making rooms plus the one room the player has entered. Worker setters derive a total level
 * and normal and high rates from the skills, and rebirth resets one worker and rebuilds those
 * totals. Room methods upsert rooms by id, apply member and rate changes to the entered room, and
 * clear it whenever its own room is removed.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using System.Collections.Generic;


namespace Model.UserData.Dao
{
    public class DaoUdWorkShop
    {
        /// <summary>
        /// Artisan slots per difficulty with two, three and four entries, filled from nine ids by
        /// SetDifficalty.
        /// </summary>
        private VoGdArtisan[] LowDifficulty;    
        private VoGdArtisan[] NormalDifficulty;
        private VoGdArtisan[] HighDifficulty;
        private VoGdArtisan[] VisitArtisan;
        /// <summary>
        /// The five most recent visiting artisans; once all five are full, the oldest sits at index
        /// 0.
        /// </summary>
        private VoGdArtisan[] LastMeetArtisan;    
        /// <summary>
        /// Indexed by artisan id minus one, covering ids 1 to 12; a null slot means that artisan
        /// has not been met.
        /// </summary>
        private VoGdArtisan[] MeetEArtisan;    

        private int VisitCount;                          
        private List<VoUdMakeShipRoom> ListMakeShipRooms;
        private int RoomCount;                           
        private VoUdMakeShipRoom CurrentRoom;            
        private int MakeCount;                           
        private int BeforePrice;                         
        private int Price;  
        private int Level;
        /// <summary>
        /// Sums of skill bonuses, rebuilt from zero by SetWorkerSkill and by WorkerRebirth.
        /// </summary>
        private int HighRate;
        private int NormalRate;

        private int RemainTime;        
        private int IsWait;
        
        private VoGdShip LastMakeShip;

        /// <summary>
        /// WorkerRebirth gives each worker two skill slots: worker n uses WorkerSkill slots 2n-2
        /// and 2n-1.
        /// </summary>
        private int[] Levels;
        private int[] Exps;
        private int[] Rebirth;
        private VoGdShipWorkerSkillType[] WorkerSkill;
     

        public DaoUdWorkShop ()
        {            
           
            LowDifficulty = new VoGdArtisan[2];
            NormalDifficulty = new VoGdArtisan[3];
            HighDifficulty = new VoGdArtisan[4];
            VisitArtisan = new VoGdArtisan[3];
            LastMeetArtisan = new VoGdArtisan[5];
            MeetEArtisan = new VoGdArtisan[12];  
            LastMakeShip = new VoGdShip();         
            Levels = new int[10];
            Exps = new int[10];            
            Rebirth = new int[10];            
            WorkerSkill = new VoGdShipWorkerSkillType[20];
            
            ListMakeShipRooms = new List<VoUdMakeShipRoom>();
            
        }

        public void SetDifficalty(int[] difficulty)
        {
            // Needs at least nine ids: 0–1 go to low, 2–4 to normal and 5–8 to high. A shorter
            // array throws IndexOutOfRangeException partway, leaving the earlier slots already
            // set.
            LowDifficulty[0] = GameDataManager.GetInstance().GetEArtisan(difficulty[0]);
            LowDifficulty[1] = GameDataManager.GetInstance().GetEArtisan(difficulty[1]);
            NormalDifficulty[0] = GameDataManager.GetInstance().GetEArtisan(difficulty[2]);
            NormalDifficulty[1] = GameDataManager.GetInstance().GetEArtisan(difficulty[3]);
            NormalDifficulty[2] = GameDataManager.GetInstance().GetEArtisan(difficulty[4]);
            HighDifficulty[0] = GameDataManager.GetInstance().GetEArtisan(difficulty[5]);
            HighDifficulty[1] = GameDataManager.GetInstance().GetEArtisan(difficulty[6]);
            HighDifficulty[2] = GameDataManager.GetInstance().GetEArtisan(difficulty[7]);
            HighDifficulty[3] = GameDataManager.GetInstance().GetEArtisan(difficulty[8]);  
        }
        public VoGdArtisan[] GetDifficalty(int level)
        {
            // Levels 1 to 3 return the stored array itself, so the caller's changes show up here.
            // Any other level returns null.
            switch(level)
            {
                case 1:
                    return LowDifficulty;                 
                case 2:
                    return NormalDifficulty;                 
                case 3:
                    return HighDifficulty;
                default:
                    return null;
            }
        }

        public void SetLastVisitArtisan(int[] LastArtisan)
        {
            // Writes positions from 0 upward and leaves the rest unchanged; more than five ids
            // throws IndexOutOfRangeException.
            for (int i = 0; i < LastArtisan.Length; i++)
            {
                LastMeetArtisan[i] = GameDataManager.GetInstance().GetEArtisan(LastArtisan[i]);                    
            }
        }
        public void AddLastVisitArtisan(int LastArtisan)
        { 
            // Fills the first empty slot. When all five are full, it shifts every entry one place
            // toward index 0, dropping the oldest, and writes the new artisan at index 4. Example:
            // A,B,C,D,E plus F becomes B,C,D,E,F.
            int Count = 0; 
            for (int i = 0; i < 5 ; i ++)
            {
                if( LastMeetArtisan[i] ==  null  )
                {
                    LastMeetArtisan[i] = GameDataManager.GetInstance().GetEArtisan((int)LastArtisan);
                    return;
                } 
                else
                  Count++;   
            }
            // Count can only reach 5 here, because any null slot returned early above.
            if( Count == 5)
            {
                for ( int i = 0 ; i < 5 ; i ++)
                {
                    if( i == 4 )
                        LastMeetArtisan[i] = GameDataManager.GetInstance().GetEArtisan((int)LastArtisan);     //Enter artisan value add to lastmeetartisan
                    else
                        LastMeetArtisan[i] = LastMeetArtisan[i+1];
                } 
            }     
        }
        public VoGdArtisan[] GetLastVisitArtisan()
        {
            return LastMeetArtisan;
        }

        public void SetMeetArtisanInfo(int eartisanid)
        {
                // Treats eartisanid as a set of met-artisan bits. Reading backward from index 31,
                // the last character decides artisan 1, the one before it artisan 2, and so on up
                // to artisan 12. Example: a string ending in "01" puts artisan 1 in slot 0 and
                // null in slot 1. ToCharArray(0, 32) needs a string of at least 32 characters.
                string strBinary = Util.CommonUtil.GetInstance().IntToBinary(eartisanid);
                char[] cBinary = strBinary.ToCharArray(0, 32);
                int j = 31;
                for (int i = 1; i <= 12; i++)
                {
                    if (cBinary[j] == '0')
                        MeetEArtisan[i - 1] = null;
                    else
                        MeetEArtisan[i - 1] = GameDataManager.GetInstance().GetEArtisan(i);
                    j--;
                }                                                          
        }        
        public void SetEmployArtisan(int id)
        {
            // id is 1-based; 0 or anything above 12 throws. Same effect as AddMeetArtisan.
            MeetEArtisan[id-1] = GameDataManager.GetInstance().GetEArtisan(id);
        }
        public VoGdArtisan[] GetMeetArtisanInfor()
        {
            return MeetEArtisan;
        }

        public void SetVisitArtisan(int[] artisan)
        {
            // Overwrites slots from 0 upward; more than three ids throws IndexOutOfRangeException.
            for (int i = 0; i < artisan.Length; i++)            
                VisitArtisan[i] = GameDataManager.GetInstance().GetEArtisan(artisan[i]);                                      
        }
        public VoGdArtisan[] GetVisitArtisan()
        {
            return VisitArtisan;
        }

        public void AddMeetArtisan(int eartisanid)
        {
            MeetEArtisan[eartisanid - 1] = GameDataManager.GetInstance().GetEArtisan(eartisanid);
        }

        public void SetVisitCount(int count)
        {
            this.VisitCount=count;
        }
        public int GetVisitCount()
        {
            return VisitCount;
        }

        public void SetWaittingTime(int waittingtime)
        {
            this.RemainTime = waittingtime;
        }
        public int GetWaittingTime()
        {
            return RemainTime;
        }
        public void SetIsWait(int val)
        {
            this.IsWait = val;
        }
      
        public void SetMakeCount(int count)
        {
            this.MakeCount = count;
        }
        public int GetMakeCount()
        {
            return MakeCount;
        }

        public void SetLevel(int [] levels)  
        {   
            // Stores the caller's array, not a copy, and sets the total level to its sum (levels
            // {3,1,2} give 6). SetWorkerSkill adds its bonus to this sum without resetting it, so
            // SetLevel must run first.
            Levels = levels;
            this.Level = 0;
            foreach (int l in levels)
            {
                this.Level += l;
            }                    
        }
        public int []  GetWorkerLevels()
        {
            return Levels;
        }
        public int GetTotalLevel()
        {
            return Level;
        }
        public int GetLevel(int index)
        {
            // index is 0-based here, unlike the 1-based idx of WorkerRebirth.
            return Levels[index];
        }

        public void SetExp(int [] exps)
        {          
              // Keeps the caller's array, so later writes by WorkerRebirth modify that same array.
              Exps = exps;            
        }
        public int GetExp(int index)
        {
            return Exps[index];
        }

        public void SetRebirth( int[] rebirth)
        {
            
                Rebirth = rebirth;
            
        }
        public bool GetReBorn(int index)
        {
            // An out-of-range index returns false instead of throwing; a worker counts as reborn
            // only when its flag is exactly 1.
            if (index >= 0 && index < Rebirth.Length)
            {
                return Rebirth[index] == 1;
            }
            else
                return false;
        }

        public void SetWorkerSkill(int [] skills)
        {
            // Each id resolves to a skill type; an id that resolves to null leaves its slot null
            // and adds nothing. Types 1 and 3 add 2 and 3 to NormalRate, types 2 and 4 add 2 and 3
            // to HighRate, and type 5 adds one level. Example: types {1,4,5} give NormalRate 2,
            // HighRate 3 and Level +1. Slots past skills.Length keep their old contents; more than
            // 20 ids throws.
            this.NormalRate = 0;
            this.HighRate =0;
            for (int i = 0; i < skills.Length; i++)
            {
                WorkerSkill[i] = null;
                WorkerSkill[i] = GameDataManager.GetInstance().GetShipWorkerSkillType(skills[i]);
                if (WorkerSkill[i] == null)
                    continue;
                else
                {
                    if (WorkerSkill[i].idx == 1)
                        this.NormalRate += 2;
                    if (WorkerSkill[i].idx == 2)
                        this.HighRate += 2;
                    if (WorkerSkill[i].idx == 3)
                        this.NormalRate += 3;
                    if (WorkerSkill[i].idx == 4)
                        this.HighRate += 3;
                    if (WorkerSkill[i].idx == 5)
                        this.Level += 1;
                }
            }                
        }

        public int GetNormalRate()
        {
            return NormalRate;
        }
        public int GetHighRate()
        {
            return HighRate;
        }
        public VoGdShipWorkerSkillType GetWorkerSkill(int index)
        {
            return WorkerSkill[index];
        }
        



        public void SetMakeShipPrice(int price)
        {
            this.Price =  price;
        }
        public int GetMakeShipPrice()
        {
            return Price;
        }

        public void SetBeforeMakeShipPrice(int price)
        {
            this.BeforePrice = price;
        }
        public int GettBeforeMakeShipPrice()
        {
            return BeforePrice;
        }


        public void WorkerRebirth(int idx)
        {               
            // idx is 1-based. The worker is reset to level 1, marked reborn, given zero exp and
            // has both skill slots cleared. Example: idx 3 writes Levels[2] and clears slots 4 and
            // 5.
            Levels[idx - 1] = 1;
            Rebirth[idx - 1] = 1;                                    
            Exps[idx-1] = 0;
            
            WorkerSkill[(idx - 1) * 2] = null;
            WorkerSkill[(idx - 1) * 2 + 1] = null;

            // Unlike SetWorkerSkill, this rebuilds the total level and both rates from zero across
            // all twenty slots, using the same bonus table.
            Level = 0;
            foreach (int l in Levels)
            {
                this.Level += l;
            }

            this.NormalRate = 0;
            this.HighRate = 0;
            for (int i = 0; i < WorkerSkill.Length; i++)
            {                
                if (WorkerSkill[i] == null)
                    continue;
                else
                {
                    if (WorkerSkill[i].idx == 1)
                        this.NormalRate += 2;
                    if (WorkerSkill[i].idx == 2)
                        this.HighRate += 2;
                    if (WorkerSkill[i].idx == 3)
                        this.NormalRate += 3;
                    if (WorkerSkill[i].idx == 4)
                        this.HighRate += 3;
                    if (WorkerSkill[i].idx == 5)
                        this.Level += 1;
                }
            }
        }


        /// <summary>
        /// 제작방 목록 추가 
        /// </summary>
      
        public void AddRoom(VoUdMakeShipRoom rm)
        {
            // Upsert by RoomID: an existing room takes rm's data through SetRoom and keeps its
            // identity, so a CurrentRoom pointing at it sees the update; otherwise rm is appended.
            foreach (VoUdMakeShipRoom scroom in ListMakeShipRooms)
            {
                if( scroom.RoomID == rm.RoomID)
                {
                    scroom.SetRoom(rm);                    
                    return;
                }                
            }
            ListMakeShipRooms.Add(rm); 
        } // end of method.

        /// <summary>
        /// 제작방 목록 반환 
        /// </summary>
        public List<VoUdMakeShipRoom> GetRoomList()
        {
            return ListMakeShipRooms;
        } // end of method.

        /// <summary>
        /// 제작방 갯수 지정 
        /// </summary>
        public void MakeShipCount(int roomcount)
        {
            this.RoomCount = roomcount;
        } // end of method.

        /// <summary>
        /// 제작방 갯수 반환 
        /// </summary>
        public int GetRoomCount()
        {
            return RoomCount;
        }

        /// <summary>
        /// 대장장이 방입장 
        /// </summary>
        public void SetPlayerRoom(VoUdMakeShipRoom rm)
        {
            // CurrentRoom becomes the passed object, which need not be in ListMakeShipRooms; a
            // null rm throws on ResetMemberCount.
            CurrentRoom = rm;
            CurrentRoom.ResetMemberCount();
        }

        public void SetPlayerRoom(double roomid, List<VoUdMakeShipWorker> workers,int normalrate, int highrate)
        {
            // Only a room already in the list can become current; an unknown roomid leaves
            // CurrentRoom unchanged. The workers list is stored by reference.
            foreach( VoUdMakeShipRoom room in ListMakeShipRooms)
            {
                if( room.RoomID == roomid)
                {
                    CurrentRoom = (room);
                    CurrentRoom.Workers = workers;
                    CurrentRoom.NormalRate = normalrate;
                    CurrentRoom.HighRate = highrate;
                    CurrentRoom.ResetMemberCount();
                    return;
                }
            }
                       
        }
        

        /// <summary>
        /// 입장한 대장장이 방 임시 정보 
        /// </summary>
        public VoUdMakeShipRoom GetCurrentRoom()
        {
            return CurrentRoom;
        }
        
        /// <summary>
        /// 제작방에 대장장이 추가 
        /// </summary>
        public void AddWorker(VoUdMakeShipWorker Worker)
        {
            // With no entered room, the worker is dropped without error.
            if (CurrentRoom == null)
                return;
            CurrentRoom.AddWorker(Worker);
        }

        public void AddWorker(double roomid, VoUdMakeShipWorker Worker, int normalrate , int highrate)
        {
            // Events for any room other than the entered one are ignored, so the worker list,
            // count and rates track only the current room.
            if( CurrentRoom != null && roomid == CurrentRoom.RoomID )
            {
                CurrentRoom.AddWorker(Worker);
                CurrentRoom.ResetMemberCount();
                CurrentRoom.NormalRate = normalrate;
                CurrentRoom.HighRate = highrate;
            }
        }
        /// <summary>
        /// 제작방 내용 반환 
        /// </summary>
        public VoUdMakeShipRoom GetMakeRoom(double roomid)
        {
            // Returns the first room with the id, or null when none matches.
            foreach( VoUdMakeShipRoom aRoom in ListMakeShipRooms)
            {
                if( aRoom.RoomID == roomid)
                {
                    return aRoom;
                } 
            }
            return null;
        } // end of method.

        
        /// <summary>
        /// 대장장이가 방으로 퇴장함. 
        /// </summary>
        public void LeaveWorker(double ownerplayerid,int normalrate , int highrate)
        {
			// Acts only on the entered room; no room id is checked.
			if (CurrentRoom == null)
                return;
			CurrentRoom.DeleteWorker(ownerplayerid);
			CurrentRoom.NormalRate = normalrate;
			CurrentRoom.HighRate = highrate;
			CurrentRoom.ResetMemberCount();

        }

        /// <summary>
        /// 대장장이방 입장자수 갱신 
        /// </summary>
        public void UpdateMemberCount(double roomid , int count)
        {
           // Only listed rooms are updated; an unknown id is a no-op.
           VoUdMakeShipRoom AMakeShipRoom = GetMakeRoom(roomid);
           if (AMakeShipRoom == null)
               return;
            AMakeShipRoom.MemberCount = count;
        }

        public void InitRemainTime()
        {
            // Also clears the wait flag, whereas SetRemainTime and SetWaittingTime change only the
            // time.
            RemainTime = 0;
            IsWait = 0;
        }

        public void SetRemainTime(int val)
        {
            RemainTime = val;
        }
        public void SetLastMakeShip( int eshipid1 )
        {
            LastMakeShip = GameDataManager.GetInstance().GetEShip( eshipid1 );
        }        
       
        public void RemoveCurrentRoom()
        {
         if (CurrentRoom==null)
            return;

         // The id is saved first because ClearCurrentRoom nulls CurrentRoom.
         double curroomid = CurrentRoom.RoomID;
         ClearCurrentRoom();
         // Stops at the first match from the end, so if an id repeats, only its last entry is
         // removed.
         for (int i = ListMakeShipRooms.Count - 1; 0 <= i; i--)
         {
             if (ListMakeShipRooms[i].RoomID == curroomid)
             {
                 ListMakeShipRooms.RemoveAt(i);
                 return; 
             }

         }   

        }
        
        public void RemoveRoom(double roomid)
        {
            if (CurrentRoom !=null &&CurrentRoom.RoomID == roomid)
            {
                ClearCurrentRoom();
            }
            // Drops CurrentRoom above first when it is the room being removed, so it never points
            // at an unlisted room.
            for (int i = ListMakeShipRooms.Count - 1; 0 <= i; i--)
            {
                if (ListMakeShipRooms[i].RoomID == roomid)
                {
                    ListMakeShipRooms.RemoveAt(i);
                    return;
                }
            }
        }

        public void RemoveAllRoom()
        {
            if (CurrentRoom != null)
            {
                // Keeps the entered room listed and removes every other room; walking backward
                // keeps RemoveAt from skipping entries.
                for (int i = ListMakeShipRooms.Count - 1; 0 <= i; i--)
                {
                    if (ListMakeShipRooms[i].RoomID == CurrentRoom.RoomID)
                    {                      
                        continue;
                    }
                    ListMakeShipRooms.RemoveAt(i);
                    
                }
            }
            else
            {
                for (int i = ListMakeShipRooms.Count - 1; 0 <= i; i--)
                {
                    ListMakeShipRooms.RemoveAt(i);
                }
            }
        }



        public VoGdShip GetLastShip()
        {
            return LastMakeShip;
        }

        public void DeleteRoomUser(double roomid , double ownerplayerid)
        {
            // Rooms not in the list are ignored, even when they are current. Removing any member
            // from the current room also clears CurrentRoom, whichever member was removed.
            VoUdMakeShipRoom room = GetMakeRoom(roomid); 
            if (room == null)
                return;
            room.DeleteWorker(ownerplayerid);
			room.ResetMemberCount();

            if (CurrentRoom== null)
                return;
            if (roomid == CurrentRoom.RoomID )
                ClearCurrentRoom();

        }

        public void ClearCurrentRoom()
        {
            CurrentRoom = null;
        }

    }
}
