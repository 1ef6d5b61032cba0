/*
 * Holds one per-level training cost row: the exploit and coin needed, plus a donation exploit
 * amount.
 */
namespace Model.GameData.vo
{
    public class VoGdTrainingNeedResource
    {
        public int idx;
        public int Level;
        public int NeedExploit;
        public int NeedCoin;
        public int DonationExploit;

        public VoGdTrainingNeedResource()
        {
            
        }
    }
}
