/*
 * Declares an empty base class with only a default constructor; DaoUdBattleFormation derives from
 * it.
 */
namespace Model.UserData.Dao {
    public class DaoUdBase {
        public DaoUdBase() {
        }
    }
}
