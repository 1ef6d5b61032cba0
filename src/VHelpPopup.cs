/*
 * Shows the player's notices one at a time in a help popup. OpenHelpPop loads the notices and
 * starts at the last one. With no notices the popup stays hidden, and a message is shown only when
 * type is above 0. Otherwise it activates the popup, wires the close button and adds a child box
 * collider, which CloseHelpPop removes along with the subscription before deactivating.
 */
using UnityEngine;

public class VHelpPopup : MonoBehaviour
{
	private UILabel noticeLbl;
	private GameObject hcObj;
	private BoxCollider hbcd;
	
	private string[] romeNotice;
	/// <summary>
	/// Index of the notice currently shown; it counts down from the last index to 0, and -1 means
	/// there are none.
	/// </summary>
	private int noticeNum;
	
	public void OpenHelpPop(int type)
	{
		getNotice();
		if (noticeNum < 0)
		{
			if (type > 0) {
				string text = GameDataManager.GetInstance().GetLang("UI_OPTION_NOTICEMSG");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,text,string.Empty,null);
			}
		}
		else
		{	
			gameObject.SetActive(true);
			UIEventListener.Get(this.transform.Find("Button/CloseBtn").gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickEvent);

			noticeLbl = this.transform.Find("LabelSystem/Notice").GetComponent<UILabel>();
			noticeLbl.text = romeNotice[noticeNum];
			// A new child object with a 5x5 box collider at z -0.05 is created on each open and
			// destroyed in CloseHelpPop.
			hcObj = new GameObject("HelpBoxCollider");
			hcObj.transform.parent = this.transform;
			hcObj.AddComponent("BoxCollider");
			hbcd = hcObj.GetComponent<BoxCollider>();
			hbcd.size = new Vector3(5f,5f,0);
			hbcd.center = new Vector3(0,0,-0.05f);	
			
			this.transform.Find("ServerSelect_label2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("ServerSelect_label2");	
			
		}
	}
	
	public void CloseHelpPop()
	{
		Destroy(hbcd);
		Destroy(hcObj);
		
		UIEventListener.Get(this.transform.Find("Button/CloseBtn").gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickEvent);
        gameObject.SetActive(false);
	}
	
	private void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		if (go.name.Equals("CloseBtn"))
		{
			// The notice panel's position and clip range are reset to fixed values on every close
			// click, before the next notice is shown.
			noticeLbl.transform.parent.localPosition = new Vector3(0f, 24.21699f, -3f);
			noticeLbl.transform.parent.GetComponent<UIPanel>().clipRange = new Vector4(0f, -69f, 800f, 457.9f);
			// With three notices, indexes 2, 1 and 0 are shown in turn and the fourth click closes
			// the popup.
			if (noticeNum > 0) {
				noticeNum--;
				noticeLbl.text = romeNotice[noticeNum];
			} else {
				CloseHelpPop();
			}
		}
	}
	
	private void OnEnable()
	{
		if (!UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
			UIEventDispatcher.GetInstance().PopupList.Add(base.gameObject);
	}
	
	private void OnDisable()
	{
		if (UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
			UIEventDispatcher.GetInstance().PopupList.Remove(base.gameObject);
	}
	
	private void OnDestroy()
	{
		hbcd = null;
		hcObj = null;
		romeNotice = null;
		noticeLbl = null;
	}
	
	private void getNotice()
	{
		romeNotice = UserDataManager.GetInstance().Player.GetNotice();
		// An empty array gives -1, which OpenHelpPop treats as no notices.
		noticeNum = romeNotice.Length - 1;
	}
}
