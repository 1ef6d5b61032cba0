/*
 * Keeps this popup listed in UIEventDispatcher.PopupList while enabled, adding it once on enable
 * and removing it on disable.
 */
using UnityEngine;

public class VGoldSpeedPopup : MonoBehaviour {
	void OnEnable () {
		if(!UIEventDispatcher.GetInstance().PopupList.Contains(gameObject)) {
			UIEventDispatcher.GetInstance().PopupList.Add(gameObject);
		}
	}

	void OnDisable () {
		if(UIEventDispatcher.GetInstance().PopupList.Contains(gameObject)) {
			UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
		}
	}
}
