/*
 * Keeps its game object in UIEventDispatcher's PopupList while enabled: it is added on enable if
 * absent and removed on disable, so it appears at most once.
 */
using System;
using System.Collections.Generic;


public class VChatUserName : UnityEngine.MonoBehaviour {
	
	void OnEnable()
	{
		if (!UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
    	 	UIEventDispatcher.GetInstance().PopupList.Add(gameObject);
		}
  	}
		
	void OnDisable()
	{
		if (UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
    	 	UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
		}
  	}
} //--class end
