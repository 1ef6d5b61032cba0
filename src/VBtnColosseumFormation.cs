/*
 * Holds the visuals of one colosseum formation button. Awake collects the child sprites whose
 * names contain On_Position into five slots and finds the selection sprite. SetPosition resets all
 * five slots to the base sprite, and SetSelcted toggles the selection frame.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using Model.UserData;
using UnityEngine;
using Model;
using Util;

public class VBtnColosseumFormation : MonoBehaviour {

	public VoUdColosseumBattleFormation UserFormationData;
	public VoGdBattleFormaion GameFormationData;

	UISprite[] _sps;
	UISprite[] _slots;
	UISprite _spSelect;

	// Use this for initialization
	void Awake () {
		_sps = this.gameObject.GetComponentsInChildren<UISprite>();
		_spSelect = CommonUtil.GetInstance().GetSprite(_sps, "spJinbgx");
		// Fixed at five: more than five matching children would overrun the array, and fewer leave
		// null entries that SetPosition would then dereference.
		_slots = new UISprite[5];
		int slotCnt = 0;
		for (int i = 0; i < _sps.Length; i++) 
		{
			if(_sps[i].name.Contains("On_Position")){
				_slots[slotCnt] = _sps[i];
				slotCnt++;
			}
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetPosition()
	{
		_slots[0].spriteName = "FP_jinbase01";
		_slots[1].spriteName = "FP_jinbase01";
		_slots[2].spriteName = "FP_jinbase01";
		_slots[3].spriteName = "FP_jinbase01";
		_slots[4].spriteName = "FP_jinbase01";
	}

	public void SetSelcted(bool flg)
	{
		_spSelect.gameObject.SetActive(flg);
	}

}
