/// <summary>
/// City record of public fields: name and position, type and country IDs, price and level limit,
/// and a float loss rate. It also holds farm and mine counts with output values, times, battle army
/// IDs, camera position, and a feature type, key and value.
/// </summary>
public class VoGdCity
{
    public int idx;
    public string Name;
    public int PosX;
    public int PosY;
    public int ECityTypeID;
    public int Prosperity;
    public int ECountryTypeID;
    public int CityPrices;
    public int LevelLimit;
    public float BattleLossRate;
    public int FarmCount;
    public int FoodProductValue;
    public int MineCount;
    public int OccupationTime;
    public int CoinProductValue;
    public int ResourceEBattleArmyID;
    public int MigrationTime;
    public int EBattleArmyID;
    public int IsInvestment;
    public int camX;
    public int camY;
    public int EFeatureTypeID;
    public string FeatureKey;
    public int FeatureValue;
}
