/*
 * Shows the Facebook status popup with progress toward three bonus stamps, a friend-invite button
 * and a sync reset control. Awake caches the stamp objects and the count label that Start and
 * textUpdate use later, fills the labels and subscribes the close and reset buttons. Start sets
 * the count text and hides the stamps above the reached tier. It then checks the session the same
 * way as the first popup: directly, or after FB.Init, a two-second wait and FB.Login. registFB
 * enables the invite button unless the session id parses and differs from the stored id, and a
 * mismatch, error or cancelled login leads to RequestLeaveFaceBook(0).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;

public class VFacebookPopup2 : MonoBehaviour
{
	/// <summary>
	/// Stamp sprites for the bonus tiers reached at counts of 10, 20 and 30; Start hides them and
	/// textUpdate shows them.
	/// </summary>
	private GameObject stamp1;
	private GameObject stamp2;
	private GameObject stamp3;
	/// <summary>
	/// Label for the count message, rewritten by Start and textUpdate.
	/// </summary>
	private UILabel cntMsg;
	
	
	void SetLabels()
	{
		this.transform.Find("Facebook_label12").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label12");
		this.transform.Find("Image/Bonus1/Facebook_label4").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label4");
		this.transform.Find("Image/Bonus2/Facebook_label6").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label6");
		this.transform.Find("Image/Bonus3/Facebook_label8").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label8");
		
		this.transform.Find("Image/Bonus1/Facebook_label5").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label5");
		this.transform.Find("Image/Bonus2/Facebook_label7").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label7");
		this.transform.Find("Image/Bonus3/Facebook_label9").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label9");
		
		this.transform.Find("Facebook_label13").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label13");
		
		this.transform.Find("Button/FaceFriendsBtn/lb_FacebookInvite").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("Facebook_label12");
		this.transform.Find("UI_FACEBOOK_MESSAGE5").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_FACEBOOK_MESSAGE5_GL");

		this.transform.Find("Button/ResetSync").GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("lb_FacebookResetSync");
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

	/// <summary>
	/// Must run before Start and textUpdate, which use the stamps and cntMsg cached here.
	/// </summary>
	private void Awake()
	{
		UIEventListener.Get(this.transform.Find("Button/CloseBtn").gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickEvent);
		
		stamp1 = this.transform.Find("Image/Bonus1/Sprite (stamp)").gameObject;
		stamp2 = this.transform.Find("Image/Bonus2/Sprite (stamp)").gameObject;
		stamp3 = this.transform.Find("Image/Bonus3/Sprite (stamp)").gameObject;
		
		cntMsg = this.transform.Find("UI_FACEBOOK_MESSAGE2").GetComponent<UILabel>();
		
		this.SetLabels();
		SetSyncLabel();

		UIEventListener.Get(this.transform.Find("Button/ResetSync").gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickEvent);
	}
	
	/// <summary>
	/// Chooses the sync message by the player's FB sync type: type 0 gets UI_FACEBOOK_MESSAGE6 and
	/// any other value gets UI_FACEBOOK_MESSAGE6_1, the same split the ResetSync click uses.
	/// </summary>
	void SetSyncLabel()
	{
		if (UserDataManager.GetInstance ().Player.GetFBSyncType () == 0) 
		{			
			this.transform.Find ("UI_FACEBOOK_MESSAGE6").GetComponent<UILabel> ().text = GameDataManager.GetInstance ().GetLang("UI_FACEBOOK_MESSAGE6");
		} 
		else 
		{
			this.transform.Find ("UI_FACEBOOK_MESSAGE6").GetComponent<UILabel> ().text = GameDataManager.GetInstance ().GetLang("UI_FACEBOOK_MESSAGE6_1");
		}

	}

	private void Start(){
		int cnt = UserDataManager.GetInstance().Player.GetFaceBookCount(); 
		int todayCnt = UserDataManager.GetInstance().Player.GetFaceBookTodayCount(); 
		
		// Below 30, message 4 shows the total in {1} and today's count in {2}, and stamps are
		// hidden from the top down. At a count of 15, stamp3 and stamp2 are hidden and stamp1
		// keeps its current state. At 30 or more, message 2 shows only today's count and no stamp
		// is touched.
		if(cnt < 30) {
			cntMsg.text = GameDataManager.GetInstance().GetLang("UI_FACEBOOK_MESSAGE4").Replace("{1}",cnt.ToString()).Replace("{2}",todayCnt.ToString());
			stamp3.SetActive(false);
			if(cnt < 20) {
				stamp2.SetActive(false);
				if(cnt < 10) {
					stamp1.SetActive(false);
				}
			}
		} else
			cntMsg.text = GameDataManager.GetInstance().GetLang("UI_FACEBOOK_MESSAGE2").Replace("{1}",todayCnt.ToString());
		
		// This check runs as soon as the popup starts, not on a button press.
		if (FB.IsLoggedIn)
		{
			registFB();
			
		} 
		else 
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
			FB.Init(OnInitComplete, null);
		}
	}
	
	private void OnInitComplete()
	{
		StartCoroutine(FBDelay());
	}
	
	private IEnumerator FBDelay()
	{
		yield return new WaitForSeconds(2.0f);
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		if (FB.IsLoggedIn)
		{		
			registFB();	
			
		} 
		else 
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
			FB.Login("email,publish_actions", LoginCallback);
		}
	}
	
	void LoginCallback(FBResult result)
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		if (result.Error != null)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,"Error Response:\n" + result.Error,string.Empty,null);
			// A failed login is followed by RequestLeaveFaceBook(0), as is the cancelled case
			// below.
			SMSendManager.GetInstance().RequestLeaveFaceBook(0);
		}
		else if (!FB.IsLoggedIn)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,"Login cancelled by Player",string.Empty,null);
			SMSendManager.GetInstance().RequestLeaveFaceBook(0);
		}
		else 
		{
			registFB();
		}
	}
	
	private void registFB() {
		double result;
		bool chk = double.TryParse(FB.UserId, out result);
		
		// Only a numeric id that differs from the stored Facebook id leads to the leave request. A
		// matching id, or one that fails to parse, falls through and enables the invite button.
		if (chk && result != UserDataManager.GetInstance().Player.GetFaceBookID ()) {
			SMSendManager.GetInstance ().RequestLeaveFaceBook (0);
			return;
		}
		// The invite button is wired here rather than in Awake, so it does nothing until this
		// check passes.
		UIEventListener.Get(this.transform.Find("Button/FaceFriendsBtn").gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickEvent);
	}

	private void OnDestroy() 
	{
		UIEventListener.Get(this.transform.Find("Button/ResetSync").gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickEvent);
		UIEventListener.Get(this.transform.Find("Button/CloseBtn").gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickEvent);
		// Removing a handler that was never added leaves the event unchanged, so this line has no
		// effect when registFB never subscribed.
		UIEventListener.Get(this.transform.Find("Button/FaceFriendsBtn").gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickEvent);
	}
	
	/// <summary>
	/// Refreshes the count text and only ever turns stamps on, using the thresholds from Start. At
	/// 25, stamp1 and stamp2 are activated and stamp3 is left as is; at 30 or more all three are
	/// activated.
	/// </summary>
	public void textUpdate() {
		int cnt = UserDataManager.GetInstance().Player.GetFaceBookCount(); 
		int todayCnt = UserDataManager.GetInstance().Player.GetFaceBookTodayCount(); 
		
		if(cnt >= 30) {
			cntMsg.text = GameDataManager.GetInstance().GetLang("UI_FACEBOOK_MESSAGE2").Replace("{1}",todayCnt.ToString());
			stamp1.SetActive(true);
			stamp2.SetActive(true);
			stamp3.SetActive(true);
		} else {
			cntMsg.text = GameDataManager.GetInstance().GetLang("UI_FACEBOOK_MESSAGE4").Replace("{1}",cnt.ToString()).Replace("{2}",todayCnt.ToString());
			if(cnt >= 10) {
				stamp1.SetActive(true);
				if(cnt >= 20) {
					stamp2.SetActive(true);
				}
			}
		}
	}
	
	private void OnClickEvent(GameObject go)
	{
		if (go.name == "CloseBtn")
		{
			Destroy(gameObject);
		} else if(go.name == "FaceFriendsBtn")
		{
			string appText = GameDataManager.GetInstance().GetLang("UI_FACEBOOK_INVITE");
			// The dialog's outcome is handled in ARCallback.
			FacebookDelegate fcb = this.ARCallback;
			FB.AppRequest(appText, null, null, null, null, string.Empty, string.Empty, fcb);
		}
		else
		{
			if(go.name == "ResetSync")
			{
				if(UserDataManager.GetInstance ().Player.GetFBSyncType () == 0)
				{					
					string text = GameDataManager.GetInstance().GetLang("UI_FACEBOOK_MESSAGE6");
					// Sync type 0 asks for confirmation and calls fbClear on OK; any other type
					// only shows an informational message.
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1,text,string.Empty,new PopupEventDispatcher.OnClickOK(fbClear));
				}
				else
				{
					string text = GameDataManager.GetInstance().GetLang("UI_FACEBOOK_MESSAGE6_1");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,text,string.Empty,null);
				}
			}
		}
	}

	private void fbClear()
	{
		// Unlike the leave requests sent after a failed login or id mismatch, the reset sends
		// argument 1.
		SMSendManager.GetInstance().RequestLeaveFaceBook(1);
	}
	
	private void ARCallback(FBResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,"Error Response:\n" + result.Error,string.Empty,null);
		} else {
			// The response JSON must carry the invited ids as a list under "to".
			var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
			List<object> ids = dict["to"] as List<object>;
			// The array keeps one slot per invited id, in the same order; ids that don't parse or
			// are already in the player's friend list become -1. For ids "5" and "x", with 5 not
			// yet a friend, the array is [5, -1].
			double[] to = new double[ids.Count];
			double id;
	
			for(int i=0; i < ids.Count; ++i) {
				bool chk = double.TryParse(ids[i].ToString(), out id);
				if(chk && !UserDataManager.GetInstance().Player.GetFaceBookFriend().Contains(id))
					to[i] = id;
				else
					to[i] = -1;
			}
			SMSendManager.GetInstance().RequestAddFriend(to);
		}
	}
}
