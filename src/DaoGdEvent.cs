using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event tables: A-type events ("eeventa"), B-type events ("eeventb") and the rank reward values
/// ("eeventrequitalpn"), each read once in the constructor.
/// </summary>
public class DaoGdEvent
{
	private List<VoGdEventA> _eventAList;
	private List<VoGdEventB> _eventBList;
	private List<VoGdEventRequitalPN> _requitalList;

	public DaoGdEvent()
	{
		LoadEEventACsv();
		LoadEEventBCsv();
		LoadEEventRequitalPNCsv();
	}

	/// <summary>
	/// First A-type event row whose idx matches, or null.
	/// </summary>
	public VoGdEventA GetEventA(int id)
	{
		foreach (VoGdEventA vo in _eventAList)
		{
			if (vo.idx == id)
			{
				return vo;
			}
		}

		return null;
	}

	/// <summary>
	/// First B-type event row whose idx matches, or null.
	/// </summary>
	public VoGdEventB GetEventB(int id)
	{
		foreach (VoGdEventB vo in _eventBList)
		{
			if (vo.idx == id)
			{
				return vo;
			}
		}

		return null;
	}

	/// <summary>
	/// Value of the reward row whose idx is rankIdx, or 0 when there is no such row.
	/// </summary>
	public int GetEEventRequital(int rankIdx)
	{
		foreach (VoGdEventRequitalPN vo in _requitalList)
		{
			if (vo.idx == rankIdx)
			{
				return vo.Value;
			}
		}

		return 0;
	}

	private void LoadEEventACsv()
	{
		SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

		TextAsset ta = tl["eeventa"] as TextAsset;
		_eventAList = new List<VoGdEventA>();

		if (ta == null)
		{
			return;
		}

		CSVReader reader = new CSVReader(ta.text);
		reader.ReadHeader();

		while (reader.Read())
		{
			VoGdEventA voGdEventA = new VoGdEventA();

			voGdEventA.idx = reader.GetInt("idx");
			voGdEventA.Name = reader.GetString("Name");
			voGdEventA.Desc = reader.GetString("Desc");
			voGdEventA.RequitalPN = reader.GetInt("RequitalPN");

			_eventAList.Add(voGdEventA);
		}
	}

	private void LoadEEventBCsv()
	{
		SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

		TextAsset ta = tl["eeventb"] as TextAsset;
		_eventBList = new List<VoGdEventB>();

		if (ta == null)
		{
			return;
		}

		CSVReader reader = new CSVReader(ta.text);
		reader.ReadHeader();

		while (reader.Read())
		{
			VoGdEventB voGdEventB = new VoGdEventB();

			voGdEventB.idx = reader.GetInt("idx");
			voGdEventB.Name = reader.GetString("Name");
			voGdEventB.Desc = reader.GetString("Desc");
			voGdEventB.RequitalNeedPN = reader.GetInt("RequitalNeedPN");

			_eventBList.Add(voGdEventB);
		}
	}

	private void LoadEEventRequitalPNCsv()
	{
		SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

		TextAsset ta = tl["eeventrequitalpn"] as TextAsset;
		_requitalList = new List<VoGdEventRequitalPN>();

		if (ta == null)
		{
			return;
		}

		CSVReader reader = new CSVReader(ta.text);
		reader.ReadHeader();

		while (reader.Read())
		{
			VoGdEventRequitalPN voGdEventRequitalPN = new VoGdEventRequitalPN();

			voGdEventRequitalPN.idx = reader.GetInt("idx");
			voGdEventRequitalPN.Value = reader.GetInt("Value");

			_requitalList.Add(voGdEventRequitalPN);
		}
	}
}
