/*
 * Loads the "emarket" table into a list in the constructor. It maps a level to its MaxTradeValue
 * by scanning for the first row whose Level matches.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DaoGdMarket {
	private List<VoGdMarket> _list ;
	public DaoGdMarket() {
		EMarket();
	}
	public int GetMaxTradeValue(int val) {
		foreach (var model in _list) {
			if (model.Level == val) {
				return model.MaxTradeValue ;
			}
		}
		// -1 marks an unknown level. Every call returns it when the asset was absent and the list
		// is empty.
		return -1 ;
	}
	
	private void EMarket() {
		var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["emarket"] as TextAsset;
		_list = new List<VoGdMarket> ();
		
		if (textasset == null) {
			return ;
		}
		var reader = new CSVReader(textasset.text);
		reader.ReadHeader();
		while (reader.Read()) {
			var model = new VoGdMarket();
			model.idx = int.Parse(reader.GetString("idx"));
			model.Level = int.Parse(reader.GetString("Level"));
			model.MaxTradeValue = int.Parse(reader.GetString("MaxTradeValue"));
			_list.Add(model);
		}
	}
}
