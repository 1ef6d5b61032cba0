using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao
{
	/// <summary>
	/// Harbor tables: harbors ("eharbor") and their NPC defender lists ("eharbornpc"), each read once
	/// in the constructor.
	/// </summary>
	public class DaoGdHarbor
	{
		/// <summary>
		/// Defender columns EBattleNPCID1..EBattleNPCID50: a harbor holds at most 50 defenders (the
		/// battle screens show "count/50"), as a boss army holds EBattleArmyID1..EBattleArmyID50.
		/// </summary>
		const int MAX_BATTLE_NPC = 50;

		List<VoGdHarbor> _harborList;
		List<VoGdHarborNPC> _harborNPCList;

		public DaoGdHarbor()
		{
			LoadEHarborCsv();
			LoadEHarborNPCCsv();
		}

		/// <summary>
		/// First harbor row whose idx matches, or null.
		/// </summary>
		public VoGdHarbor GetHarbor(int id)
		{
			foreach (VoGdHarbor vo in _harborList)
			{
				if (vo.idx == id)
				{
					return vo;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the live list in file order.
		/// </summary>
		public List<VoGdHarbor> GetHarborList()
		{
			return _harborList;
		}

		/// <summary>
		/// First harbor NPC row whose idx matches (a harbor's EHarborNPCID), or null.
		/// </summary>
		public VoGdHarborNPC GetHarborNPC(int id)
		{
			foreach (VoGdHarborNPC vo in _harborNPCList)
			{
				if (vo.idx == id)
				{
					return vo;
				}
			}

			return null;
		}

		void LoadEHarborCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eharbor"] as TextAsset;
			_harborList = new List<VoGdHarbor>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdHarbor voGdHarbor = new VoGdHarbor();
				voGdHarbor.idx = csvReader.GetInt("idx");
				voGdHarbor.Name = csvReader.GetString("Name");
				voGdHarbor.FoodPN = csvReader.GetInt("FoodPN");
				voGdHarbor.CoinPN = csvReader.GetInt("CoinPN");
				voGdHarbor.ExploitPN = csvReader.GetInt("ExploitPN");
				voGdHarbor.FamePN = csvReader.GetInt("FamePN");
				voGdHarbor.Point = csvReader.GetInt("Point");
				voGdHarbor.EHarborNPCID = csvReader.GetInt("EHarborNPCID");
				voGdHarbor.BattleWaittingTime = csvReader.GetInt("BattleWaittingTime");
				voGdHarbor.ShowEBattleArmyID = csvReader.GetInt("ShowEBattleArmyID");
				voGdHarbor.ReceiveEBattleArmyID = csvReader.GetInt("ReceiveEBattleArmyID");
				voGdHarbor.xPos = csvReader.GetInt("xPos");
				voGdHarbor.yPos = csvReader.GetInt("yPos");

				_harborList.Add(voGdHarbor);
			}
		}

		void LoadEHarborNPCCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eharbornpc"] as TextAsset;
			_harborNPCList = new List<VoGdHarborNPC>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdHarborNPC voGdHarborNPC = new VoGdHarborNPC();
				voGdHarborNPC.idx = csvReader.GetInt("idx");
				voGdHarborNPC.Name = csvReader.GetString("Name");
				voGdHarborNPC.MinPlayerCount = csvReader.GetInt("MinPlayerCount");
				voGdHarborNPC.MaxPlayerCount = csvReader.GetInt("MaxPlayerCount");
				voGdHarborNPC.MaxWinCount = csvReader.GetInt("MaxWinCount");

				// Only filled slots are listed: the battle screens count the list as the defenders
				// and look each id up with GetBattleNpc, so a blank, 0 or absent column adds nothing.
				for (int i = 1; i <= MAX_BATTLE_NPC; i++)
				{
					int npcId = csvReader.GetInt("EBattleNPCID" + i);
					if (npcId > 0)
					{
						voGdHarborNPC.ListBattleNPCID.Add(npcId);
					}
				}

				_harborNPCList.Add(voGdHarborNPC);
			}
		}
	}
}
