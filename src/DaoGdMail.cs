/*
 * Reads the mail event table from the "emaileventtype" text asset once, in the constructor, and
 * answers lookups by idx from that in-memory list. The asset comes from the TextAssetList of the
 * VMStartController on the scene object named "Panel", so that object must exist when this class
 * is built. Each getter scans the list in order, so the first row wins if an idx repeats. A getter
 * returns null when no row matches.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DaoGdMail {
	private List<VoGdMailEventType> ListMailtType = null ;
	
	public DaoGdMail() {
		LoadMailEventTypeScv();
	}
	
	private void LoadMailEventTypeScv() {
		var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList ;
		var textasset = textassetlist["emaileventtype"] as TextAsset;
		ListMailtType = new List<VoGdMailEventType> ();
		
		if (textasset == null) {
			return ;
		}
		var reader = new CSVReader(textasset.text);
		reader.ReadHeader();
		while (reader.Read()) {
			var model = new VoGdMailEventType();
			model.idx = int.Parse(reader.GetString("idx"));
			model.MailTitle = reader.GetString("MailTitle");
			model.MailContents = reader.GetString("MailContents");
            // int.Parse throws on empty or non-numeric text, so one bad ReplayBattle cell stops
            // the whole load inside the constructor.
            model.isReplay = int.Parse(reader.GetString("ReplayBattle"));

			ListMailtType.Add(model);
		}
	}
	
	public VoGdMailEventType GetMailEventType (int id) {
		foreach (var model in ListMailtType) {
			if (model.idx == id) {
				return model ;
			}
		}
		return null ;
	}
	
	public string GetMailDesc (int id) {
		foreach (var model in ListMailtType) {
			if (model.idx == id) {
				return model.MailContents  ;
			}
		}
		return null ;
	}
	public string GetMailTitle (int id) {
		foreach (var model in ListMailtType) {
			if (model.idx == id) {
				return model.MailTitle  ;
			}
		}
		return null ;
	}
}
