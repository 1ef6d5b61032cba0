/*
 * Caches the player's colosseum state: the player's own record, other players, items, heroes,
 * replays and battle formations. Most Add methods upsert by an owner id: they update the stored
 * entry in place, or append the new one when nothing matches. Heroes are only appended when new.
 * Setters for the player's own record do nothing when that record is null. Item slots are written
 * on heroes from UserDataManager's Hero store, not the hero list kept here. Slot indexes for items
 * and formations come in 1-based and are shifted to 0-based.
 */
using System.Collections.Generic;
using Model.UserData.vo;

namespace Model.UserData.Dao
{
    public class DaoUdColosseum : DaoUdBase
    {
        public VoUdColosseumPlayer _playerColosseum;
        public List<VoUdColosseumPlayer> _otherPlayers;
        public List<VoUdColosseumItem> _listitems;
        public List<VoUdHero> _listheros;
        public List<VoUdColosseumReplay> _listreplay;
        public List<VoUdColosseumBattleFormation> _listBattleFormation;

        public DaoUdColosseum()
        {
            _playerColosseum = new VoUdColosseumPlayer();
            _otherPlayers = new List<VoUdColosseumPlayer>();
            _listitems = new List<VoUdColosseumItem>();
            _listheros = new List<VoUdHero>();
            _listreplay = new List<VoUdColosseumReplay>();
            _listBattleFormation = new List<VoUdColosseumBattleFormation>();
        }

        public void SetPlayerColosseum(VoUdColosseumPlayer obj)
        {
            // Recreates the record if it was nulled, then passes obj to the existing record's
            // SetPlayerColosseum instead of replacing the reference, so anyone holding
            // _playerColosseum keeps the same object.
            if (_playerColosseum == null)
            {
                _playerColosseum = new VoUdColosseumPlayer();
            }
            _playerColosseum.SetPlayerColosseum(obj);
        }


        // 콜로세움 대전 시간 갱신
        public void SetBattleRemainTime(int remaintime)
        {
            // Does nothing if the player record is null; the single-field setters below follow the
            // same rule.
            if (_playerColosseum == null) return;

            _playerColosseum.RemainBattleTime = remaintime;
        }

        // 플레이어 리스트 비우기
        public void ClearPlayersList()
        {
            _otherPlayers.Clear();
        }

        // 용병 리스트 비우기
        public void ClearHeroList()
        {
            _listheros.Clear();
        }

        // 다른 플레이어 정보 추가
        public void AddOtherPlayer(VoUdColosseumPlayer obj)
        {
            // A player already listed with the same OwnerPlayerID only gets NickName and EHeroID
            // refreshed, and obj itself is not stored.
            foreach(VoUdColosseumPlayer player in _otherPlayers)
            {
                if (player.OwnerPlayerID == obj.OwnerPlayerID)
                {
                    player.NickName = obj.NickName;
                    player.EHeroID = obj.EHeroID;
                    return;
                }
            }

            _otherPlayers.Add(obj);
        }

        // 다른 플레이어 정보를 가져옴
        public VoUdColosseumPlayer GetOtherPlayer(double ownerplayerid)
        {
            foreach (VoUdColosseumPlayer player in _otherPlayers)
            {
                if (player.OwnerPlayerID == ownerplayerid)
                {
                    return player;
                }
            }
            return null;
        }

        // 대전 가능 수 갱신
        public void SetBattleCount(int battlecount)
        {
            if (_playerColosseum == null) return;

            _playerColosseum.BattleCountOfDay = battlecount;
        }

        // 콜로세움 순위 갱신
        public void SetRanking(int ranking)
        {
            if (_playerColosseum == null) return;

            _playerColosseum.Ranking = ranking;
        }

        // 최대 대전 가능 수 갱신
        public void SetMaxBattleCount(int battlecount)
        {
            if (_playerColosseum == null) return;

            _playerColosseum.MaxBattleCount = battlecount;
        }

        // 스탯리셋 포인트 갱신
        public void SetStatPoint(int point)
        {
            if (_playerColosseum == null) return;

            _playerColosseum.StatPoint = point;
        }

        // Get Stat Reset Point
        public int GetStatPoint()
        {
            // Returns 0 when there is no player record.
            if (_playerColosseum == null) return 0;

            return _playerColosseum.StatPoint;
        }

        // 랭킹 포인트 갱신
        public void SetRankingPoint(int point)
        {
            if (_playerColosseum == null) return;

            _playerColosseum.RankingPoint = point;
        }

        // 대전 시간을 초기화 시킨다.
        public void InitBattleTime()
        {
            if (_playerColosseum == null) return;

            _playerColosseum.RemainBattleTime = 0;
        }

        // 콜로세움 아이템 정보
        public void AddItem(VoUdColosseumItem item)
        {
            // A matching OwnerColosseumItemID only takes Count from item; an unseen id appends
            // item itself.
            foreach (VoUdColosseumItem colosseumItem in _listitems)
            {
                if (colosseumItem.OwnerColosseumItemID == item.OwnerColosseumItemID)
                {
                    colosseumItem.Count = item.Count;
                    return;
                }
            }

            _listitems.Add(item);
        }

        // 콜로세움 용병정보
        public void AddColosseumHero(VoUdHero hero)
        {
            // A hero already present by OwnerHeroID is kept as is; the new object is dropped, not
            // merged.
            foreach(VoUdHero heroInList in _listheros)
            {
                if (heroInList.OwnerHeroID == hero.OwnerHeroID)
                {
                    return;
                }
            }

            _listheros.Add(hero);
        }

