/*
 * Holds the player city's prosperity and share-rate values in a single VoUdPlayerCity built at
 * construction, read and written directly through plain get/set pairs.
 */
using UnityEngine;
using Model.UserData.vo;

namespace Model.UserData.Dao
{
    public class DaoUdPlayerCity : DaoUdBase
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every setter and getter works on
        /// the same object.
        /// </summary>
        private VoUdPlayerCity _voPlayerCity;

        public DaoUdPlayerCity()
        {
            _voPlayerCity = new VoUdPlayerCity();
        }

        /// <summary>
        /// 번영도
        /// </summary>
        public void SetProsperity(int val)
        {
            _voPlayerCity.prosperity = val;
        }

        public int GetProsperity()
        {
            return _voPlayerCity.prosperity;
        }

        public void SetSharerate(int val)
        {
            _voPlayerCity.sharerate = val;
        }

        public int GetSharerate()
        {
            return _voPlayerCity.sharerate;
        }
    }
}
