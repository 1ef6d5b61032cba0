/*
 * Holds one ship row in public fields: name, description, level, base cost, sell and profit
 * amounts, two success rates and an experience reward.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdShip
    {
        public int idx;
        public String Name;
        public String Desc;
        public int Level;
        public int BaseProductCost;
        public int BaseSellCost;
        public int BaseProfit;
        public int DefaultSuccessRate;
        public int HighSuccessRate;
        public int ReceiveExp;
        
        public VoGdShip()
        {
            
        }
    }
}
