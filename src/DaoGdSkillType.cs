/*
 * Reads the "eskilltype" text asset into a list of VoGdSkillType rows during construction and
 * answers lookups by idx with a linear scan. The asset comes from the TextAssetList of the
 * VMStartController on the scene object named "Panel", so that object must exist before the
 * constructor runs.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

public class DaoGdSkillType {
	private List<VoGdSkillType> _list;

	public DaoGdSkillType() {
		LoadESkillTypeCsv();
	}

	/// <summary>
	/// Returns the first row in file order whose idx equals val. Returns null when no row matches
	/// or when the asset was missing.
	/// </summary>
	public VoGdSkillType GetSkillType(int val) {
		foreach (VoGdSkillType vo in _list) {
			if (vo.idx == val) {
				return vo;
			}
		}

		return null;
	}

	private void LoadESkillTypeCsv() {
		SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

		TextAsset ta = tl["eskilltype"] as TextAsset;
		_list = new List<VoGdSkillType>();

		if (ta == null) {
			return;
		}

		CSVReader reader = new CSVReader(ta.text);
		reader.ReadHeader();

		while (reader.Read()) {
			VoGdSkillType voGdSkillType = new VoGdSkillType();

			voGdSkillType.idx = int.Parse(reader.GetString("idx"));
			voGdSkillType.Name = reader.GetString("Name");
			voGdSkillType.IsEvasion = int.Parse(reader.GetString("IsEvasion"));
			voGdSkillType.IsHit = int.Parse(reader.GetString("IsHit"));
			voGdSkillType.IsCounterAttack = int.Parse(reader.GetString("IsCounterAttack"));
			voGdSkillType.IsResist = int.Parse(reader.GetString("IsResist"));
			voGdSkillType.IsIncreaseSpirit = int.Parse(reader.GetString("IsIncreaseSpirit"));
			voGdSkillType.IsSpendSpirit = int.Parse(reader.GetString("IsSpendSpirit"));

			_list.Add(voGdSkillType);
		}
	}
}
