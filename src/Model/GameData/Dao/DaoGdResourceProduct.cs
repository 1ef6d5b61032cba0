/*
 * Loads resource production rows from the eresourceproduct text asset once, in the constructor,
 * and answers reads either as the whole list or by idx through a linear scan.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao {
	public class DaoGdResourceProduct {
		private List<VoGdResourceProduct> _list;

		public DaoGdResourceProduct() {
			LoadEResourceProductCsv();
		}

		/// <summary>
		/// Returns the internal list, not a copy, so changes made through it affect later lookups.
		/// </summary>
		public List<VoGdResourceProduct> GetResourceProduct() {
			return _list;
		}

		/// <summary>
		/// First row with a matching idx, or null.
		/// </summary>
		public VoGdResourceProduct GetResourceProduct(int idx) {
			foreach (VoGdResourceProduct vo in _list) {
				if (vo.idx == idx) {
					return vo;
				}
			}

			return null;
		}

		private void LoadEResourceProductCsv() {
			SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

			TextAsset ta = tl["eresourceproduct"] as TextAsset;
			// Created before the null check so a missing asset leaves an empty list, not null.
			_list = new List<VoGdResourceProduct>();

			if (ta == null) {
				return;
			}

			CSVReader reader = new CSVReader(ta.text);
			reader.ReadHeader();

			while (reader.Read()) {
				VoGdResourceProduct voGdResource = new VoGdResourceProduct();

				voGdResource.idx = int.Parse(reader.GetString("idx"));
				// Parse failures throw and abort construction.
				voGdResource.FarmProductPN = float.Parse(reader.GetString("FarmProductPN"), CultureInfo.InvariantCulture);
				voGdResource.MineProductPN = float.Parse(reader.GetString("MineProductPN"), CultureInfo.InvariantCulture);
				voGdResource.MineImageIndex = int.Parse(reader.GetString("MineImageIndex"));
				voGdResource.FarmImagIndex = int.Parse(reader.GetString("FarmImagIndex"));

				_list.Add(voGdResource);
			}
		}
	}
}
