/*
 * Holds one large popup row: a group, three name strings and a level.
 */
using System;

namespace Model.GameData.vo
{
    public class VoUiLargePopup
    {
        public int idx;
        public int Group;
        public String Name;
        public String PfName;
        public String IconName;
        public int Level;
        
        public VoUiLargePopup() {
        }
    }
}
