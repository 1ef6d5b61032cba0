/*
 * Loads battle game data (armies, bosses, cities, a config table, NPCs and boss armies) from CSV
 * text assets and answers lookups over it. The assets come from the VMStartController on the scene
 * object named "Panel". The constructor runs all six loaders, so an instance can only be built
 * once that object and its text asset list exist. Each loader replaces its list before reading, so
 * a missing asset leaves an empty list rather than null. Lookups scan the lists in file order and
 * return the first match, while city navigation uses two hard-coded tables indexed by the current
 * city id.
 */
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao
{
    /// <summary>
    /// Holds one in-memory list per data table, filled once by the constructor; the getters return
    /// these same list objects, so a caller that edits a returned list changes what every other
    /// caller sees.
    /// </summary>
    public class DaoGdBattleInfo
    {
        private List<VoGdBattleArmy> _battlearmy;
        private List<VoGdBattleBoss> _battleboss;
        private List<VoGdBattleCity> _battlecity;
        /// <summary>
        /// Only the first row of this table is ever read, through GetBattleConfig.
        /// </summary>
        private List<VoGdBattleConfig> _batleConfig;
        private List<VoGdBattleNPC> _battleNPC;
        private List<VoGdBossArmy> _bossarmy;

        /// <summary>
        /// The loaders do not depend on one another, so their order here does not matter, but each
        /// one needs the "Panel" object to be findable at construction time.
        /// </summary>
        public DaoGdBattleInfo()
        {
            LoadEBattleArmy();
            LoadEBattleBoss();
            LoadEBattleCity();
            LoadEBattleConfig();
            LoadEBattleNPC();
            LoadEBossArmy();
        }

        /// <summary>
        /// Returns the stored list itself, the same object that GetBattleArmyList returns.
        /// </summary>
        public List<VoGdBattleArmy> GetAllBattleArmayData()
        {
            return _battlearmy;
        }

        /// <summary>
        /// Finds a boss by the city it belongs to rather than by its own idx; if several bosses
        /// share a city, only the first in file order is returned, and null means none.
        /// </summary>
        public VoGdBattleBoss GetBattleBossToCityID(int val)
        {
            foreach (var info in _battleboss)
            {
                if (info.EBattleCityID == val)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search on the boss's own idx; null when no row matches.
        /// </summary>
        public VoGdBattleBoss GetBattleBoss(int val)
        {
            foreach (var info in _battleboss)
            {
                if (info.idx == val)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the other lookups, this returns what the matched entry's Clon() yields instead of
        /// the stored entry itself; null when no NPC has that idx.
        /// </summary>
        public VoGdBattleNPC GetBattleNpc(int val)
        {
            foreach (var info in _battleNPC)
            {
                if (info.idx == val)
                {
                    return info.Clon();
                }
            }
            return null;
        }
        /// <summary>
        /// Linear search on city idx; null when no row matches. The parameterless overload below
        /// returns the whole list instead.
        /// </summary>
        public VoGdBattleCity GetBattleCity(int val)
        {
           
            foreach (var info in _battlecity)
            {
                if (info.idx == val)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search on boss army idx; null when no row matches.
        /// </summary>
        public VoGdBossArmy GetBossArmy(int val)
        {
            foreach (var info in _bossarmy)
            {
                if (info.idx == val)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the stored city list itself.
        /// </summary>
        public List<VoGdBattleCity> GetBattleCity()
        {
            return _battlecity;
        }

        // eBattleCityId : 현재 도시 아이디
        public List<VoGdBattleCity> GetNextBattleCity(int eBattleCityId)
        { 
            // Row n-1 holds the one or two city ids that follow city n, with 0 in an unused slot.
            // Only ids 1 to 17 are valid; any other id indexes outside the 17 rows and throws
            // IndexOutOfRangeException.
            int[,] table = { { 2,0 },{ 3, 4 },{ 5, 6 },{ 0,0},{0,0}
            ,{ 8, 0 },{0,0},  { 9, 0 },  { 10, 0 },  { 11, 0 },  { 12, 0 },  { 13, 0 },  { 14, 15 },  { 0, 0 },
            { 16, 17 },  { 0, 0 },  { 0, 0 } };
            // Results come out in _battlecity order, not in table column order. Example: id 2
            // reads row 1, {3,4}, so the cities with idx 3 and 4 are returned; id 4 reads {0,0}
            // and matches nothing unless a city has idx 0.
            List<VoGdBattleCity> retVoGdBattleCity=new List<VoGdBattleCity>();

            foreach(var city in _battlecity)
            {
                if (city.idx == table[eBattleCityId - 1,0])
                {
                    retVoGdBattleCity.Add(city);
                }
                if (city.idx == table[eBattleCityId - 1, 1])
                {
                    retVoGdBattleCity.Add(city);
                }
            }
            return retVoGdBattleCity;
        }

        // eBattleCityId : 현재 도시 아이디
        public List<VoGdBattleCity> GetBackBattleCity(int eBattleCityId)
        {
            // Entry n-1 is the single city id paired with city n as its way back. Example: id 10
            // reads table[9] = 9, and id 1 reads 0. As above, only ids 1 to 17 are in range.
            int[] table = { 0,1,2,2,3,3,4,4,5,9,10,11,12,13,13,15,15};
            List<VoGdBattleCity> retVoGdBattleCity = new List<VoGdBattleCity>();

            foreach (var city in _battlecity)
            {
                if (city.idx == table[eBattleCityId - 1])
                {
                    retVoGdBattleCity.Add(city);
                }
            }
            return retVoGdBattleCity;
        }

        /// <summary>
        /// Collects every army row of the given city in file order; the result is a new list and is
        /// empty, not null, when the city has none.
        /// </summary>
        public List<VoGdBattleArmy> GetArmyData(int val)
        {
            var infolist = new List<VoGdBattleArmy>();
            foreach (var info in _battlearmy)
            {
                if (info.EBattleCityID == val)
                {
                    infolist.Add(info);
                }
            }
           
            return infolist;
        }

        /// <summary>
        /// Gives an army's 1-based position among the armies of its own city, counted in file
        /// order; GetEBattleArmyID does the reverse mapping. Example: if a city's armies appear as
        /// idx 40, 41, 42, then 42 gives 3.
        /// </summary>
        public int GetMapIndex(int idx)
        {
            int retCount = 1;
            // If idx matches no army, curinfo is null and the next dereference throws
            // NullReferenceException, so callers must pass an idx that exists.
            var curinfo=GetBattleArmy(idx);
            foreach (var info in _battlearmy)
            {
                if (info.EBattleCityID != curinfo.EBattleCityID)
                    continue;
                if (info.idx == curinfo.idx)
                {
                    return retCount;
                }
                retCount++;
            }
            // Only reached if the army is not found in the scan, which cannot happen once
            // GetBattleArmy has already found it in the same list.
            return -1;
        }

        /// <summary>
        /// Counts the city's army rows, then adds 1 for every city id except the seven listed
        /// below, which get no extra. Example: 5 armies in city 7 gives 6, while 5 armies in city
        /// 22 gives 5.
        /// </summary>
        public int GetMaxBattleArmyCount(int ebattlecityid)
        {
            var retCount=0;
            foreach(var info in _battlearmy)
            {
                if (info.EBattleCityID == ebattlecityid)
                    retCount++;
            }
            if (ebattlecityid == 1)
                return retCount+0;
            if (ebattlecityid == 22)
                return retCount+ 0;
            if (ebattlecityid == 100)
                return retCount+ 0;
            if (ebattlecityid == 101)
                return retCount+ 0;
            if (ebattlecityid == 102)
                return retCount + 0;
            if (ebattlecityid == 103)
                return retCount + 0;
            if (ebattlecityid == 200)
                return retCount + 0;
            return retCount + 1;
        }

        // 성 아이디와 성내의 장수 버튼 아이디 정보로 eBattleArmyID 정보 리턴
        public int GetEBattleArmyID(int ebattlecityid,int idx)
        {
            int retCount = 0;
            foreach (var info in _battlearmy)
            {
                if (info.EBattleCityID != ebattlecityid)
                    continue;
                retCount++;
                if (retCount == idx)
                {
                    return info.idx;
                }
            }
            // When idx is 0, negative or past the city's last army, a computed id is returned
            // instead: 100000 plus the city id minus 1. Example: city 3 with four armies and idx 5
            // gives 100002.
            return 100000 + ebattlecityid - 1;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException if the battleconfig asset was missing or had no data
        /// rows, since the list is then empty.
        /// </summary>
        public VoGdBattleConfig GetBattleConfig()
        {
            return _batleConfig[0];
        }

        public void LoadEBattleArmy()
        {
            // GameObject.Find returns null when no active object has this name, and the next line
            // would then throw; the same lookup is repeated in every loader.
            var obj = GameObject.Find("Panel");
            var list = obj.GetComponent<VMStartController>().TextAssetList;
            // The "as" cast yields null when the entry is not a TextAsset, and the early return
            // then leaves the list empty.
            var ta = list["ebattlearmy"] as TextAsset;

            // The list is created before the null check so that the getters always have a list to
            // scan, even when the asset is missing.
            _battlearmy = new List<VoGdBattleArmy>();
            if (ta == null) return;
            var reader = new CSVReader(ta.text);
            // The header row is read first so that the column-name getters below can be used for
            // each data row.
            reader.ReadHeader();
            while (reader.Read())
            {
                var info = new VoGdBattleArmy();
                info.idx = reader.GetInt("idx");
                info.NPCTypeID = reader.GetInt("NPCTypeID");
                info.Name = reader.GetString("Name");
                info.EBattleCityID = reader.GetInt("EBattleCityID");
                info.EBattleArmyTypeID = reader.GetInt("EBattleArmyTypeID");

                info.PositionID = reader.GetInt("PositionID");
                info.EItemTypeID = reader.GetInt("EItemTypeID");
                info.EItemID = reader.GetInt("EItemID");                        
                info.DropItemRate = reader.GetFloat("DropItemRate");
                info.EHeroID = reader.GetInt("EHeroID");
                info.DropHeroRate = reader.GetFloat("DropHeroRate");
                info.DefaultExploit = reader.GetInt("DefaultExploit");
                info.MaxBattleCount = reader.GetInt("MaxBattleCount");
                info.ItemDropDesc = reader.GetInt("ItemDropDesc");
                info.FrontEBattleArmyID = reader.GetInt("FrontEBattleArmyID");
                info.ImageName = reader.GetString("ImageName");
                info.PosX = reader.GetInt("PosX");
                info.PosY = reader.GetInt("PosY");

                info.Desc = reader.GetString("Desc");

                info.AAwakeningRate = reader.GetFloat("AAwakeningRate");
                info.AAwakeningCount = reader.GetInt("AAwakeningCount");
                info.BAwakeningRate = reader.GetFloat("BAwakeningRate");
                info.BAwakeningCount = reader.GetInt("BAwakeningCount");
                info.CAwakeningRate = reader.GetFloat("CAwakeningRate");
                info.CAwakeningCount = reader.GetInt("CAwakeningCount");                                       
                _battlearmy.Add(info);
            }
        }

        /// <summary>
        /// Same load pattern as LoadEBattleArmy, reading the "ebattleboss" asset. Note that
        /// treasureBox is filled from the column spelled "treasurebox".
        /// </summary>
        public void LoadEBattleBoss()
        {
            var obj = GameObject.Find("Panel");
            var list = obj.GetComponent<VMStartController>().TextAssetList;
            var ta = list["ebattleboss"] as TextAsset;
            _battleboss = new List<VoGdBattleBoss>();
            if (ta == null) return;
            var reader = new CSVReader(ta.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var info = new VoGdBattleBoss();
                info.idx = reader.GetInt("idx");
                info.EBattleCityID = reader.GetInt("EBattleCityID");
                info.NPCLevel = reader.GetInt("NPCLevel");
                info.PositionID = reader.GetInt("PositionID");

                info.MinPlayerCount = reader.GetInt("MinPlayerCount");
                info.MaxPlayerCount = reader.GetInt("MaxPlayerCount");
                info.RequitalExploit = reader.GetInt("RequitalExploit");
                info.NPCArmyCount = reader.GetInt("NPCArmyCount");
                info.MaxVictoryCount = reader.GetInt("MaxVictoryCount");
                info.DropItemRate = reader.GetFloat("DropItemRate");
                info.EItemTypeID1 = reader.GetInt("EItemTypeID1");
                info.EItemID1 = reader.GetInt("EItemID1");
                info.ItemRate1 = reader.GetFloat("ItemRate1");
                info.EItemTypeID2 = reader.GetInt("EItemTypeID2");
                info.EItemID2 = reader.GetInt("EItemID2");
                info.ItemRate2 = reader.GetFloat("ItemRate2");
                info.FrontEBattleArmyID = reader.GetInt("FrontEBattleArmyID");
                info.ConutryAttackCount = reader.GetInt("ConutryAttackCount");
                info.PosX = reader.GetInt("PosX");
                info.PosY = reader.GetInt("PosY");
                info.ItemDropDesc = reader.GetInt("ItemDropDesc");

                info.treasureBox = reader.GetInt("treasurebox");
                info.offering = reader.GetInt("offering");

                info.imageName = reader.GetString("imageName");
                info.BossDesc = reader.GetString("BossDesc");
                info.title = reader.GetString("title");

                info.PartyOption = reader.GetInt("PartyOption");
                info.DropItemRate3 = reader.GetFloat("DropItemRate3");
                info.EItemTypeID3 = reader.GetInt("EItemTypeID3");
                info.EItemID3 = reader.GetInt("EItemID3");
                info.ItemCount3 = reader.GetInt("ItemCount3");

                info.DropItemRate4 = reader.GetFloat("DropItemRate4");
                info.EItemTypeID4 = reader.GetInt("EItemTypeID4");
                info.EItemID4 = reader.GetInt("EItemID4");
                info.ItemCount4 = reader.GetInt("ItemCount4");


                info.AAwakeningRate = reader.GetFloat("AAwakeningRate");
                info.AAwakeningCount = reader.GetInt("AAwakeningCount");
                info.BAwakeningRate = reader.GetFloat("BAwakeningRate");
                info.BAwakeningCount = reader.GetInt("BAwakeningCount");
                info.CAwakeningRate = reader.GetFloat("CAwakeningRate");
                info.CAwakeningCount = reader.GetInt("CAwakeningCount");

                _battleboss.Add(info);
            }
        }

        /// <summary>
        /// Same load pattern, reading the "ebattlecity" asset. This table also carries its own
        /// BackBattleCityID column, separate from the hard-coded table used in GetBackBattleCity.
        /// </summary>
        public void LoadEBattleCity()
        {
            var obj = GameObject.Find("Panel");
            var list = obj.GetComponent<VMStartController>().TextAssetList;
            var ta = list["ebattlecity"] as TextAsset;
            _battlecity = new List<VoGdBattleCity>();
            if (ta == null) return;
            var reader = new CSVReader(ta.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var info = new VoGdBattleCity();
                info.idx = reader.GetInt("idx");
                info.Name = reader.GetString("Name");
                info.NeedFame = reader.GetInt("NeedFame");
                info.EItemTypeID = reader.GetInt("EItemTypeID");
                info.EItemID = reader.GetInt("EItemID");
                info.EBattleArmyID = reader.GetInt("EBattleArmyID");
                info.BattleCityBackGroundID = reader.GetInt("BattleCityBackGroundID");
                info.BattleCityBackSubGroundID = reader.GetInt("BattleCityBackSubGroundID");
                info.CameraPosition = reader.GetInt("CameraPosition");

                info.CityGroup = reader.GetInt("CityGroup");
                info.IsSub = reader.GetInt("IsSub");
                info.ImageName = reader.GetString("ImageName");

                info.BackBattleCityID = reader.GetInt("BackBattleCityID");

                info.AAwakeningCount = reader.GetInt("AAwakeningCount");
                info.BAwakeningCount = reader.GetInt("BAwakeningCount");
                info.CAwakeningCount = reader.GetInt("CAwakeningCount");

                info.ColoPoint = reader.GetInt("ColoPoint");

                _battlecity.Add(info);
            }
        }

        /// <summary>
        /// Same load pattern, reading the "battleconfig" asset. Every row is stored, although
        /// GetBattleConfig uses only the first.
        /// </summary>
        public void LoadEBattleConfig()
        {
            var obj = GameObject.Find("Panel");
            var list = obj.GetComponent<VMStartController>().TextAssetList;
            var ta = list["battleconfig"] as TextAsset;
            _batleConfig = new List<VoGdBattleConfig>();
            if (ta == null) return;
            var reader = new CSVReader(ta.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var info = new VoGdBattleConfig();
                info.idx = reader.GetInt("idx");
                info.IncreaseNormalRate = reader.GetFloat("IncreaseNormalRate");
                info.MaxIncreaseNormalValue = reader.GetInt("MaxIncreaseNormalValue");
                info.IncreaseSkillRate = reader.GetFloat("IncreaseSkillRate");
                info.MaxIncreaseSkillValue = reader.GetInt("MaxIncreaseSkillValue");
                info.IncreaseMagicRate = reader.GetFloat("IncreaseMagicRate");
                info.MaxIncreaseMagicValue = reader.GetInt("MaxIncreaseMagicValue");
                info.DecreaseNormalRate = reader.GetFloat("DecreaseNormalRate");
                info.MaxDecreaseNormalValue = reader.GetFloat("MaxDecreaseNormalValue");
                info.DecreaseSkillRate = reader.GetFloat("DecreaseSkillRate");
                info.MaxDecreaseSkillValue = reader.GetFloat("MaxDecreaseSkillValue");
                info.DecreaseMagicRate = reader.GetFloat("DecreaseMagicRate");
                info.MaxDecreaseMagicValue = reader.GetFloat("MaxDecreaseMagicValue");
                info.DefaultStatValue = reader.GetInt("DefaultStatValue");
                info.HPNormalDamageRate = reader.GetFloat("HPNormalDamageRate");
                info.HPSkillDamageRate = reader.GetFloat("HPSkillDamageRate");
                info.HPMagicDamageRate = reader.GetFloat("HPMagicDamageRate");
                info.HPNormalDecreaseRate = reader.GetFloat("HPNormalDecreaseRate");
                info.HPSkillDecreaseRate = reader.GetFloat("HPSkillDecreaseRate");
                info.HPMagicDecreaseRate = reader.GetFloat("HPMagicDecreaseRate");
                info.DamageLowLimit = reader.GetFloat("DamageLowLimit");
                info.DamagHighLimit = reader.GetFloat("DamagHighLimit");
                info.SkillTrigger = reader.GetInt("SkillTrigger");
                _batleConfig.Add(info);
            }
        }

        /// <summary>
        /// Same load pattern, reading the "ebattlenpc" asset. Each row also carries nine hero
        /// slots, stored in columns whose names end in 1 to 9.
        /// </summary>
        public void LoadEBattleNPC()
        {
            var obj = GameObject.Find("Panel");
            var list = obj.GetComponent<VMStartController>().TextAssetList;
            var ta = list["ebattlenpc"] as TextAsset;
            _battleNPC = new List<VoGdBattleNPC>();
            if (ta == null) return;
            var reader = new CSVReader(ta.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var info = new VoGdBattleNPC();
                info.idx = reader.GetInt("idx"); 
                info.Name = reader.GetString("Name");
                info.NPCLevel = reader.GetInt("NPCLevel");

                info.AddHp =  reader.GetInt("AddHp");
                info.AddNormalAttack = reader.GetInt("AddNormalAttack");
                info.AddNormalDefence = reader.GetInt("AddNormalDefence");
                info.AddSkillAttack = reader.GetInt("AddSkillAttack");
                info.AddSkillDefence = reader.GetInt("AddSkillDefence");
                info.AddMagicAttack = reader.GetInt("AddMagicAttack");
                info.AddMagicDefence = reader.GetInt("AddMagicDefence");
                info.ESoldierTitleID = reader.GetInt("ESoldierTitleID");
                // Slot i comes from the columns with suffix i and goes to array index i-1. This
                // relies on ListBattleNPCInfo already having room for nine entries when the object
                // is created.
                for (var i = 1; i <= 9; i++)
                {
                    info.ListBattleNPCInfo[i - 1] = GetBattleNPCInfo(reader, i);
                }
                _battleNPC.Add(info);
            }
        }

        /// <summary>
        /// Builds one slot from the columns whose names end in idx; for example, idx 3 reads
        /// "EHeroID3", "ESoldierID3" and so on. The caller must already have advanced the reader to
        /// the current row.
        /// </summary>
        public VoGdBattleNPCInfo GetBattleNPCInfo(CSVReader reader, int idx)
        {
            return new VoGdBattleNPCInfo
            {
                EHeroID = reader.GetInt("EHeroID" + idx),
                ESoldierID = reader.GetInt("ESoldierID" + idx),
                ESkillID = reader.GetInt("ESkillID" + idx),
                DefaultLeaderShip = reader.GetInt("DefaultLeaderShip" + idx),
                DefaultBrave = reader.GetInt("DefaultBrave" + idx),
                DefaultIntellect = reader.GetInt("DefaultIntellect" + idx),
                AddLeaderShip = reader.GetInt("AddLeaderShip" + idx),
                AddBrave = reader.GetInt("AddBrave" + idx),
                AddIntellect = reader.GetInt("AddIntellect" + idx)
            };
        }

        /// <summary>
        /// Same load pattern, reading the "ebossarmy" asset. Each row also lists up to fifty army
        /// ids.
        /// </summary>
        public void LoadEBossArmy()
        {
            var obj = GameObject.Find("Panel");
            var list = obj.GetComponent<VMStartController>().TextAssetList;
            var ta = list["ebossarmy"] as TextAsset;
            _bossarmy = new List<VoGdBossArmy>();
            if (ta == null) return;
            var reader = new CSVReader(ta.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var info = new VoGdBossArmy();
                info.idx = reader.GetInt("idx");
                info.NPCLevel = reader.GetInt("NPCLevel");
                info.DefaultExploit = reader.GetInt("DefaultExploit");
                info.NPCCount = reader.GetInt("NPCCount");
                info.ArmyCount = reader.GetInt("ArmyCount");
                                
                info.MinPlayerCount = reader.GetInt("MinPlayerCount"); 
                info.MaxPlayerCount = reader.GetInt("MaxPlayerCount"); 
                info.VictoryCount = reader.GetInt("VictoryCount"); 
                info.IsSameEConutryID = reader.GetInt("IsSameEConutryID");

                info.ItemRate1 = reader.GetFloat("ItemRate1"); 
                info.EItemTypeID1 = reader.GetInt("EItemTypeID1"); 
                info.EItemID1 = reader.GetInt("EItemID1"); 
                info.ItemRate2 = reader.GetFloat("ItemRate2"); 
                info.EItemTypeID2 = reader.GetInt("EItemTypeID2"); 
                info.EItemID2 = reader.GetInt("EItemID2"); 

                // The loop runs for i = 1 to 50 and reads columns "EBattleArmyID1" to
                // "EBattleArmyID50". It passes the 1-based index unchanged to SetBattleArmyID.
                for (var i = 1; i < 51; i++)
                {
                    info.SetBattleArmyID(i, reader.GetInt("EBattleArmyID" + i));
                }              
                
                _bossarmy.Add(info);
            }
        }

        /// <summary>
        /// Linear search on army idx, returning the first match or null. GetMapIndex depends on
        /// this and dereferences the result without a null check.
        /// </summary>
        public VoGdBattleArmy GetBattleArmy(int idx)
        {
            foreach (var info in _battlearmy)
            {
                if (info.idx == idx)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the same stored list object as GetAllBattleArmayData.
        /// </summary>
        public List<VoGdBattleArmy> GetBattleArmyList()
        {
            return _battlearmy;
        }
    }
}
