/*
 * Loads three soldier tables (soldier stats, a stat config and food consumption by level) from
 * text assets and answers lookups against them. The constructor runs each loader once. Each loader
 * fetches its asset by key from the start controller's SortedList, creates its list, then fills it
 * from the CSV one row at a time, so none of the three lists is null after construction even when
 * an asset is absent. Lookups are linear scans that return the first matching row, or a sentinel
 * when none matches.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Model.GameData.vo;
using Model.GameData.Vo;
using UnityEngine;

public class DaoGdSoldier {
	private List<VoGdSoldier> _list;
	/// <summary>
	/// Only element 0 is ever read, through GetSolderStatConfig.
	/// </summary>
	private List<VoGdSoldierStatConfig> _statlist;
	private List<VoGdSoldierConsume> _consumelist;

	public DaoGdSoldier() {
		LoadESoldierCsv();
		LoadESoldierStatConfigCsv();
		LoadESoldierConsumeCsv();
	}

	/// <summary>
	/// Linear scan in file order: with duplicate idx values the earliest row wins, and an unknown
	/// idx gives null, so callers must check before dereferencing.
	/// </summary>
	public VoGdSoldier GetSolderData(int val) {
		foreach (VoGdSoldier vo in _list) {
			if (vo.idx == val) {
				return vo;
			}
		}

		return null;
	}

	/// <summary>
	/// Needs the stat config table to hold at least one row; when the asset is missing or has no
	/// data rows the list is empty and indexing element 0 throws ArgumentOutOfRangeException.
	/// </summary>
	public VoGdSoldierStatConfig GetSolderStatConfig() {
		return _statlist[0];
	}

	private void LoadESoldierCsv() {
		// Needs an active scene object named Panel carrying a VMStartController when the
		// constructor runs; otherwise Find or GetComponent yields null and this chain throws
		// before any table loads.
		SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

		// The non-generic SortedList indexer returns null for an absent key, and as gives null for
		// a non-TextAsset value, so both cases end in the early return below.
		TextAsset ta = tl["esoldier"] as TextAsset;
		// Created before the null check so lookups see an empty list rather than null when the
		// asset is missing.
		_list = new List<VoGdSoldier>();

		if (ta == null) {
			return;
		}

		CSVReader reader = new CSVReader(ta.text);
		reader.ReadHeader();

		while (reader.Read()) {
			VoGdSoldier voGdSoldier = new VoGdSoldier();

			// int.Parse throws on a blank or non-numeric cell, and the exception escapes the
			// constructor, so one bad row stops the whole DAO from being built.
			voGdSoldier.idx = int.Parse(reader.GetString("idx"));
			voGdSoldier.Name = reader.GetString("Name");
			voGdSoldier.ESoldierTypeID = int.Parse(reader.GetString("ESoldierTypeID"));
			voGdSoldier.ESkillID = int.Parse(reader.GetString("ESkillID"));
			voGdSoldier.IsSpirits = int.Parse(reader.GetString("IsSpirits"));
			voGdSoldier.NormalAttacIncreaseRate = float.Parse(reader.GetString("NormalAttacIncreaseRate"), CultureInfo.InvariantCulture);
			voGdSoldier.NormalDefenceDecreaseRate = float.Parse(reader.GetString("NormalDefenceDecreaseRate"), CultureInfo.InvariantCulture);
			voGdSoldier.SkillAttacIncreaseRate = float.Parse(reader.GetString("SkillAttacIncreaseRate"), CultureInfo.InvariantCulture);
			voGdSoldier.SkillDefenceDecreaseRate = float.Parse(reader.GetString("SkillDefenceDecreaseRate"), CultureInfo.InvariantCulture);
			voGdSoldier.MagicAttacIncreaseRate = float.Parse(reader.GetString("MagicAttacIncreaseRate"), CultureInfo.InvariantCulture);
			voGdSoldier.MagicDefenceDecreaseRate = float.Parse(reader.GetString("MagicDefenceDecreaseRate"), CultureInfo.InvariantCulture);
			voGdSoldier.CounterAttack = float.Parse(reader.GetString("CounterAttack"), CultureInfo.InvariantCulture);
			voGdSoldier.Resist = float.Parse(reader.GetString("Resist"), CultureInfo.InvariantCulture);
			voGdSoldier.Critical = float.Parse(reader.GetString("Critical"), CultureInfo.InvariantCulture);
			voGdSoldier.Evasion = float.Parse(reader.GetString("Evasion"), CultureInfo.InvariantCulture);

			_list.Add(voGdSoldier);
		}
	}

	private void LoadESoldierStatConfigCsv() {
		SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

		TextAsset ta = tl["soldierstatconfig"] as TextAsset;
		_statlist = new List<VoGdSoldierStatConfig>();

		if (ta == null) {
			return;
		}

		CSVReader reader = new CSVReader(ta.text);
		reader.ReadHeader();

		while (reader.Read()) {
			VoGdSoldierStatConfig voGdSoldierConfig = new VoGdSoldierStatConfig();

			voGdSoldierConfig.idx = int.Parse(reader.GetString("idx"));
			voGdSoldierConfig.NormalAttack = int.Parse(reader.GetString("NormalAttack"));
			voGdSoldierConfig.NormalDefence = int.Parse(reader.GetString("NormalDefence"));
			voGdSoldierConfig.MagicAttack = int.Parse(reader.GetString("MagicAttack"));
			voGdSoldierConfig.MagicDefence = int.Parse(reader.GetString("MagicDefence"));
			voGdSoldierConfig.SkillAttack = int.Parse(reader.GetString("SkillAttack"));
			voGdSoldierConfig.SkillDefence = int.Parse(reader.GetString("SkillDefence"));

			_statlist.Add(voGdSoldierConfig);
		}
	}

	private void LoadESoldierConsumeCsv() {
		SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

		TextAsset ta = tl["esoldierconsume"] as TextAsset;
		_consumelist = new List<VoGdSoldierConsume>();

		if (ta == null) {
			return;
		}

		CSVReader reader = new CSVReader(ta.text);
		reader.ReadHeader();

		while (reader.Read()) {
			VoGdSoldierConsume voGdSoldierConsume = new VoGdSoldierConsume();

			voGdSoldierConsume.idx = int.Parse(reader.GetString("idx"));
			voGdSoldierConsume.Level = int.Parse(reader.GetString("Level"));
			voGdSoldierConsume.ComsumeFood = float.Parse(reader.GetString("ComsumeFood"), CultureInfo.InvariantCulture);

			_consumelist.Add(voGdSoldierConsume);
		}
	}

	/// <summary>
	/// Returns ComsumeFood from the first row whose Level equals level. The -1 means no row
	/// matched: with levels 1 to 10 loaded, asking for 11 returns -1, and a caller must not use
	/// that as a real cost.
	/// </summary>
	public float GetConsumeFood(int level) {
		foreach (VoGdSoldierConsume vo in _consumelist) {
			if (vo.Level == level) {
				return vo.ComsumeFood;
			}
		}

		return -1;
	}
}
