/*
 * Wraps a VoUdTax with getters and update methods for its daily tax counters, tax event id and
 * guild research level. It also holds a separate received-coin value for the tax report.
 */
using Model.UserData.vo;

namespace Model.UserData.Dao
{
    public class DaoUdTax : DaoUdBase
    {
        private VoUdTax _tax;

        //>> 세율경과보고서를 위해, 받은 세금과 총독명세
        private int _getTaxCoin;

        public DaoUdTax()
        {
            _tax = new VoUdTax();
        }

        public VoUdTax Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }

        public int GetTaxCoin
        {
            get { return _getTaxCoin; }
            set { _getTaxCoin = value; }
        }

        /// <summary>
        /// Replaces the whole value object, the same as the Tax setter.
        /// </summary>
        public void SetTax(VoUdTax obj)
        {
            _tax = obj;
        }

        public int GetETaxEventID()
        {
            return Tax.ETaxEventID;
        }

        public void UpdateETaxEventID(int val)
        {
            Tax.ETaxEventID = val;
        }

        public int GetDayReceiveTaxCount()
        {
            return Tax.DayReceiveTaxCount;
        }

        public void UpdateDayReceiveTaxCount(int val)
        {
            Tax.DayReceiveTaxCount = val;
        }


        public int GetDayForcedReceiveTaxCount()
        {
            return Tax.DayForcedReceiveTaxCount;
        }

        public void UpdateDayForcedReceiveTaxCount(int val)
        {
            Tax.DayForcedReceiveTaxCount = val;
        }

        public int GetGuildresearchlevel()
        {
            return Tax.Guildresearchlevel;
        }

        public void UpdateGuildresearchlevel(int val)
        {
            Tax.Guildresearchlevel = val;
        }

        /// <summary>
        /// 세율공시시스템 이벤트
        /// </summary>
        /// <returns></returns>
        public bool IsTaxEvent()
        {
            if (Tax.ETaxEventID == 0)
            {
                return false;
            }
            return true;
        }
    }
}
