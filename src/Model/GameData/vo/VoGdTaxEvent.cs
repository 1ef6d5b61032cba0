/*
 * Holds one tax event row: a name, a description, two titled choices, a float event rate, and
 * three requital type and value pairs for each of choices A and B.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdTaxEvent
    {
        public int idx;
        public String Tax_Name;
        public String Tax_Desc;
        public String Tax_Title1;
        public String Tax_Select1;
        public String Tax_Title2;
        public String Tax_Select2;
        public float EventRate;
        /// <summary>
        /// The pairs follow a fixed naming scheme: ETaxEventRequitalTypeA1 goes with ValueA1, and
        /// so on through B3.
        /// </summary>
        public int ETaxEventRequitalTypeA1;
        public int ValueA1;
        public int ETaxEventRequitalTypeA2;
        public int ValueA2;
        public int ETaxEventRequitalTypeA3;
        public int ValueA3;
        public int ETaxEventRequitalTypeB1;
        public int ValueB1;
        public int ETaxEventRequitalTypeB2;
        public int ValueB2;
        public int ETaxEventRequitalTypeB3;
        public int ValueB3;

        public VoGdTaxEvent()
        {
        }
    }
}
