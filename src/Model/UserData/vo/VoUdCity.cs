/*
 * Holds per-player city and colony records as plain data; VoUdCity itself sits outside the
 * namespace. VoUdCity can refresh itself from another instance, and its two feature methods look
 * up the city's game data to report a bonus only when the city belongs to the asked country and
 * its feature type matches.
 */
namespace Model.UserData.vo
{
    /// <summary>
    /// 컬콜로니 데이터
    /// </summary>
    public class VoUdColonyCity
    {
        public int EColonyCityID;
        public int ECountryTypeID;
        public int TotalCount;				// 이번 시즌의 획득 기록들을 모두 더한 값

        public VoUdColonyCity() { }
        public VoUdColonyCity(int cityid, int typeid)
        {
            EColonyCityID = cityid;
            ECountryTypeID = typeid;
        }
    }

    public class VoUdColonyItem
    {
        public int EMedalShopItemID;
        public int Count;

        public VoUdColonyItem() { }
        public VoUdColonyItem(int itemid, int count)
        {
            EMedalShopItemID = itemid;
            Count = count;
        }
    }

    public class VoUdColonyRanking
    {
        public int Ranking;
        public string NickName;
        public int Level;
        public int ColonyPoint;
        public double OwnerPlayerID;
        public bool IsReceiveRequital;

        public VoUdColonyRanking() { }
    }
}

public class VoUdCity
{	
	public int Prosperity;
	public int ECityID;
	public int ECountryTypeID;
	public int ShareRate;
	public int PageIndex;

	public VoUdCity()
	{
		
	}

	/// <summary>
	/// Copies all five fields from obj onto this instance, so obj must not be null.
	/// </summary>
	public void SetCity(VoUdCity obj)
	{
		ECityID = obj.ECityID;
		Prosperity = obj.Prosperity;
		ECountryTypeID = obj.ECountryTypeID;
		ShareRate = obj.ShareRate;
		PageIndex = obj.PageIndex;
	}

    /// <summary>
    /// Returns the game-data FeatureValue only when this city belongs to ecountrytypeid and its
    /// feature type is 7; otherwise returns 0. Example: ECountryTypeID 2 asked with 3 gives 0
    /// without any game-data lookup.
    /// </summary>
    public int GetFeatureExploit(int ecountrytypeid)
    {
        if (ECountryTypeID != ecountrytypeid)
        {
            return 0;
        }

        VoGdCity vogdcity = GameDataManager.GetInstance().GetCity(ECityID);
        if (vogdcity.EFeatureTypeID != 7) // enum ECityFeatureID { Ecrit=5 , Ecit=7 , GoldIncrement = 10 , FoodIncrement = 11 , SoldierIncrement = 12 , TROOPS_INCREMENT = 13 } ( ECityFeature.awk )
        {
            return 0;
        }

        return vogdcity.FeatureValue;
    }

    /// <summary>
    /// Same check as GetFeatureExploit but for feature type 12: a country mismatch or any other
    /// feature type gives 0.
    /// </summary>
    public int GetFeatureSoldier(int ecountrytypeid)
    {
        if (ECountryTypeID != ecountrytypeid)
        {
            return 0;
        }

        VoGdCity vogdcity = GameDataManager.GetInstance().GetCity(ECityID);
        if (vogdcity.EFeatureTypeID != 12) // enum ECityFeatureID { Ecrit=5 , Ecit=7 , GoldIncrement = 10 , FoodIncrement = 11 , SoldierIncrement = 12 , TROOPS_INCREMENT = 13 } ( ECityFeature.awk )
        {
            return 0;
        }

        return vogdcity.FeatureValue;
    }
}
