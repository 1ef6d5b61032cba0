/*
 * Holds one ship worker skill type row: a name, an effect id, a float rate and an int value.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdShipWorkerSkillType
    {
        public int idx;
        public String Name;
        public int SkillEffectID;
        public float ReceiveRate;
        public int Value;
        
        public VoGdShipWorkerSkillType()
        {
        }
    }
}
