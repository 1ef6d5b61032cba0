/*
 * Wraps a summer-event city definition with two runtime values, the country type id and the user
 * count; both stay 0 until their setters run.
 */
namespace Model.UserData.vo
{
    using Model.GameData.vo;

    public class VoUdSummerEventCity
    {
        private VoGdSummerEventCity ECity;
        private int ECountryTypeID;
        private int UserCount;

        public VoUdSummerEventCity(VoGdSummerEventCity eobj)
        {
            this.ECity = eobj;
        }

        public int GetContryType()
        {
            return this.ECountryTypeID;
        }

        public int GetUserCount()
        {
            return this.UserCount;
        }

        public void SetECountryTypeID(int ectypeid)
        {
            this.ECountryTypeID = ectypeid;
        }

        public void SetUserCount(int count)
        {
            this.UserCount = count;
        }
    }
}