        // Get Colosseum Hero
        public VoUdHero GetColosseumHero(double ownerHeroId)
        {
            foreach (VoUdHero heroInList in _listheros)
            {
                if (heroInList.OwnerHeroID == ownerHeroId)
                {
                    return heroInList;
                }
            }

            return null;
        }

        // Clear Replay List
        public void ClearReplayList()
        {
            _listreplay.Clear();
        }

        // 콜로세움 리플레이 정보
        public void AddReplay(VoUdColosseumReplay obj)
        {
            // A replay with the same id is updated through SetReplay; otherwise obj is appended.
            foreach(VoUdColosseumReplay replay in _listreplay)
            {
                if(replay.OwnerColosseumReplayID == obj.OwnerColosseumReplayID)
                {
                    replay.SetReplay(obj);
                    return;
                }
            }

            _listreplay.Add(obj);
        }

        // Set Equip Item 
        public void SetEquipItem(double ownercolosseumheroid, int idx, int eitemid)
        {
            // The hero comes from UserDataManager's Hero store, not from _listheros. idx is
            // 1-based: idx 1 writes EColosseumItemID[0], and idx 5 writes [4].
            VoUdHero hero = UserDataManager.GetInstance().Hero.GetHero(ownercolosseumheroid);
            if (hero == null) return;

            hero.EColosseumItemID[idx - 1] = eitemid;
        }

        // Init Item Slot
        public void InitItemSlot(double ownercolosseumheroid)
        {
            VoUdHero hero = UserDataManager.GetInstance().Hero.GetHero(ownercolosseumheroid);
            if (hero == null) return;

            // Slot 0 is reset to 0 and slots 1 to 4 to -1, so EColosseumItemID must hold at least
            // five entries.
            hero.EColosseumItemID[0] = 0;
            hero.EColosseumItemID[1] = -1;
            hero.EColosseumItemID[2] = -1;
            hero.EColosseumItemID[3] = -1;
            hero.EColosseumItemID[4] = -1;
        }

        // Set Item Count
        public void SetItemCount(int eitemid, int itemcount)
        {
            // Matches on EColosseumItemID, not on the owner id that AddItem uses. Only the first
            // match is updated, and nothing is added when there is no match.
            foreach (VoUdColosseumItem items in _listitems)
            {
                if (items.EColosseumItemID == eitemid)
                {
                    items.Count = itemcount;
                    return;
                }
            }
        }
        // Set My Stat
        public void SetTmpRandomStat(double ownercolosseumheroid, int leadership, int brave, int intellect)
        {
            VoUdHero hero = GetColosseumHero(ownercolosseumheroid);
            if (hero == null) return;
        }

        // Set Random Count
        public void SetRandomCount(int randomcount, int todlaypullcount)
        {
            _playerColosseum.RandomCount = randomcount;
            _playerColosseum.TodayPullCount = todlaypullcount;
        }

        // Set RandomStat
        public void SetRandomStat(double ownercolosseumheroid, int leadership, int brave, int intellect, int tmpleadership, int tmpbrave, int tmpintellect)
        {
            VoUdHero hero = GetColosseumHero(ownercolosseumheroid);
            if (hero == null) return;
        }

        // 전투 포메이션 목록
        public List<VoUdColosseumBattleFormation> GetBattleFormationList()
        {
            return _listBattleFormation;
        }

        // 전투 포메이션 찾기 
        public VoUdColosseumBattleFormation GetBattleFormation(int ebattleformationid)
        {
            foreach (VoUdColosseumBattleFormation battleFormation in _listBattleFormation)
            {
                if (battleFormation.EBattleFormationID == ebattleformationid)
                {
                    return battleFormation;
                }
            }

            return null;
        }

        // 전투 포메이션 추가
        public void AddColosseumBattleFormation(VoUdColosseumBattleFormation obj)
        {
            // Upsert keyed by EBattleFormationID: a matching formation takes obj's data through
            // SetBattleFormation; otherwise obj is appended.
            foreach (VoUdColosseumBattleFormation battleFormaion in _listBattleFormation)
            {
                if (battleFormaion.EBattleFormationID == obj.EBattleFormationID)
                {
                    battleFormaion.SetBattleFormation(obj);
                    return;
                }
            }

            _listBattleFormation.Add(obj);
        }

        // 전투 포메이션 영웅교체
        public void SetOwnerHeroID(int ebattleformationid, double ownerheroid, int index)
        {
            VoUdColosseumBattleFormation battleFormation = GetBattleFormation(ebattleformationid);
            if (battleFormation == null)
                return;

            // index is 1-based and is passed on 0-based, so index 1 sets slot 0.
            battleFormation.SetOwnerHeroID(index - 1, ownerheroid);
        }

        // 전투 포메이션 영웅해고
        public void ReleaseHero(double ownerheroid)
        {
            foreach (VoUdColosseumBattleFormation battleFormation in _listBattleFormation)
            {
                // Checks slots 0 to 4 of each formation and sets only the first slot holding the
                // hero to 0, then moves on. A hero placed in two formations is therefore cleared
                // from both.
                for (int i = 0; i < 5; i++)
                {
                    if (battleFormation.GetOwnerHeroID(i) == ownerheroid)
                    {
                        battleFormation.SetOwnerHeroID(i, 0);
                        break;
                    }
                }
            }
        }
    }
}
