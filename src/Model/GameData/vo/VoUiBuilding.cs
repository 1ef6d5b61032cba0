/*
 * Holds one building UI row: names, a description, labels for four buttons plus BtnOther, and
 * popup indexes for the first three buttons.
 */
using System;

namespace Model.GameData.vo
{
    public class VoUiBuilding
    {
        public int idx;
        public String Name;
        public String ObjName;
        public String Description;
        public String Btn1;
        public String Btn2;
        public String Btn3;
        public String Btn4;
        public String BtnOther;
        /// <summary>
        /// There is no Btn4_LpopIdx field, so Btn4 and BtnOther have no popup index in this row.
        /// </summary>
        public int Btn1_LpopIdx;
        public int Btn2_LpopIdx;
        public int Btn3_LpopIdx;
        
        public VoUiBuilding() {
            
        }
    }
}
