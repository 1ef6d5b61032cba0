/*
 * Runs the community toggle button: each click flips an open state, rotates an arrow sprite, and
 * opens or closes the community panel. On the first opening during an early tutorial stage it
 * moves the tutorial step and shows a tutorial popup. animInit plays a scripted scroll of the
 * "Drag" panel up and then down, then removes the tutorial objects.
 */
using System.Collections;
using UnityEngine;

public class VUICommunity : MonoBehaviour {
	
	private UIButton 		_communityBtn;
	private UISlicedSprite	_spArrow;
	
	private bool 	_isOpen;
	
	void Awake()
	{
		_communityBtn = gameObject.GetComponentInChildren<UIButton>();
		_spArrow = GameObject.Find("SPArrow").GetComponent<UISlicedSprite>();
		UIEventListener.Get(_communityBtn.gameObject).onClick += OnClickEvent;
		_isOpen = false;
	}
	
	// Use this for initialization
	void Start () {
		// When MoreGameFlag is off, the call-shop icon under the community button is hidden.
		if (Config.MoreGameFlag == false) {
			UnityEngine.GameObject _btncallshop = transform.Find("VBtnCommunity/CallshopIcon").gameObject;
			if (_btncallshop != null) {
				_btncallshop.SetActive(false);
			}
		}
	}

	private void OnClickEvent(UnityEngine.GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		_isOpen = !_isOpen;
		
		ArrowChange();
	}
	
	private void ArrowChange()
	{
		if(_isOpen)
		{
			TweenRotation.Begin(_spArrow.gameObject, 0.3f, Quaternion.Euler(new Vector3(180f, 0f, 0f)));
			
			UIEventDispatcher.GetInstance().OpenCommunityEventAction();	
			int CurTutorialStep = GameConfig.GetInstance().Tutorial;
			
			// The step moves only if it is not 111111 and its last five digits are under 9999. For
			// example 100500 becomes 110000 + 500 = 110500.
			if (CurTutorialStep != 111111 && (CurTutorialStep % 100000) < 9999) {
				GameConfig.GetInstance().Tutorial = 110000 + (CurTutorialStep % 10000);
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(2000);
			}
			
		} else
		{
			TweenRotation.Begin(_spArrow.gameObject, 0.3f, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			UIEventDispatcher.GetInstance().CloseCommunityEventAction();	
		}
	}

	public bool IsOpen
	{
		get{return _isOpen;}
		// Setting false rotates the arrow back but does not close the community panel; setting
		// true does nothing visible.
		set
		{
			_isOpen = value;
			if(!_isOpen)
			{
				TweenRotation.Begin(_spArrow.gameObject, 0.3f, Quaternion.Euler(new Vector3(0f, 0f, 0f)));	
			}
		}
	}
	
	void OnDestroy() {
		UIEventListener.Get(_communityBtn.gameObject).onClick -= OnClickEvent;
		_communityBtn = null;
		
		_spArrow = null;
	}

	public void animInit(GameObject cdObj, GameObject _tutoani) {
		GameObject uld = GameObject.Find("Drag");
		StartCoroutine(comunityAnim(uld, cdObj, _tutoani, 5, false));
	}
	
	/// <summary>
	/// Each step moves the panel by val and offsets its clip range by the opposite amount, waiting
	/// 0.01 s between steps. It rises until y reaches 67, then flips to -5 and rotates "Point",
	/// descends to -292, then destroys both objects and opens tutorial popup 2100.
	/// </summary>
	private IEnumerator comunityAnim(GameObject uld, GameObject cdObj, GameObject _tutoani, int val, bool chk) {
		if (val == 5) {
			if (uld.transform.localPosition.y < 67) {
				uld.transform.localPosition = new Vector3(uld.transform.localPosition.x, uld.transform.localPosition.y + val, uld.transform.localPosition.z);
				uld.GetComponent<UIPanel>().clipRange = new Vector4(uld.GetComponent<UIPanel>().clipRange.x, uld.GetComponent<UIPanel>().clipRange.y - val, uld.GetComponent<UIPanel>().clipRange.z, uld.GetComponent<UIPanel>().clipRange.w);
			} else {
				val = -5;
				_tutoani.transform.Find("Point").rotation = Quaternion.Euler(0, 0, 180);
			}
		} else if (val == -5) {
			if (uld.transform.localPosition.y > -292) {
				uld.transform.localPosition = new Vector3(uld.transform.localPosition.x, uld.transform.localPosition.y + val, uld.transform.localPosition.z);
				uld.GetComponent<UIPanel>().clipRange = new Vector4(uld.GetComponent<UIPanel>().clipRange.x, uld.GetComponent<UIPanel>().clipRange.y - val, uld.GetComponent<UIPanel>().clipRange.z, uld.GetComponent<UIPanel>().clipRange.w);
			} else {
				chk = true;
			}
		}
		
		yield return new WaitForSeconds(0.01f);
		
		if (chk) {
			Destroy(cdObj); 
			Destroy(_tutoani);
			UIEventDispatcher.GetInstance().OpenTutoPopClickAction(2100);
		} else {
			StartCoroutine(comunityAnim(uld, cdObj, _tutoani, val, chk));
		}
	}
}
