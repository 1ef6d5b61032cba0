/*
 * One senate quest entry for the user, built from ids by looking up its quest definition and
 * reward part item in GameDataManager.
 */
namespace Model.UserData.vo
{
    using Model.GameData.vo;
    using System;

    public class VoUdSenateQuestObject
    {
        public int Index = 0;
        public VoGdSenateQuest eobj = null;
        public int Level = 0;
        public int ClearCount = 0;
        public VoGdPartsItem Item = null;

        public VoUdSenateQuestObject()
        {
            this.Index = 0;
        }

        /// <summary>
        /// Both lookups run at construction, so game data must be loaded first; whatever the
        /// getters return for an unknown id is stored as is.
        /// </summary>
        public VoUdSenateQuestObject(int idx, int esenatequestid, int level, int clearcount, int eitemid)
        {
            this.Index = idx;
            this.eobj = GameDataManager.GetInstance().GetSenateQuest(esenatequestid);
            this.Level = level;
            this.ClearCount = clearcount;
            this.Item = GameDataManager.GetInstance().GetPartItemData(eitemid);
        }
    }
}
