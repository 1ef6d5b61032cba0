/// <summary>
/// Holds one summer event city row: a level, a city type, a float bonus rate, six linked city ids,
/// a default value, and x and y positions.
/// </summary>
public class VoGdSummerEventCity
{
    public int idx;
    public int Level;
    public int CityTypeID;
    public float BounsRate;
    public int MoveCityID1;
    public int MoveCityID2;
    public int MoveCityID3;
    public int MoveCityID4;
    public int MoveCityID5;
    public int MoveCityID6;
    public int DefaultValue;
    public int xPos;
    public int yPos;

    public VoGdSummerEventCity()
    {
       
    }
}
