/*
 * Keeps the player's heroes in two lists: owned heroes and candidate heroes for promotion. Both
 * lists are upserted by OwnerHeroID, and an existing entry is refreshed through its SetHero rather
 * than replaced. The filtered getters build a new list from the owned heroes on each call.
 * GetHeroAwakeOrNot searches the owned heroes first and falls back to the candidate list.
 */
using System.Collections.Generic;
using Model.UserData.vo;


namespace Model.UserData.Dao
{
    public class DaoUdHero : DaoUdBase
    {
        private List<Model.UserData.vo.VoUdHero> _listhero;
        /// <summary>
        /// Public count that no method in this class reads or updates.
        /// </summary>
        public int WaittingHeroCnt;

        //승급 후보 영웅들
        private List<Model.UserData.vo.VoUdHero> _awakeHeroList;


        public DaoUdHero()
        {
            _listhero = new List<Model.UserData.vo.VoUdHero>();
            _awakeHeroList = new List<VoUdHero>();
        }

        public List<Model.UserData.vo.VoUdHero> GetAllHero()
        {
            return this._listhero;
        }

        public List<Model.UserData.vo.VoUdHero> GetAwakeHeroList()
        {
            return this._awakeHeroList;
        }

        public void DeleteAwakeHero(double pid)
        {
            VoUdHero obj = GetAwakeHero(pid);

            if (obj == null)
            {
                return;
            }

            // Removes the stored instance found by id; an unknown id is ignored.
            _awakeHeroList.Remove(obj);
        }

        //임시 영웅들 데이터

        public void SetAwakeHero(VoUdHero obj)
        {
            if (obj == null)
            {
                return;
            }

            // An existing candidate keeps its object identity and is updated from obj, so
            // references already given out stay current.
            VoUdHero prevvo = GetAwakeHero(obj.OwnerHeroID);
            if (prevvo == null)
            {
                _awakeHeroList.Add(obj);
            }
            else
            {
                prevvo.SetHero(obj);
            }
        }



        //현재 보유중인 영웅들
        public void SetHero(VoUdHero obj, bool IsAddFirst)
        {
            if(obj == null)
            {
                return;
            }

            VoUdHero prevvo = GetHero(obj.OwnerHeroID);
            if (prevvo == null)
            {
                // New heroes go to the front when IsAddFirst is true and to the end otherwise; an
                // existing hero keeps its position.
                if (IsAddFirst == true)
                {
                    _listhero.Insert(0, obj);
                }
                else
                {
                    _listhero.Add(obj);
                }
                
            }
            else
            {
                prevvo.SetHero(obj);
            }
        }

        public void ClearAwakeHeroList()
        {
            this._awakeHeroList.Clear();
        }

        public VoUdHero GetAwakeHero(double val)
        {
            foreach (VoUdHero hero in _awakeHeroList)
            {
                if (hero.OwnerHeroID == val)
                {
                    return hero;
                }
            }

            return null;
        }

        public List<Model.UserData.vo.VoUdHero> GetAllActiveHeros()
        {
            List<Model.UserData.vo.VoUdHero> pList = new List<VoUdHero>();
            foreach (Model.UserData.vo.VoUdHero hero in _listhero)
            {
                // A hero counts as recruited when IsRecruit is above 0. GetAllWaittingHeros takes
                // exactly 0, so a negative value lands in neither list.
                if (hero.IsRecruit > 0)
                {
                    pList.Add(hero);
                }
            }

            return pList;
        }

        public List<Model.UserData.vo.VoUdHero> GetAllWaittingHeros()
        {
            List<Model.UserData.vo.VoUdHero> pList = new List<VoUdHero>();
            foreach (Model.UserData.vo.VoUdHero hero in _listhero)
            {
                if (hero.IsRecruit == 0)
                {
                    pList.Add(hero);
                }
            }

            return pList;
        }

        public List<Model.UserData.vo.VoUdHero> GetTrainHero()
        {
            List<Model.UserData.vo.VoUdHero> pList = new List<VoUdHero>();
            foreach (Model.UserData.vo.VoUdHero hero in _listhero)
            {
                // ETrainingTypeID above 0 marks a hero in training. GetCountTrainHero uses the
                // same test, so its result equals GetTrainHero().Count.
                if (hero.ETrainingTypeID > 0)
                {
                    pList.Add(hero);
                }
            }

            return pList;
        }

        public int GetCountTrainHero()
        {
            int result = 0;
            foreach (Model.UserData.vo.VoUdHero hero in _listhero)
            {
                if (hero.ETrainingTypeID > 0)
                {
                    result += 1;
                }
            }
            return result;
        }

        public VoUdHero GetHero(double val)
        {
            foreach (VoUdHero hero in _listhero)
            {
                if (hero.OwnerHeroID == val)
                {
                    return hero;
                }
            }

            return null;
        }

        public void UpdateSoldierCount(double ownerheroid, int herohp)
        {
            // An unknown id does nothing; otherwise the herohp argument is stored as the soldier
            // count.
            VoUdHero hero = GetHero(ownerheroid);

            if(hero == null)
            {
                return;
            }

            hero.SoldierCount = herohp;
        }

        public VoUdHero GetHeroAwakeOrNot(double val)
        {

            // When an id is in both lists, the owned hero is returned; the result is null only if
            // neither list has it.
            VoUdHero hero = GetHero(val);

            if (hero != null)
            {
                return hero;
            }

            VoUdHero hero1 = GetAwakeHero(val);

            return hero1;
        }
    }
}
