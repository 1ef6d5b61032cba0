/*
 * One formation slot that is switched between three looks (unused, empty, holding a hero) by
 * NotUseSlot, EmpeySlot and UseSlot. Each of them rewrites the IsEmpty and IsNotUseSlot flags and
 * toggles the child sprites to match. Awake caches the child sprites once, so later switches act
 * on that fixed array. UseSlot needs UserHeroData assigned beforehand and looks up the game data
 * from its hero ID.
 */
using Model;
using Model.UserData.vo;
using Model.GameData.vo;
using Util;

public class VBtnHeroFormationPosition : UnityEngine.MonoBehaviour {
	
	UISprite[] _sps;
	
	UISprite _heroImage;
	UISprite _checkAni;
	
	
	public VoUdHero UserHeroData;
	public VoGdHero GameHeroData;
	
	public int SlotIndex;
	
	public bool IsEmpty;
	public bool IsNotUseSlot;
	
	public void InitBtn()
	{
		IsEmpty = false;
		IsNotUseSlot = false;
		
		UserHeroData = null;
		GameHeroData = null;
	}
	
	void Awake () {
		_sps = this.gameObject.GetComponentsInChildren<UISprite>();
		
		_heroImage = CommonUtil.GetInstance().GetSprite(_sps,"RecruitmentHeroImage");
		_checkAni = CommonUtil.GetInstance().GetSprite(_sps,"check_m01");
		// The check animation starts hidden; PlayCheckAni is what turns it on.
		_checkAni.gameObject.SetActive(false);
		
		IsNotUseSlot = false;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void NotUseSlot()
	{
		IsEmpty = false;
		IsNotUseSlot = true;
			
		foreach(UISprite sp in _sps)
		{
			// Every sprite except the one named "Background" is hidden, the hero image included.
			if(sp.name != "Background")
			{
				sp.gameObject.SetActive(false);
			}
		}		
	}
	
	public void EmpeySlot()
	{
		IsEmpty = true;
		IsNotUseSlot = false;
		
		UserHeroData = null;
		GameHeroData = null;
		
		foreach(UISprite sp in _sps)
		{
			sp.gameObject.SetActive(true);
			
			if(sp.name.Contains("check_m01"))
			{
				sp.gameObject.SetActive(false);
			}
		}
		// The slot frame stays visible but the hero image is hidden, since there is no hero data
		// to show.
		_heroImage.gameObject.SetActive(false);
	}
	
	public void UseSlot()
	{
		IsEmpty = false;
		IsNotUseSlot = false;
		
		// Replaces GameHeroData with the entry for the stored hero ID and shows that hero's image;
		// a null UserHeroData throws here.
		GameHeroData = GameDataManager.GetInstance().GetHeroData(UserHeroData.EHeroID);		
		string image = GameHeroData.ImageName;
		_heroImage.spriteName = image;
		
		foreach(UISprite sp in _sps)
		{
			sp.gameObject.SetActive(true);
			
			if(sp.name.Contains("check_m01"))
			{
				sp.gameObject.SetActive(false);
			}
		}
	}
	
	public void PlayCheckAni(bool flg)
	{
		_checkAni.gameObject.SetActive(flg);
	}
}
