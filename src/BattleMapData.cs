/*
 * Gathers the data for one battle city: the static army and boss definitions from GameDataManager
 * and the player's clear records from UserDataManager. The clear records are held as a table keyed
 * by city id, with a list of records under each key. The constructor loads everything once, and
 * later lookups read that cached table until UpdateAllNpcClearHashData reloads it.
 * GetLastClearIndex finds how far the player has progressed, and GetMapNpcGroupData and
 * GetMapFrontNpcData use that position to filter the city's armies. Several lookups overwrite the
 * shared _udArmyInfo field as a side effect.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using Model.UserData.vo;
using UnityEngine;

public class BattleMapData  {

    List<VoGdBattleArmy> _gdArmyList;


    List<VoUdBattleInfo> _udArmyInfo;

    /// <summary>
    /// Player clear records keyed by city id; each value is cast to List&lt;VoUdBattleInfo&gt; on
    /// read, and a missing key yields null from the Hashtable indexer.
    /// </summary>
    Hashtable _udAllArmyList;


    VoGdBattleCity _battleCity;
    VoGdBattleBoss _battleBoss;
    List<VoGdBattleBoss> _battleBossList;


    int _eBattleCityId = 0;
    public BattleMapData(int EBattleCityId)
    {
        _eBattleCityId = EBattleCityId;
        _udAllArmyList = UserDataManager.GetInstance().BattleInfo.GetAreaInfo();
        _battleCity = GameDataManager.GetInstance().GetBattleCity(EBattleCityId);
        _gdArmyList = GameDataManager.GetInstance().GetArmyData(EBattleCityId);

        bool isNpc = false;
        _battleBossList = new List<VoGdBattleBoss>();
        // Each army with a positive NPCTypeID has its boss looked up by the army's idx. Only when
        // no army qualifies is a single boss fetched by city id, so _battleBoss stays null
        // whenever at least one army has NPCTypeID above 0.
        foreach (VoGdBattleArmy army in _gdArmyList)
        {
            if (army.NPCTypeID > 0)
            {
                isNpc = true;
                VoGdBattleBoss boss = GameDataManager.GetInstance().GetBattleBoss(army.idx);
                _battleBossList.Add(boss);
            }
        }

        if (!isNpc)
        {
            _battleBoss = GameDataManager.GetInstance().GetBattleBossToCityID(EBattleCityId);
        }
    }



    /// <summary>
    /// 보스 정보 얻기
    /// </summary>
    /// <returns></returns>
    public VoGdBattleBoss GetBattleBossData()
    {
        return _battleBoss;
    }            

    public List<VoGdBattleArmy> GetBaseNpcData()
    {      
        return _gdArmyList;
    }

    public VoUdBattleInfo GetCropNpcClearData(int cNpcIndex)
    {

        // Ids above 100000 are mapped back to a boss index, and for indexes over 20 the record id
        // searched for is shifted up by one. For example, 100021 gives boss 21, whose unshifted
        // index picks the city, but the search matches record 100022.
        int NpcIndex = cNpcIndex - 100000;
        if (20 < NpcIndex)
        {
            cNpcIndex += 1;
        }
        int cCityIndex = GameDataManager.GetInstance().GetBattleBoss(NpcIndex).EBattleCityID;

        // The clear-record table is keyed by city id; a city with no entry gives null.
        _udArmyInfo = (List<VoUdBattleInfo>)_udAllArmyList[cCityIndex];
        if (_udArmyInfo == null)
        {
            return null;
        }

        foreach (VoUdBattleInfo info in _udArmyInfo)
        {
            if (info.GetEBattleArmyID() == cNpcIndex)
            {
                return info;
            }
        }

        return null;
    }

    public VoUdBattleInfo GetNpcClearData(int eBattleArmyId)
    {
        // Unlike GetCropNpcClearData, the city is fixed to the one this object was built for, and
        // the first record with a matching army id wins.
        _udArmyInfo = (List<VoUdBattleInfo>)_udAllArmyList[_eBattleCityId];
        if (_udArmyInfo == null)
        {
            return null;
        }

        foreach (VoUdBattleInfo info in _udArmyInfo)
        {
            if (info.GetEBattleArmyID() == eBattleArmyId)
            {
                return info;
            }
        }

        return null;
    }





    /// <summary>
    /// 맵은 배틀시티를 말한다
    /// 맵(배틀시티) 을 이동했을 때 
    /// </summary>
    public int GetLastClearIndex(int eBattleCityId )
    {
        List<VoUdBattleInfo> _udArmyInfo = (List<VoUdBattleInfo>)_udAllArmyList[eBattleCityId];
        int cIndex = 0;

        if (_udArmyInfo != null && _udArmyInfo.Count > 0)
        {
            // Walks backward so the last cleared record in list order wins; cIndex stays 0 when
            // nothing is cleared or the city has no records.
            for (int i = _udArmyInfo.Count - 1; i >= 0; i--)
            {
                if (_udArmyInfo[i].GetIsClear() == 1)
                {
                    cIndex = _udArmyInfo[i].GetEBattleArmyID();
                    break;
                }

            }
        }

        if (eBattleCityId > 1 )
        {
            //이전맵 최종지점 기록
            if (cIndex == 0)
            {
                // With nothing cleared here and a city id above 1, progress falls back to the
                // previous city's final record regardless of its clear flag. If that final id is
                // above 100000, the second-to-last record is used instead, so ids [5, 6, 100003]
                // give 6.
                VoGdBattleCity lastmap = GameDataManager.GetInstance().GetBattleCity(eBattleCityId);
                int backbattleCityId = lastmap.BackBattleCityID;
                List<VoUdBattleInfo> _udBackArmyInfo = (List<VoUdBattleInfo>)_udAllArmyList[backbattleCityId];

                if (_udBackArmyInfo != null)
                {
                    if (_udBackArmyInfo[_udBackArmyInfo.Count - 1].GetEBattleArmyID() > 100000)
                    {
                        return _udBackArmyInfo[_udBackArmyInfo.Count - 2].GetEBattleArmyID();
                    }
                    else
                    {
                        return _udBackArmyInfo[_udBackArmyInfo.Count - 1].GetEBattleArmyID();
                    }
                }
            }
        }
        return cIndex;
    }

    public List<VoGdBattleArmy> GetMapNpcGroupData(int mapidx)
    {   // 다시 그림 그릴때 

        // Keeps every army whose PositionID is at or below the last cleared id; a last clear of 4
        // keeps positions up to 4, and no clears keeps only positions at or below 0.
        int lastidx = GetLastClearIndex(mapidx);
        List < VoGdBattleArmy > returnlist =new List<VoGdBattleArmy>();
        foreach (VoGdBattleArmy info in _gdArmyList)
        {
            if (info.PositionID <= lastidx)
            {
                returnlist.Add(info);
            }
        }
        return returnlist;
    }

    public List<VoGdBattleArmy> GetMapFrontNpcData( int mapId )
    {
        List<VoGdBattleArmy> rarray = new List<VoGdBattleArmy>();
        int _nlastidx = GetLastClearIndex(mapId);

        foreach(VoGdBattleArmy item in _gdArmyList)
        {
            // Selects armies with idx above 1 that are not flagged cleared in the static data and
            // whose FrontEBattleArmyID is at or below the last cleared id.
            if (item.idx > 1 && item.IsClear == false)
            {
                if (item.FrontEBattleArmyID <= _nlastidx)
                {
                    rarray.Add(item);
                }
            }
        }
        return rarray;

    }


    public List<VoUdBattleInfo> GetNpcClearData() //유저가 클리어한 전투맵 정보
    {
        // Returns the cached list itself, so changes to it alter the table; null when the city has
        // no records.
        _udArmyInfo = (List<VoUdBattleInfo>)_udAllArmyList[_eBattleCityId];

        return _udArmyInfo;
    }


    public Hashtable GetAllNpcClearHashData()
    {
        return _udAllArmyList;
    }

    public void UpdateAllNpcClearHashData()
    {
        // Lookups made before this call used the table captured at construction.
        _udAllArmyList = UserDataManager.GetInstance().BattleInfo.GetAreaInfo();
    }

    public VoGdBattleCity GetBattleMapData()
    {
        return _battleCity;
    }


    public void OnDestroy()
    {
        // After this, methods that read the army list or the clear table can no longer be called.
        _gdArmyList = null;
        _udArmyInfo = null;
        _udAllArmyList = null;
        _battleCity = null;
    }
    
}
