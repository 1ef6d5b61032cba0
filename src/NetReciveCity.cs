/*
 * Applies city-related server responses to the client's user data and then notifies listeners.
 * Each Sc handler reads fixed short keys from an SFS object and writes the values into the
 * singleton UserDataManager, covering the city list and player state. It then raises an event so
 * views refresh after the data is in place. ConvertCity decodes one city entry and is used for
 * every element of the ScCityList array. The migration and investment handlers compare incoming
 * totals with the held ones to build gain messages for a popup.
 */
using Model.UserData;
using Model.UserData.vo;
using EventDispatcher;

public class NetReciveCity : NetReciveBase
{
	public NetReciveCity()
	{
	}

	/// <summary>
	/// Builds a new VoUdCity from the five C-keyed ints of one city entry, with no range checks.
	/// </summary>
	public VoUdCity ConvertCity(Sfs2X.Entities.Data.ISFSObject dt)
	{        
		VoUdCity Info = new VoUdCity();
      
	    Info.ECityID 					= dt.GetInt("C1"); // eCityID
		Info.Prosperity 				= dt.GetInt("C2"); // Prosperity
		Info.ECountryTypeID 			= dt.GetInt("C3"); // eCountryTypeID 
		Info.ShareRate       		    = dt.GetInt("C4"); // ShareRate
		Info.PageIndex 				    = dt.GetInt("C5"); // PageIndex
        return Info;         
	}

    public void ScCityList(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // The existing list is cleared so this response replaces all held cities. The null check
        // skips clearing when the list does not exist yet.
        if (UserDataManager.GetInstance().City._listCity != null)
        {
            UserDataManager.GetInstance().City._listCity.Clear();
        }
		Sfs2X.Entities.Data.ISFSArray Arry = dt.GetSFSArray("C1");

		for (int i = 0; i < Arry.Size(); i++)
        {
			Sfs2X.Entities.Data.ISFSObject tempComposeUnitObj = Arry.GetSFSObject(i);

            UserDataManager.GetInstance().City.AddCity(ConvertCity(tempComposeUnitObj));
        }


        // C2 carries the investment counters apart from the city array: I1 is the remaining
        // investment count and I2 the cooldown time.
        Sfs2X.Entities.Data.ISFSObject info2 = dt.GetSFSObject("C2");
        int Investment = info2.GetInt("I1");
        int nowTime = info2.GetInt("I2");

        UserDataManager.GetInstance().Player.UpdateInvestmentCount(Investment);
        UserDataManager.GetInstance().Player.UpdateInvestmentRemainTime(nowTime);

        // Raised only after the city list and the investment counters are both written.
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScCityListAction();
    }

    public void ScCityMigration(Sfs2X.Entities.Data.ISFSObject dt)
    {
        int cityId          = dt.GetInt("C1");  //  eCityID 
        int PageIndex       = dt.GetInt("C2");  //  PageIndex 
        int ObjPosistion    = dt.GetInt("C3");  //  eObjPositionID
        int Time            = dt.GetInt("C4");  //  HomeTime
        int gold            = dt.GetInt("C5");  //  Coin
        int food            = dt.GetInt("C6");  //  Food
        int countryid       = dt.GetInt("C7");  //  eCountryTypeID
        int tax				= dt.GetInt("C8");	//GetTax

        UserDataManager.GetInstance().Player.UpdateECityID(cityId);
        UserDataManager.GetInstance().Player.UpdateECountryTypeID(countryid);
        UserDataManager.GetInstance().Player.UpdatePageIndex(PageIndex);       
        UserDataManager.GetInstance().Player.UpdateEObjectPositionID(ObjPosistion);
        UserDataManager.GetInstance().Player.UpdateMigrationTime(Time);
        UserDataManager.GetInstance().Player.UpdateCoin(gold);
        UserDataManager.GetInstance().Player.UpdateFood(food);

		//新增通报
		int taxDifference = tax - UserDataManager.GetInstance().Player.GetPoint();
		
		// The popup shows the server total minus the held point value. For example, 40 held and a
		// C8 of 55 puts 15 into the {1} slot. When the difference is zero or negative, no popup
		// appears and the point value is not updated.
		if(0 < taxDifference)
		{			
			string strMessage   = GameDataManager.GetInstance().GetLang("UI_TAX_GETGOLD").Replace("{1}", taxDifference.ToString());
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(strMessage);
			
			UserDataManager.GetInstance().Player.UpdatePoint(tax);
		}

		
		// After a move, the owned farm and mine lists are rebuilt and player occupations are
		// cleared before the world map is told.
		UserDataManager.GetInstance().ResourceProduct.InitOwnFarmList();
		UserDataManager.GetInstance().ResourceProduct.InitOwnMineList();

        UserDataManager.GetInstance().Occupation.ClearPlayerOccupation();

        WorldEventDispatcher.GetInstance().WorldMapCityMigrationSuccessAction(cityId);
    }

