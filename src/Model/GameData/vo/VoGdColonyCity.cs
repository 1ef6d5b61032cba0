/*
 * Colony city record with six MoveCity fields, default plunder amounts, a plunder item and
 * xPos/yPos coordinates. Public fields only.
 */
namespace Model.GameData.vo
{
    public class VoGdColonyCity
    {
        public int idx;
        public string Name;
        public int EColonyTypeID;
        /// <summary>
        /// MoveCity1 to MoveCity6 are separate fields rather than an array, so code that walks them
        /// must name each one.
        /// </summary>
        public int MoveCity1;
        public int MoveCity2;
        public int MoveCity3;
        public int MoveCity4;
        public int MoveCity5;
        public int MoveCity6;
        public int DefaultPlunderCoin;
        public int DefaultPlunderExploit;
        public int PlunderItemCount;
        public int PlunderEItemTypeID;
        public int PlunderEItemID;
        public int PlunderDropRate;
        public int RequitalExBookCount;
        public int xPos;
        public int yPos;
    }
}
