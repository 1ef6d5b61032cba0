/*
 * Jar table row of six public ints: idx, grade, type and three values.
 */
namespace Model.GameData.vo
{
    public class VoGdJarTable
    {
        public int idx;
        public int GradeID;
        public int TypeID;
        public int ReceiveValue;
        public int PNValue;
        public int GradeValue;
    }
}
