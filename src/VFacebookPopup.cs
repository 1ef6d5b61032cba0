/*
 * Shows a localized Facebook bonus popup and handles its three buttons. Awake fills the labels and
 * subscribes OnClickEvent to the close, Facebook and day-check buttons, and OnDestroy removes the
 * same subscriptions. The Facebook button goes straight to registFB when a session exists.
 * Otherwise it runs FB.Init, waits two seconds in FBDelay and falls back to FB.Login, whose
 * LoginCallback ends in registFB on success. The loading indicator is opened before each
 * asynchronous step and closed when that step returns, and OnEnable and OnDisable keep the popup
 * in the dispatcher's PopupList while it is active.
 */
using UnityEngine;
using System.Collections;

public class VFacebookPopup : MonoBehaviour
{
	/// <summary>
	/// Each label is found by its path under this popup and gets the localized text whose key
	/// matches the label's own name.
	/// </summary>
	private void SetLabels()
	{
		this.transform.Find("Button/DayCheckBtn/Facebook_label11").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label11");
		this.transform.Find("Button/FacebookBtn/Facebook_label10").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label10");
		this.transform.Find("Facebook_label1").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label1");
		this.transform.Find("Facebook_label2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label2");
		this.transform.Find("Facebook_label3").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label3");
		this.transform.Find("Image/Bonus1/Facebook_label4").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label4");
		this.transform.Find("Image/Bonus1/Facebook_label5").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label5");
		this.transform.Find("Image/Bonus2/Facebook_label6").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label6");
		this.transform.Find("Image/Bonus2/Facebook_label7").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label7");
		this.transform.Find("Image/Bonus3/Facebook_label8").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label8");
		this.transform.Find("Image/Bonus3/Facebook_label9").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label9");
	}
	private void OnEnable()
	{
		// The Contains check keeps the popup in PopupList at most once, even if it is enabled more
		// than once.
		if (!UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
			UIEventDispatcher.GetInstance().PopupList.Add(base.gameObject);
	}
	
	private void OnDisable()
	{
		if (UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
			UIEventDispatcher.GetInstance().PopupList.Remove(base.gameObject);
    }
	
	private void Awake()
	{
		this.SetLabels();
		// All three buttons share one handler, which tells them apart by GameObject name.
		UIEventListener.Get(this.transform.Find("Button/CloseBtn").gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickEvent);
        UIEventListener.Get(this.transform.Find("Button/FacebookBtn").gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickEvent);
		UIEventListener.Get(this.transform.Find("Button/DayCheckBtn").gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickEvent);
  		// The day-check box starts unticked each time the popup is created.
  		this.transform.Find("Button/DayCheckBtn").GetComponent<UICheckbox>().isChecked = false;
	}
	private void OnDestroy()
	{
		// A new delegate built from the same instance and method compares equal to the one added
		// in Awake, so -= removes that subscription.
		UIEventListener.Get(this.transform.Find("Button/CloseBtn").gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickEvent);
        UIEventListener.Get(this.transform.Find("Button/FacebookBtn").gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickEvent);
		UIEventListener.Get(this.transform.Find("Button/DayCheckBtn").gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickEvent);
	}
	
	private void OnClickEvent(GameObject go)
	{
		if (go.name == "CloseBtn")
		{
			Destroy(gameObject);
		}
		// The button names differ, so at most one of these branches runs for a click.
		if(go.name == "DayCheckBtn")
		{
			// Sets FBTime to the last second (23:59:59) of the current local day, built from
			// today's year, month and day, and then closes the popup.
			GameConfig.GetInstance().FBTime = new System.DateTime(System.DateTime.Now.Year,System.DateTime.Now.Month,System.DateTime.Now.Day,23,59,59);
            Destroy(gameObject);
        }
        else if (go.name == "FacebookBtn")
        {
			if (FB.IsLoggedIn)
			{
				registFB();

			} 
			else 
			{
				// The loading indicator stays open across FB.Init and is closed in FBDelay after
				// the wait.
				EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
				FB.Init(OnInitComplete, null);
			}
        }
	}
	private void OnInitComplete()
	{
		StartCoroutine(FBDelay());
	}
	
	private IEnumerator FBDelay()
	{
		// Waits two seconds after initialization before it checks the login state.
		yield return new WaitForSeconds(2.0f);
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		if (FB.IsLoggedIn)
		{		
			registFB();	
			
		} 
		else 
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
			// Requests the email and publish_actions permissions, and LoginCallback closes the
			// loading indicator opened just above.
			FB.Login("email,publish_actions", LoginCallback);
		}
	}

	void LoginCallback(FBResult result)
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		// An error is reported first; a result with no error but no session counts as the player
		// cancelling.
		if (result.Error != null)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,"Error Response:\n" + result.Error,string.Empty,null);
		}
		else if (!FB.IsLoggedIn)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,"Login cancelled by Player",string.Empty,null);
		}
		else 
		{
			registFB();
		}
	}
	
	private void registFB() {
		double result;
		// The user id is sent as a double; if FB.UserId is not numeric, nothing is sent and an
		// error popup is shown instead.
		bool chk = double.TryParse(FB.UserId, out result);
		if(chk) {
			SMSendManager.GetInstance().RequestRegisterFaceBook(result,string.Empty);
            
		} else {
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,"Facebook Id Error",string.Empty,null);
        }
    }
}
