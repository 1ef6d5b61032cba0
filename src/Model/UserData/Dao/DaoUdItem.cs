/*
 * Caches the player's items, jewel counts and inventory settings. Items live in one list with the
 * newest first, keyed by owner item id. Each query filters that list by item type, by the wearing
 * hero (OwnerHeroID of 0 or below means none) and by IsTempItem, where 1 marks a temporary item
 * that most queries skip. Parts items (type 2) are matched against static part data from the
 * GameDataManager singleton, jewel counts live in VoUdJewelry, and capacity and reinforcement
 * rates live in VoUdInventory.
 */
using Model.GameData.vo;
using System.Collections.Generic;
using Model.UserData.vo;

namespace Model.UserData.Dao
{
    public class DaoUdItem : DaoUdBase
    {
        private VoUdInventory _inventory;
        /// <summary>
        /// Public and returned as-is by GetItemList, so outside code can change the list without
        /// going through SetItem.
        /// </summary>
        public List<Model.UserData.vo.VoUdItem> Listitem;
        public Model.UserData.vo.VoUdJewelry Jewelry;
        private int _partsitemCount;
        /// <summary>
        /// Set by SetInventoryItemCount and overwritten each time GetInventoryItemCount recounts.
        /// </summary>
        private int _invenItemCount;


        public DaoUdItem()
        {
            Listitem = new List<VoUdItem>();
            _inventory = new VoUdInventory();
            this.Jewelry = new Model.UserData.vo.VoUdJewelry();
        }

        #region 개체 관련
        private void AddItem(VoUdItem obj)
        {
            // Inserting at 0 keeps the newest item first, and the first-match queries below rely
            // on that order.
            this.Listitem.Insert(0, obj);
        }

        public void SetItem(VoUdItem obj)
        {
            if (obj == null)
            {
                return;
            }

            // Upsert: an unknown id is inserted at the front, and a known one is refreshed in
            // place through its own SetItem, so existing references stay valid.
            Model.UserData.vo.VoUdItem prevItem = GetItem(obj.GetOwnerItemID());
            if (prevItem == null)
            {
                AddItem(obj);
            }
            else
            {
                prevItem.SetItem(obj);
            }
        }

        public VoUdItem GetItem(double owneritemid)
        {
            foreach (Model.UserData.vo.VoUdItem item in Listitem)
            {
                if (item.OwnerItemID == owneritemid)
                {
                    return item;
                }
            }

            return null;
        }

