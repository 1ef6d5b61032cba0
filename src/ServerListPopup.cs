/*
 * Keeps the shared popup list in step with this object, adding it once when enabled and removing
 * it when disabled.
 */
using UnityEngine;

public class ServerListPopup : MonoBehaviour
{

	void OnEnable()
	{
		if (UIEventDispatcher.GetInstance ().PopupList.Contains (gameObject)) {
			return;
		}

		UIEventDispatcher.GetInstance ().PopupList.Add (gameObject);

	}
	
	void OnDisable()
	{
		if (UIEventDispatcher.GetInstance ().PopupList.Contains (gameObject) == true) {
			UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
		}
	}
}
