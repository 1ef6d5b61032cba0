/*
 * Loads city, city-type, hostility and investment-config CSV tables once, in the constructor. Each
 * comes from the TextAssetList of the VMStartController on the "Panel" scene object, so that
 * object must exist first. Cities and city types can be looked up by idx through linear scans that
 * return the first match or null. Hostility rows and the investment config are stored in private
 * fields, and no method in this file reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Model.GameData.Dao
{
	public class DaoGdCity
	{
		/// <summary>
		/// City rows from the ecity asset, searched by idx in GetCity.
		/// </summary>
		private List<VoGdCity> _cityList;
		private List<VoGdCityType> _cityTypeList;
		/// <summary>
		/// Hostility rows from the ehostility asset.
		/// </summary>
		private List<VoGdHostility> _hostilityList;
		/// <summary>
		/// A single object rather than a list, filled from the investmentconfig rows.
		/// </summary>
		private VoGdInvestmentConfig _investmentconfig;
		
		public DaoGdCity()
		{
			// Each loader sets only its own field, so the order of these calls does not matter.
			LoadECityCsv();
			LoadECityTypeCsv();
			LoadEHostilityCsv();
			LoadInventoryConfigCsv();
		}
		//--------------------------------------------------------
		//         도시 정보
		//--------------------------------------------------------
		public VoGdCity GetCity(int idx)
		{
			foreach (var item in _cityList)
			{
				// The first city whose idx equals the argument is returned. Null means no such
				// city, so callers must check.
				if(item.idx == idx)
				{
					return item;
				}
			}
			return null;
		}
		//--------------------------------------------------------
		//         도시 타입
		//--------------------------------------------------------
		public VoGdCityType GetCityType(int type)
		{
			foreach (var item in _cityTypeList)
			{
				// The argument is matched against the city-type row's idx. Null is returned when
				// none matches.
				if (item.idx == type)
				{
					return item;
				}
			}
			return null;
		}
		
		//--------------------------------------------------------
		//        ECity.csv 정보
		//--------------------------------------------------------
		private void LoadECityCsv()
		{
			
			SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			// A missing key or a non-TextAsset value gives null here, and the method returns with
			// an empty list.
			TextAsset textAsset = list["ecity"] as TextAsset;
			
			_cityList = new List<VoGdCity>();
			
			
			if (textAsset == null)
				return;

			var reader = new CSVReader(textAsset.text);
			reader.ReadHeader();

			while (reader.Read())
			{
				VoGdCity vo = new VoGdCity();
				vo.idx = reader.GetInt("idx");
				vo.Name = reader.GetString("Name");
				vo.PosX = reader.GetInt("PosX");
				vo.PosY = reader.GetInt("PosY");
				vo.ECityTypeID = reader.GetInt("ECityTypeID");
				vo.Prosperity = reader.GetInt("Prosperity");
				vo.ECountryTypeID = reader.GetInt("ECountryTypeID");
				vo.CityPrices = reader.GetInt("CityPrices");
				vo.LevelLimit = reader.GetInt("LevelLimit");
				// BattleLossRate is read as a float, while most other columns here are read as
				// ints.
				vo.BattleLossRate = reader.GetFloat("BattleLossRate");
				vo.FarmCount = reader.GetInt("FarmCount");
				vo.FoodProductValue = reader.GetInt("FoodProductValue");
				vo.MineCount = reader.GetInt("MineCount");
				vo.OccupationTime = reader.GetInt("OccupationTime");
				vo.CoinProductValue = reader.GetInt("CoinProductValue");
				vo.ResourceEBattleArmyID = reader.GetInt("ResourceEBattleArmyID");
				vo.MigrationTime = reader.GetInt("MigrationTime");
				vo.EBattleArmyID = reader.GetInt("EBattleArmyID");
				vo.IsInvestment = reader.GetInt("IsInvestment");
				vo.camX = reader.GetInt("camX");
				vo.camY = reader.GetInt("camY");
				vo.EFeatureTypeID = reader.GetInt("EFeatureTypeID");
				vo.FeatureKey = reader.GetString("FeatureKey");
				vo.FeatureValue = reader.GetInt("FeatureValue");
				_cityList.Add(vo);
			}
		}
		
		//--------------------------------------------------------
		//        도시 타입
		//--------------------------------------------------------
		private void LoadECityTypeCsv()
		{
			
			SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			// Loads the same way as LoadECityCsv, from the ecitytype key.
			TextAsset textAsset = list["ecitytype"] as TextAsset;
			
			_cityTypeList = new List<VoGdCityType>();
			
			
			if (textAsset == null)
				return;
			
			
			var reader = new CSVReader(textAsset.text);
			reader.ReadHeader();
			
			while (reader.Read())
			{
				VoGdCityType vo = new VoGdCityType();
				vo.idx = reader.GetInt("idx");
				vo.Name = reader.GetString("Name");
				vo.IsBattle = reader.GetInt("IsBattle");
				vo.IsOccupancy = reader.GetInt("IsOccupancy");
				vo.IsInvestment = reader.GetInt("IsInvestment");
				vo.InvestmentOccupancyRate = reader.GetInt("InvestmentOccupancyRate");
				vo.BattleOccupancyRate = reader.GetInt("BattleOccupancyRate");
				vo.IsFormer = reader.GetInt("IsFormer");
				_cityTypeList.Add(vo);
			}
		}
		
		//--------------------------------------------------------
		//        분쟁 정보
		//--------------------------------------------------------
		private void LoadEHostilityCsv()
		{
			
			SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			// Loads the same way, from the ehostility key.
			TextAsset textAsset = list["ehostility"] as TextAsset;
			
			_hostilityList = new List<VoGdHostility>();
			
			
			if (textAsset == null)
				return;
			
			var reader = new CSVReader(textAsset.text);
			reader.ReadHeader();
			
			while (reader.Read())
			{
				VoGdHostility vo = new VoGdHostility();
				vo.idx = reader.GetInt("idx");
				vo.Name = reader.GetString("Name");
				vo.MaxHostility = reader.GetInt("MaxHostility");
				// ShareDefaultValue and FamePN are read as floats; MaxHostility and DefaultValue
				// are read as ints.
				vo.ShareDefaultValue = reader.GetFloat("ShareDefaultValue");
				vo.FamePN = reader.GetFloat("FamePN");
				vo.DefaultValue = reader.GetInt("DefaultValue");
				_hostilityList.Add(vo);
			}	
		}
		
		//--------------------------------------------------------
		//    투자기본정보 - investmentconfig
		//--------------------------------------------------------
		private void LoadInventoryConfigCsv()
		{
			
			SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = list["investmentconfig"] as TextAsset;
			
			// Created before the null check, so the field is never null. A missing asset leaves it
			// with default values.
			_investmentconfig = new VoGdInvestmentConfig();
			
			
			if (textAsset == null)
				return;
			
			var reader = new CSVReader(textAsset.text);
			reader.ReadHeader();
			
			// Every row overwrites the same fields, so with several rows only the last one's
			// values remain, and with a header only the defaults stay.
			while (reader.Read())
			{
				_investmentconfig.idx = reader.GetInt("idx");
				_investmentconfig.DefaultCoin = reader.GetInt("DefaultCoin");
				_investmentconfig.CoinPN = reader.GetFloat("CoinPN");
				_investmentconfig.WaittingTime = reader.GetFloat("WaittingTime");
				_investmentconfig.MaxCount = reader.GetInt("MaxCount");
				// FamePN is read as an int here, while the hostility table reads its FamePN as a
				// float.
				_investmentconfig.FamePN = reader.GetInt("FamePN");
				_investmentconfig.HostilityLevelPN = reader.GetInt("HostilityLevelPN");
				_investmentconfig.OccupancyDefaultPN = reader.GetFloat("OccupancyDefaultPN");
			}
		}
	}
}
