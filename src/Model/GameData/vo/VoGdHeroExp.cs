/*
 * Hero level row holding Exp and TotlaExp for each Level.
 */
namespace Model.GameData.vo
{
    public class VoGdHeroExp
    {
        public int idx;
        public int Level;
        public int Exp;
        public int TotlaExp;
    }
}
