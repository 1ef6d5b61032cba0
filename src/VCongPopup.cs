/*
 * Congratulation popup: it localizes its labels on Awake, destroys itself when the close button is
 * clicked, and unhooks that click handler in OnDestroy.
 */
using UnityEngine;

public class VCongPopup : MonoBehaviour {
	
	private GameObject _closeBtn;
	private UILabel[] _lbs;

	void Awake() {
		_closeBtn = transform.Find("CongratulationPopup/CloseBtn").gameObject;
		
		_lbs = base.GetComponentsInChildren<UILabel>();
		
		GameDataManager.GetInstance().SetLang( _lbs );
		
		UIEventListener.Get(_closeBtn).onClick += OnClickEvent;
	}

	void Start () {
	}
	
	private void OnClickEvent( GameObject go ) {
		Destroy(gameObject);
	}
	
	void OnDestroy() {
		UIEventListener.Get(_closeBtn).onClick -= OnClickEvent;
	}
}
