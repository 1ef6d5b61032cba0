/*
 * Keeps this object in the dispatcher's PopupList while it is enabled, adding it at most once and
 * removing it when disabled.
 */
using UnityEngine;

public class VTrucePopup : MonoBehaviour {
	void OnEnable() {
		if(!UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
			UIEventDispatcher.GetInstance ().PopupList.Add (gameObject);
	}
	
	void OnDisable() {
		if(UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
			UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
	}
}
