/*
 * Building record with index, name and production level kept in private fields. Plain get/set
 * properties store and return the values unchanged, with no checks.
 */
namespace Model.GameData.vo
{
    public class VoGdBuilding
    {
        private int _idx;
        private string _name;
        private int _productLevel;

        public int Idx
        {
            get { return this._idx; }
            set { this._idx = value; }
        }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public int ProductLevel
        {
            get { return this._productLevel; }
            set { this._productLevel = value; }
        }
    }
}
