/*
 * Shows one dispatch dealer button: SetData looks up the dealer by id, and SetActive toggles the
 * dealer image and the translated name in the first label.
 */
using UnityEngine;
using Util;

public class VBtnDispatchDealer : MonoBehaviour {

	VoGdDispatchDealer _dealer;
	UILabel[] _lbs;
	UISprite[] _sps;
	public bool IsActive;

	void Awake()
	{
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_sps = this.gameObject.GetComponentsInChildren<UISprite>();
		IsActive = false;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetData(int dispatchdealerid,bool isactive)
	{
		_dealer = GameDataManager.GetInstance().GetDispatchDealer(dispatchdealerid);
		SetActive(isactive);
	}

	public void SetActive(bool isactive)
	{
		IsActive = isactive;
		// Activation runs before the sprites and label are updated and deactivation only after, so
		// the object is active while they change.
		if(IsActive)
		{
			this.enabled = IsActive;
			this.gameObject.active = IsActive;
		}

		foreach(UISprite item in _sps)
		{
			if(item.name.Equals("dealerimage"))
				item.enabled = IsActive;
		}

		if(IsActive)
		{
            // The active case needs SetData to have set _dealer first.
            _lbs[0].text = GameDataManager.GetInstance().GetLang(_dealer.Name);
		}
		else
		{
			_lbs[0].text = string.Empty;
		}

		if(!IsActive)
		{
			this.enabled = IsActive;
			this.gameObject.active = IsActive;
		}

	}

	public bool GetIsActive()
	{
		return IsActive;
	}

	public VoGdDispatchDealer GetDispatchDealer()
	{
		return _dealer;
	}
}
