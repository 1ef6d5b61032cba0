/*
 * Loads dispatch dealer rows from a CSV text asset once, at construction, and serves lookups by
 * idx. The constructor runs the loader, which takes the "edispatchdealer" asset from the
 * TextAssetList of the VMStartController on the GameObject named "Panel", so that object must
 * exist before this class is built. Each CSV row becomes one VoGdDispatchDealer holding eight item
 * id and rate pairs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Model.GameData.Dao
{
	public class DaoGdDispatchDealer
	{
		/// <summary>
		/// Filled only by the constructor; left empty rather than null when the asset is missing.
		/// </summary>
		List<VoGdDispatchDealer> _list;

		public DaoGdDispatchDealer()
		{
			LoadDispatchDealerCsv();
		}

		/// <summary>
		/// Linear scan that returns the first row whose idx matches, so with duplicate idx values
		/// the earlier CSV row wins; an unknown idx returns null.
		/// </summary>
		public VoGdDispatchDealer GetDispatchData(int idx)
		{
			foreach (VoGdDispatchDealer voDealerData in _list)
			{
				if (voDealerData.idx == idx)
				{
					return voDealerData;
				}
			}
			return null;
		}

		void LoadDispatchDealerCsv()
		{
			// GameObject.Find returns null when no active object is named "Panel", and
			// GetComponent on that null throws here.
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["edispatchdealer"] as TextAsset;
			_list = new List<VoGdDispatchDealer>();

			// A missing asset leaves the list empty, so every later lookup returns null.
			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdDispatchDealer data = new VoGdDispatchDealer();

				// int.Parse throws on an empty or non-numeric cell, which aborts the constructor.
				data.idx = int.Parse(csvReader.GetString("idx"));
				data.Name = csvReader.GetString("Name");
				data.EDealerTypeID = int.Parse( csvReader.GetString("EDealerTypeID"));
				data.DealerLevel = int.Parse( csvReader.GetString("DealerLevel"));
				data.NeedCoin = int.Parse(csvReader.GetString("NeedCoin"));
				data.EItemID1 = int.Parse(csvReader.GetString("EItemID1"));
				// float.Parse uses the invariant culture, so a rate such as "0.5" reads the same
				// in every locale.
				data.ItemRate1 = float.Parse(csvReader.GetString("ItemRate1"), CultureInfo.InvariantCulture);
				data.EItemID2 = int.Parse(csvReader.GetString("EItemID2"));
				data.ItemRate2 = float.Parse(csvReader.GetString("ItemRate2"), CultureInfo.InvariantCulture);
				data.EItemID3 = int.Parse(csvReader.GetString("EItemID3"));
				data.ItemRate3 = float.Parse(csvReader.GetString("ItemRate3"), CultureInfo.InvariantCulture);
				data.EItemID4 = int.Parse(csvReader.GetString("EItemID4"));
				data.ItemRate4 = float.Parse(csvReader.GetString("ItemRate4"), CultureInfo.InvariantCulture);
				data.EItemID5 = int.Parse(csvReader.GetString("EItemID5"));
				data.ItemRate5 = float.Parse(csvReader.GetString("ItemRate5"), CultureInfo.InvariantCulture);
				data.EItemID6 = int.Parse(csvReader.GetString("EItemID6"));
				data.ItemRate6 = float.Parse(csvReader.GetString("ItemRate6"), CultureInfo.InvariantCulture);
				data.EItemID7 = int.Parse(csvReader.GetString("EItemID7"));
				data.ItemRate7 = float.Parse(csvReader.GetString("ItemRate7"), CultureInfo.InvariantCulture);
				data.EItemID8 = int.Parse(csvReader.GetString("EItemID8"));
				data.ItemRate8 = float.Parse(csvReader.GetString("ItemRate8"), CultureInfo.InvariantCulture);
				data.ImageName = csvReader.GetString("ImageName");
				_list.Add(data);
			}
		}
	}
}
