/*
 * Loads the "eskill" text asset, held in the TextAssetList of the VMStartController on the "Panel"
 * object, into VoGdSkill rows during construction. It finds a row by idx with a linear scan.
 * Unlike the Parse-based loaders, it reads typed values directly through the CSVReader's GetInt,
 * GetFloat and GetString calls. A missing asset leaves an empty list, so every lookup returns
 * null.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao {
	public class DaoGdSkill {
		private List<VoGdSkill> _list;

		public DaoGdSkill() {
			LoadESkillCsv();
		}

		/// <summary>
		/// Returns the first skill whose idx equals val in file order, or null when none matches.
		/// </summary>
		public VoGdSkill GetSkillData(int val) {
			foreach (VoGdSkill vo in _list) {
				if (vo.idx == val) {
					return vo;
				}
			}

			return null;
		}

		private void LoadESkillCsv() {
			SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

			TextAsset ta = tl["eskill"] as TextAsset;
			_list = new List<VoGdSkill>();

			// The list is created before this check, so GetSkillData still works on an empty table
			// instead of failing on null.
			if (ta == null) {
				return;
			}

			CSVReader reader = new CSVReader(ta.text);
			reader.ReadHeader();

			while (reader.Read()) {
				VoGdSkill voGdSkill = new VoGdSkill();

				// Values are fetched by column name from the current row, so the asset's header
				// must contain every name used below.
				voGdSkill.Name = reader.GetString("Name");
				voGdSkill.idx = reader.GetInt("idx");
				voGdSkill.ESkillTypeID = reader.GetInt("ESkillTypeID");
				voGdSkill.SuccessRate = reader.GetFloat("SuccessRate");
				voGdSkill.DecreaseDamage = reader.GetFloat("DecreaseDamage");
				voGdSkill.SkillDamage = reader.GetFloat("SkillDamage");
				voGdSkill.BattleFormationDamage = reader.GetFloat("BattleFormationDamage");
				voGdSkill.NormalDamage = reader.GetFloat("NormalDamage");
				voGdSkill.MagicDamage = reader.GetFloat("MagicDamage");
				voGdSkill.EnemyRangeID = reader.GetInt("EnemyRangeID");
				voGdSkill.EnemyDamageID = reader.GetInt("EnemyDamageID");
				voGdSkill.EnemyAddEffectID = reader.GetInt("EnemyAddEffectID");
				voGdSkill.EnemyAddEffectRate = reader.GetFloat("EnemyAddEffectRate");
				voGdSkill.EnemyRoundCount = reader.GetInt("EnemyRoundCount");
				voGdSkill.EnemySpiritDownID = reader.GetInt("EnemySpiritDownID");
				voGdSkill.EnemySpiritDownValue = reader.GetInt("EnemySpiritDownValue");
				voGdSkill.ArmyRange = reader.GetInt("ArmyRange");
				voGdSkill.ArmyAddEffect = reader.GetInt("ArmyAddEffect");
				voGdSkill.ArmyRoundCount = reader.GetInt("ArmyRoundCount");
				voGdSkill.ArmySpiritUpID = reader.GetInt("ArmySpiritUpID");
				voGdSkill.ArmySpiritUpValue = reader.GetInt("ArmySpiritUpValue");
				voGdSkill.ArmySoldierCountUpID = reader.GetInt("ArmySoldierCountUpID");
				voGdSkill.AddHitRateID = reader.GetInt("AddHitRateID");
				voGdSkill.AddCriticalRateID = reader.GetInt("AddCriticalRateID");
				voGdSkill.AddResistRateID = reader.GetInt("AddResistRateID");
				voGdSkill.AddEvasionRateID = reader.GetInt("AddEvasionRateID");
				voGdSkill.EffectName = reader.GetString("EffectName");

				_list.Add(voGdSkill);
			}
		}
	}
}
