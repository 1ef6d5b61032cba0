using UnityEngine;
using Model.GameData.vo;
using Util;

/// <summary>
/// Worker slot of the ship-building tab; its level, rebirth and skills come from the workshop data.
/// </summary>
public class VBtnShipWorker : MonoBehaviour
{
	VoGdShipWorkerLevel _data;
	int _index;

	UISprite _spWorker;
	UILabel _lbLevel;
	GameObject _lock;

	void Awake()
	{
		_spWorker = transform.Find("spWorker").GetComponent<UISprite>();
		_lbLevel = transform.Find("lb_Level").GetComponent<UILabel>();
		_lock = transform.Find("spLock").gameObject;
	}

	/// <summary>
	/// data is null for a locked slot, which shows only the lock.
	/// </summary>
	public void SetData(VoGdShipWorkerLevel data, int index)
	{
		_data = data;
		_index = index;
		_lock.SetActive(data == null);
		_spWorker.gameObject.SetActive(data != null);
		if (data == null)
		{
			_lbLevel.text = string.Empty;
			return;
		}
		_spWorker.spriteName = data.IconName;
		_lbLevel.text = "Lv." + UserDataManager.GetInstance().WorkShop.GetLevel(index);
	}

	public VoGdShipWorkerLevel GetData()
	{
		return _data;
	}

	// 0-based; the rebirth request sends it plus one.
	public int GetWorkerIndex()
	{
		return _index;
	}

	// The texts below are empty for a locked slot, which VShipBuildingTab may show first.
	public string GetWorkerName()
	{
		if (_data == null) return string.Empty;
		return GameDataManager.GetInstance().GetLang(_data.Name);
	}

	public string GetWorkerLevel()
	{
		if (_data == null) return string.Empty;
		return CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_TIPS"), UserDataManager.GetInstance().WorkShop.GetLevel(_index));
	}

	public string GetReborn()
	{
		if (_data == null || !UserDataManager.GetInstance().WorkShop.GetReBorn(_index)) return string.Empty;
		return GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_TIPS_REBORN");
	}

	public string GetSkill1Name()
	{
		return GetSkillName(0, "UI_SHIPBUILDING_TIPS_FUNC1");
	}

	public string GetSkill2Name()
	{
		return GetSkillName(1, "UI_SHIPBUILDING_TIPS_FUNC2");
	}

	// Worker i has the skill slots 2i and 2i+1; an empty skill slot gives no text.
	string GetSkillName(int slot, string key)
	{
		if (_data == null) return string.Empty;
		VoGdShipWorkerSkillType skill = UserDataManager.GetInstance().WorkShop.GetWorkerSkill(_index * 2 + slot);
		if (skill == null) return string.Empty;
		return CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(key), GameDataManager.GetInstance().GetLang(skill.Name));
	}
}
