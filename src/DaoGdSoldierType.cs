/*
 * Parses the "esoldiertype" text asset, taken from the VMStartController's TextAssetList on the
 * "Panel" object, into VoGdSoldierType rows holding idx and Name. If the asset is missing, the
 * loader leaves an empty list.
 */
using Model.GameData.vo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaoGdSoldierType
{
	private List<VoGdSoldierType> _list;

	public DaoGdSoldierType() 
	{

	}

	private void LoadESoldierTypeCsv()
	{
		SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

		TextAsset ta = tl["esoldiertype"] as TextAsset;
		_list = new List<VoGdSoldierType>();

		if (ta == null)
		{
			return;
		}

		CSVReader reader = new CSVReader(ta.text);
		reader.ReadHeader();

		while (reader.Read())
		{
			VoGdSoldierType voGdSoldierType = new VoGdSoldierType();

			voGdSoldierType.idx = int.Parse(reader.GetString("idx"));
			voGdSoldierType.Name = reader.GetString("Name");

			_list.Add(voGdSoldierType);
		}
	}

}
