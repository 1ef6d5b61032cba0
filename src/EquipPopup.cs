/*
 * Keeps this object in UIEventDispatcher's PopupList exactly while enabled, with no duplicate
 * entries.
 */
using UnityEngine;

public class EquipPopup : MonoBehaviour {

	void OnEnable()
	{
		if( !UIEventDispatcher.GetInstance().PopupList.Contains(this.gameObject) ) {
			UIEventDispatcher.GetInstance().PopupList.Add(this.gameObject);
		} 
	}
	
	void OnDisable()
	{        
		if( UIEventDispatcher.GetInstance().PopupList.Contains(this.gameObject) ) {
			UIEventDispatcher.GetInstance().PopupList.Remove(this.gameObject);
		} 
	}
}