        public bool IsExist(double ownerItemID)
        {
            foreach (Model.UserData.vo.VoUdItem item in Listitem)
            {
                if (item.OwnerItemID == ownerItemID)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 창고 아이템에 대한 처리

        public void SetOwnerHeroID(double owneritemid, double ownerheroid)
        {
            // Every item with this id is reassigned; if nothing matches, nothing changes.
            foreach (Model.UserData.vo.VoUdItem item in this.Listitem)
            {
                if (item.GetOwnerItemID() == owneritemid)
                {
                    item.SetOwnerHeroID(ownerheroid);
                }
            }
        }

        public List<VoUdItem> GetOwnerHeroItem(double ownerheroid)
        {
            List<Model.UserData.vo.VoUdItem> returnitem = new List<VoUdItem>();

            // Temporary items are left out even when they belong to the hero.
            for (int i = 0; i < this.Listitem.Count; i++)
            {
                if (this.Listitem[i].OwnerHeroID == ownerheroid)
                {
                    if (this.Listitem[i].IsTempItem == 0)
                    {
                        returnitem.Add(this.Listitem[i]);
                    }
                }
            }

            return returnitem;
        }

        public List<Model.UserData.vo.VoUdItem> GetPartsItem(int partsId)
        {
            List<Model.UserData.vo.VoUdItem> returnitem = new List<VoUdItem>();

            // partsId 0 means every parts item regardless of slot. Any other value is compared
            // with EPartsTypeID from the part's static data, so partsId 3 keeps only parts whose
            // data has EPartsTypeID 3.
            if (partsId == 0)
            {
                for (int i = 0; i < this.Listitem.Count; i++)
                {
                    if (this.Listitem[i].GetEItemTypeID() == 2)
                    {
                        //창고에 있는 파츠가 아닌겨웅에만
                        if (this.Listitem[i].IsTempItem == 0)
                        {
                            returnitem.Add(this.Listitem[i]);
                        }

                    }
                }
            }
            else
            {
                for (int i = 0; i < this.Listitem.Count; i++)
                {
                    if (this.Listitem[i].GetEItemTypeID() == 2)
                    {
                        if (GameDataManager.GetInstance().GetPartItemData(this.Listitem[i].GetEItemID()).EPartsTypeID == partsId)
                        {
                            //창고에 있는 파츠가 아닌겨웅에만
                            if (this.Listitem[i].IsTempItem == 0)
                            {
                                returnitem.Add(this.Listitem[i]);
                            }
                        }
                    }
                }
            }
            return returnitem;
        }

        public VoUdItem GetPartsItem2(int partsId)
        {
            for (int i = 0; i < Listitem.Count; i++)
            {
                if (Listitem[i].GetEItemTypeID() == 2)
                {
                    // Matches the part data's idx, not its slot type, and does not skip temporary
                    // items. It returns the first match in list order, which is the newest.
                    if (GameDataManager.GetInstance().GetPartItemData(Listitem[i].GetEItemID()).idx == partsId)
                    {
                        return Listitem[i];
                    }
                }
            }

            return null;
        }

        public VoUdItem GetOwnerUseItem(double ownerheroid, int partType)
        {
            for (int i = 0; i < Listitem.Count; i++)
            {
                // The owner test runs first, so part data is looked up only for this hero's items.
                // Returns that hero's first non-temporary item in the given slot, or null.
                if (Listitem[i].OwnerHeroID == ownerheroid && GameDataManager.GetInstance().GetPartItemData(Listitem[i].GetEItemID()).EPartsTypeID == partType)
                {
                    if (Listitem[i].IsTempItem == 0)
                    {
                        return Listitem[i];
                    }
                }
            }
            return null;
        }

        public void SetPartsItemCount(int val)
        {
            this._partsitemCount = val;
        }

        public int GetPartsItemCount()
        {
            return this._partsitemCount;
        }

        public void SetInventoryItemCount(int val)
        {
            this._invenItemCount = val;
        }

        public List<Model.UserData.vo.VoUdItem> GetItemType(int val)
        {
            List<Model.UserData.vo.VoUdItem> itemlist = new List<Model.UserData.vo.VoUdItem>();
            for (int i = 0; i < this.Listitem.Count; i++)
            {
                if (this.Listitem[i].EItemTypeID == val)
                {
                    if (this.Listitem[i].IsTempItem == 0)
                    {
                        itemlist.Add(this.Listitem[i]);
                    }
                }
            }

            return itemlist;
        }

        /// <summary>
        /// itemType 1 아이템이 DB에 존재하는지 체크한다.
        /// </summary>
        /// <param name="itemId">itemType 1 아이템의 idx</param>
        /// <returns></returns>
        public bool CheckKeyItem(int itemId)
        {
            for (int i = 0; i < Listitem.Count; i++)
            {
                // All four conditions must hold: type 1, not temporary, the given item id and a
                // count above 0. A stack that has reached 0 therefore counts as absent.
                if (Listitem[i].EItemTypeID == 1 && Listitem[i].IsTempItem == 0 && Listitem[i].EItemID == itemId && Listitem[i].GetCount() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public List<Model.UserData.vo.VoUdItem> GetTempItemData()
        {
            List<Model.UserData.vo.VoUdItem> pItemList = new List<VoUdItem>();
            for (int i = 0; i < this.Listitem.Count; i++)
            {
                // Only an IsTempItem of exactly 1 counts as temporary here, whereas the other
                // queries keep only items with 0.
                if (this.Listitem[i].IsTempItem == 1)
                {
                    pItemList.Add(this.Listitem[i]);
                }
            }

            return pItemList;
        }

        public List<Model.UserData.vo.VoUdItem> GetStorageItemType(int val)
        {
            List<Model.UserData.vo.VoUdItem> itemlist = new List<Model.UserData.vo.VoUdItem>();
            for (int i = 0; i < this.Listitem.Count; i++)
            {
                // Storage items are ones no hero wears (OwnerHeroID 0 or below) that are also not
                // temporary.
                if (this.Listitem[i].EItemTypeID == val && this.Listitem[i].GetOwnerHeroID() <= 0 && this.Listitem[i].IsTempItem == 0)
                {
                    itemlist.Add(this.Listitem[i]);
                }
            }

            return itemlist;
        }

        public int GetInventoryItemCount()
        {
            int iCount = 0;
            foreach (Model.UserData.vo.VoUdItem item in Listitem)
            {
                // Counts items with OwnerHeroID exactly 0 and any IsTempItem other than 1. The
                // result is cached, replacing whatever SetInventoryItemCount stored.
                if (item.OwnerHeroID == 0 && item.IsTempItem != 1)
                {
                    iCount++;
                }
            }
            this._invenItemCount = iCount;
            return iCount;
        }


        #endregion

        #region 인벤토리 관련 작업

        public void SetMaxInventoryCount(int val)
        {
            this._inventory.MaxInventoryCount = val;
        }

        public int GetMaxInventoryCount()
        {
            return _inventory.MaxInventoryCount;
        }

        public void SetBeforeReinforcementRate(int val)
        {
            this._inventory.BeforeRate = val;
        }

        public int GetBeforeReinforcementRate()
        {
            return this._inventory.BeforeRate;
        }

        public void SetCurrentReinforcementRate(int val)
        {
            this._inventory.CurrentRate = val;
        }

        public int GetCurrentReinforcementRate()
        {
            return this._inventory.CurrentRate;
        }

        public void DeleteItem(double owneritemid)
        {
            // Negative ids are ignored. Otherwise every item with the id is removed, walking
            // backwards so RemoveAt does not skip entries.
            if (owneritemid < 0)
            {
                return;
            }

            for (int i = Listitem.Count - 1; i >= 0; i--)
            {
                if (Listitem[i].GetOwnerItemID() == owneritemid)
                {
                    Listitem.RemoveAt(i);
                }
            }
        }

        public void SetItemCount(double owneritemid, int count)
        {
            // An unknown id is ignored.
            VoUdItem myitem = this.GetItem(owneritemid);
            if (myitem != null)
            {
                myitem.SetCount(count);
            }
        }
        #endregion


        public VoUdItem GetOwnerItem(double owneritemid)
        {
            foreach (Model.UserData.vo.VoUdItem item in this.Listitem)
            {
                if (item.GetOwnerItemID() == owneritemid)
                {
                    return item;
                }
            }

            return null;
        }

        public int GetItemNextLevelMainStat(VoUdItem obj)
        {
            // Only parts items have level stats; any other type returns -1 as a marker instead of
            // a stat.
            if (obj.GetEItemTypeID() != 2)
            {
                return -1;
            }

            VoGdPartsItem itemdata = GameDataManager.GetInstance().GetPartItemData(obj.GetEItemID());

            // Asks for the stat one level above the current one, so Level 4 gives the level 5 main
            // stat.
            return GameDataManager.GetInstance().GetItemMainStat(itemdata, obj.Level + 1);
        }

        public int GetItemNextLevelSubStat(VoUdItem obj)
        {
            if (obj.GetEItemTypeID() != 2)
            {
                return -1;
            }

            VoGdPartsItem itemdata = GameDataManager.GetInstance().GetPartItemData(obj.GetEItemID());

            // Same lookup as the main stat, using the sub stat for Level + 1.
            return GameDataManager.GetInstance().GetItemSubStat(itemdata, obj.Level + 1);
        }

        public List<VoUdItem> GetItemList()
        {
            return Listitem;
        }


        public void DisMountItem(double ownerheroid)
        {
            // Every item worn by the hero gets OwnerHeroID 0, so a non-temporary one counts again
            // in GetInventoryItemCount and GetStorageItemType.
            foreach (Model.UserData.vo.VoUdItem voUdItem in Listitem)
            {
                if (voUdItem.OwnerHeroID == ownerheroid)
                {
                    voUdItem.OwnerHeroID = 0;
                }
            }
        }

        #region 보석에 대한 처리

        /// <summary>
        /// 1~13까지의 값 중 강화석을 보유중인 개수를 셋팅한다.
        /// </summary>
        /// <param name="ary"></param>
        public void SetJewelry(int[] ary)
        {
            Jewelry.SetJewelry(ary);
        }

        public void SetJewelryCount(int ejewelryid, int count)
        {
            Jewelry.SetJewelryCount(ejewelryid, count);
        }

        public void AddJewelryCount(int ejewelryid, int count)
        {
            // Read-modify-write on the stored count: 5 owned plus a count of 3 stores 8, and a
            // negative count lowers it.
            int prevcnt = Jewelry.GetJewelryCount(ejewelryid);
            Jewelry.SetJewelryCount(ejewelryid, prevcnt + count);
        }

        public void EquipJewelry(double owneritemid, int positionid, int tarid)
        {
            // The item must exist, because GetItem returns null for an unknown id and the result
            // is used without a check; the two methods below share this precondition.
            VoUdItem item = GetItem(owneritemid);
            item.SetEJewelryID(positionid, tarid);
        }

        public void DismountJewelry(double owneritemid, int positionid)
        {
            VoUdItem item = GetItem(owneritemid);
            // Writes 0 to the slot, the same call OpenSlot makes, so both leave the slot holding
            // 0.
            item.SetEJewelryID(positionid, 0);
        }

        public void OpenSlot(double owneritemid, int positionid)
        {
            VoUdItem item = GetItem(owneritemid);
            item.SetEJewelryID(positionid, 0);
        }


        #endregion
    }
}
