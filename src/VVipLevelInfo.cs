/*
 * Sets up a VIP level table. It keeps one of two drag panels active, chosen by
 * Config.Update_Colosseum, and points the shared Child contents at that panel so dragging scrolls
 * it. It then fills the chosen panel's title labels with texts keyed by each label's object name.
 */
using UnityEngine;

public class VVipLevelInfo : MonoBehaviour 
{
	private UILabel[] _lbs;
	private GameObject _dragpanel;
	private GameObject _dragpanelWithoutColo;
	private UIDragPanelContents _panelContents;

	private void Awake()
	{
		_dragpanel = transform.Find("DragPanel").gameObject;
		_dragpanelWithoutColo = transform.Find("DragPanel_Colosseum").gameObject;
		_panelContents = transform.Find("Child").GetComponent<UIDragPanelContents>();
		if(Config.Update_Colosseum) {
			_dragpanelWithoutColo.SetActive(false);
			_lbs = _dragpanel.transform.Find("Title").GetComponentsInChildren<UILabel>();
			_panelContents.draggablePanel = _dragpanel.GetComponent<UIDraggablePanel>();
		} else {
			_dragpanel.SetActive(false);
			_lbs = _dragpanelWithoutColo.transform.Find("Title").GetComponentsInChildren<UILabel>();
			_panelContents.draggablePanel = _dragpanelWithoutColo.GetComponent<UIDraggablePanel>();
		}
		foreach(UILabel lbs in _lbs)
		{
			lbs.text = GameDataManager.GetInstance().GetLang(lbs.name);
		}
		
		transform.Find("VIP_LEVEL/UI_VIP_INFO_NAM").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_VIP_INFO_NAM");
	}

	void OnDisable()
	{
		// Disabling destroys the object, so each display needs a new instance.
		Destroy(this.gameObject);
	}
}
