/*
 * Shows a fading message popup made of NGUI widgets. Awake makes the child label and sprites
 * transparent. AlarmPopupOpen activates the object, sets the text and tweens their alpha to 1.
 * AlarmPopupClose snaps the alpha back to 0 and deactivates the object. It closes on a click, when
 * Start attached the handler, or five seconds after opening.
 */
using UnityEngine;

public class VMAlarmPopup : MonoBehaviour {
	UILabel       _lb;
	UISprite[]    _sp;
	float         _timeA;
	string        _msg;
	bool          _isTouchClose;

	/// <summary>
	/// Starting at zero alpha means the first AlarmPopupOpen fades in from transparent instead of
	/// appearing at once.
	/// </summary>
	void Awake() {
		this._lb = this.gameObject.GetComponentInChildren<UILabel>();
		this._sp = this.gameObject.GetComponentsInChildren<UISprite>();

		if(this._sp != null) {
			foreach(UISprite s in this._sp) {
				s.color = new Color(s.color.r, s.color.g, s.color.b, 0);
			}
		}

		if(this._lb != null) {
			this._lb.color = new Color(this._lb.color.r, this._lb.color.g, this._lb.color.b, 0);
		}
	}

	// Use this for initialization
	void Start () {
		// The close handler is attached only when this object's listener has no click handler yet.
		if(UIEventListener.Get(this.gameObject).onClick == null) {
			UIEventListener.Get(this.gameObject).onClick += OnClickEvent;
		}
	}

	void OnClickEvent(GameObject go) {
		AlarmPopupClose();
	}
	
	// Update is called once per frame
	void Update () {
		// AlarmPopupOpen resets _timeA, so the popup closes five seconds after the latest open;
		// Unity stops calling Update once the object is inactive.
		if(Time.timeSinceLevelLoad - this._timeA > 5) {
			this.AlarmPopupClose();
			this._timeA = Time.timeSinceLevelLoad;
		}
	}

	public void AlarmPopupOpen(string msg, bool flg = true) {
		this._isTouchClose = flg;
		this.gameObject.SetActive(true);

		this._timeA = Time.timeSinceLevelLoad;
		this._lb.text = msg;

		if(this._sp != null) {
			foreach(UISprite s in this._sp) {
				TweenColor.Begin(s.gameObject, 0.2f, new Color(s.color.r, s.color.g, s.color.b, 1));
			}
		}
		
		if(this._lb != null) {
			TweenColor.Begin(this._lb.gameObject, 0.3f, new Color(this._lb.color.r, this._lb.color.g, this._lb.color.b, 1));
		}
	}

	public void AlarmPopupClose() {
		if(this._sp != null) {
			foreach(UISprite s in this._sp) {
				s.color = new Color(s.color.r, s.color.g, s.color.b, 0);
			}
		}
		
		if(this._lb != null) {
			this._lb.color = new Color(this._lb.color.r, this._lb.color.g, this._lb.color.b, 0);
			this.gameObject.SetActive(false);
		}
	}

	public void TweenLbFinish() {
		this.gameObject.SetActive(false);
	}
}
