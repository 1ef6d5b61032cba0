/*
 * Shows one battle formation button whose five position slots appear unlocked or locked by level.
 * Awake collects the slot sprites whose names contain On_Position. SetPosition compares the
 * formation's user level with each slot's required research level, and SetSelcted toggles the
 * selection highlight.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;

public class VBtnFormation : MonoBehaviour {

	public VoUdBattleFormation UserFormationData;
	public VoGdBattleFormaion GameFormationData;

	private UISprite[] _sps;
	private UISprite[] _slots;
	private UISprite _spSelect;

	void Awake()
	{
		_sps = transform.gameObject.GetComponentsInChildren<UISprite>();

		_spSelect = CommonUtil.GetInstance().GetSprite(_sps, "spJinbgx");
		_slots = new UISprite[5];

		// Slots fill in the order GetComponentsInChildren returns them. More than five matching
		// sprites would overflow the five-entry array.
		int j = 0 ;
		for (int i = 0; i < _sps.Length; i++)
		{
			if(_sps[i].name.Contains("On_Position")){
				_slots[j] = _sps[i];
				j++;
			}
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetPosition()
	{
		// A slot uses FP_jinbase01 when the level meets its ResearchLevel and FP_jinbase02
		// otherwise. For example, level 3 against requirements 1, 3, 5, 7, 9 unlocks the first two
		// slots.
		if(UserFormationData.GetLevel() >= GameFormationData.ResearchLevel1){
			_slots[0].spriteName = "FP_jinbase01";;
		} else {
			_slots[0].spriteName = "FP_jinbase02";;
		}

		if(UserFormationData.GetLevel() >= GameFormationData.ResearchLevel2){
			_slots[1].spriteName = "FP_jinbase01";;
		} else {
			_slots[1].spriteName = "FP_jinbase02";;
		}

		if(UserFormationData.GetLevel() >= GameFormationData.ResearchLevel3){
			_slots[2].spriteName = "FP_jinbase01";;
		} else {
			_slots[2].spriteName = "FP_jinbase02";;
		}

		if(UserFormationData.GetLevel() >= GameFormationData.ResearchLevel4){
			_slots[3].spriteName = "FP_jinbase01";;
		} else {
			_slots[3].spriteName = "FP_jinbase02";;
		}

		if(UserFormationData.GetLevel() >= GameFormationData.ResearchLevel5){
			_slots[4].spriteName = "FP_jinbase01";;
		} else {
			_slots[4].spriteName = "FP_jinbase02";;
		}

	}

	public void SetSelcted(bool flg)
	{
		_spSelect.gameObject.SetActive(flg);
	}
}
