/*
 * Loads the "esoldiertitle" text asset into VoGdSoldierTitle rows holding idx and Name when
 * constructed. It finds them by idx with a linear scan. A missing asset leaves the list empty.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

public class DaoGdSoldierTitle {
	private List<VoGdSoldierTitle> _list;

	public DaoGdSoldierTitle() {
		LoadESoldierTitleCsv();
	}

	/// <summary>
	/// Returns the first title row whose idx equals val, or null when none matches.
	/// </summary>
	public VoGdSoldierTitle GetSolderTitleData(int val) {
		foreach (VoGdSoldierTitle vo in _list) {
			if (vo.idx == val) {
				return vo;
			}
		}

		return null;
	}

	private void LoadESoldierTitleCsv() {
		SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

		TextAsset ta = tl["esoldiertitle"] as TextAsset;
		_list = new List<VoGdSoldierTitle>();

		if (ta == null) {
			return;
		}

		CSVReader reader = new CSVReader(ta.text);
		reader.ReadHeader();

		while (reader.Read()) {
			VoGdSoldierTitle voGdSoldierTitle = new VoGdSoldierTitle();

			voGdSoldierTitle.idx = int.Parse(reader.GetString("idx"));
			voGdSoldierTitle.Name = reader.GetString("Name");

			_list.Add(voGdSoldierTitle);
		}
	}
}