    public void ScInitMigration(Sfs2X.Entities.Data.ISFSObject dt)
    {
        int point = dt.GetInt("C1");        
        UserDataManager.GetInstance().Player.UpdatePoint(point);

		double time = dt.GetDouble("C2");
        // C2 arrives as a double and is narrowed to float.
        UserDataManager.GetInstance().Player.UpdateMigrationTime((float)time);
    }
 
    public void ScCityBattle(Sfs2X.Entities.Data.ISFSObject dt)
    {
    }


    public void ScCityInvestment(Sfs2X.Entities.Data.ISFSObject dt)
    {
        int Investment      = dt.GetInt("I1");    // I1 投资可执行次数
        int nowTime         = dt.GetInt("I2");    // I2 投资冷却剩余秒数  
        int gold            = dt.GetInt("I3");    // I3 消耗的金钱
        int fame            = dt.GetInt("I4");	  // I4 获得的名声
		int countryid       = dt.GetInt("I5");    // I5 城市阵营
        int Prosperity      = dt.GetInt("I6");    // I6 城市发展度
        int ShareRate       = dt.GetInt("I7");    // I7 城市投资分红
        int eCityID         = dt.GetInt("I8");    // I8 城市id

        // When the city is not in the held list, GetCity's result is null and only the
        // player-level data below is updated.
        VoUdCity city = UserDataManager.GetInstance().City.GetCity(eCityID);

        if(city != null)
        {
            city.ECountryTypeID = countryid;
            city.Prosperity = Prosperity;
            city.ShareRate = ShareRate;
        }
       
        UserDataManager.GetInstance().Player.UpdateInvestmentCount(Investment);
        UserDataManager.GetInstance().Player.UpdateInvestmentRemainTime(nowTime);

        // Taken before UpdateCoin, so it uses the coin count held before this response. For
        // example, 500 held and an I3 of 380 gives 120, which is used in the tax result line.
        int costCoin = UserDataManager.GetInstance().Player.GetCoin() - gold;
        UserDataManager.GetInstance().Player.UpdateCoin(gold);

		int fameCount = fame - UserDataManager.GetInstance().Player.GetFame();
				
		// Fame is written and the popup built only when fame rose. I9 is read only in this branch
		// and only when it is present.
		if(0 < fameCount)
		{
			UserDataManager.GetInstance().Player.UpdateFame(fame);
			
			string strMessage   	= GameDataManager.GetInstance().GetLang("UI_CITY_INVEST_SUCCESS");
			string strGetFameMsg 	= GameDataManager.GetInstance().GetLang("UI_TAX_GETFAME").Replace("{1}", fameCount.ToString());						
			strMessage 				= strMessage + "\n" + strGetFameMsg;
			
			if(dt.IsNull("I9") == false)
			{
				int TaxGetResult			= dt.GetInt("I9");
				
				if(0 < TaxGetResult )
				{				
					string TaxGetResultMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_104").Replace("{1}", costCoin.ToString()).Replace("{2}", TaxGetResult.ToString());						
					strMessage 				= strMessage + "\n\n" + TaxGetResultMsg;
				}
			}
			
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(strMessage);
		}
        
        // Raised whether or not a popup was shown.
        WorldEventDispatcher.GetInstance().WorldMapCityInvestSuccessAction();

    }



}
