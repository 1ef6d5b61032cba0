/*
 * Localizes every child label of the country select popup on Awake.
 */
using UnityEngine;

public class VCountrySelectPopup : MonoBehaviour {
	private UILabel[] _lbs;
	
	void Awake () {
		_lbs = base.GetComponentsInChildren<UILabel>();
		
		GameDataManager.GetInstance().SetLang( _lbs );
	}
}
