/*
 * One waiting-timer entry holding an owner id, remaining time, type id and an int wait flag. It is
 * matched by owner id through IsSameID and updated field by field, or all at once from another
 * entry with SetOwnerWaittingTime.
 */
namespace Model.UserData.vo
{
    public class VoUdWaittingTime
    {
        public double OwnerWaittingTimeID;
        public int RemainTime;
        public int EWaittingTimeTypeID;
        public int IsWait;

        public void SetOwnerWaittingTime(VoUdWaittingTime obj)
        {
            this.OwnerWaittingTimeID = obj.OwnerWaittingTimeID;
            this.RemainTime = obj.RemainTime;
            this.EWaittingTimeTypeID = obj.EWaittingTimeTypeID;
            this.IsWait = obj.IsWait;
        }

        public void UpdateEWaittingTimeTypeID(int val)
        {
            this.EWaittingTimeTypeID = val;
        }

        public void UpdateIsWait(int val)
        {
            this.IsWait = val;
        }

        public void UpdateOwnerWaittingTimeID(double val)
        {
            this.OwnerWaittingTimeID = val;
        }

        public void UpdateRemainTime(int val)
        {
            this.RemainTime = val;
        }

        /// <summary>
        /// Uses exact double equality, so the id must match exactly, e.g. 1234.0 matches 1234.
        /// </summary>
        public bool IsSameID(double id)
        {
            if (this.OwnerWaittingTimeID == id)
            {
                return true;
            }
            return false;
        }
    }
}
