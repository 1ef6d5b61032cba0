/*
 * Holds one senate quest row with text, difficulty, three level rates, rewards and ten item slots.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdSenateQuest
    {
        public int idx;
        public String Name;
        public String ReadMe;
        public String Desc;
        public int Defficulty;
        public float NextLevelRate;
        public float SameLevelRate;
        public float BeforeLevelRate;
        public int ExploitPN;
        public int RecivePoint;
        public int[] EItemTypeID;
        public int[] EItemID;
        public float[] ItemRate;

        public VoGdSenateQuest()
        {
            // All three arrays get length 10, so any index from 0 to 9 is valid in each of them;
            // entries that are never filled stay 0.
            EItemTypeID = new int[10];
            EItemID = new int[10];
            ItemRate = new float[10];
         }
    }
}
