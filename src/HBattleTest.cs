/*
 * Routes clicks from each UIButton found under this object at start, by button name: two names
 * send harbor open and start requests with argument 1, a third raises a battle test action, and
 * any other only logs.
 */
using UnityEngine;
using Model.GameData.vo;

public class HBattleTest : MonoBehaviour
{
	private UIButton[] _btns;
	
	private void Start()
	{
		_btns = this.gameObject.GetComponentsInChildren<UIButton>();
		foreach(UIButton obj in _btns) {
			UIEventListener.Get(obj.gameObject).onClick += OnClickEvent;
		}
	}
		
	private void OnClickEvent(GameObject go)
	{
		Debug.Log("name : " + go.name);
		if(go.name == "VBtnHCreate") {
			SMSendManager.GetInstance().SendHarbor.CsHarborOpen(1);
		}
		
		if(go.name == "VBtnHStart") {
			SMSendManager.GetInstance().SendHarbor.CsHarborStart(1);
		}
		
		if(go.name == "VBtnCUser") {
			EventDispatcher.BattleEventDispatcher.GetInstance().HBattleTestAction();
		}
	}
	
	private void Update()
	{

	}
}
