using UnityEngine;
using Model.GameData.vo;
using Util;

/// <summary>
/// One of the ten worker slots of the ship-building tab (Worker01GO..Worker10GO). VShipBuildingTab
/// gives each slot its level row and 0-based slot index (a null row for a locked slot), registers
/// the click and, for the selected worker, reads the texts of its detail labels from the getters.
/// Level, rebirth and skills are read from the workshop user data by slot index; each worker has
/// two skill slots, 2*index and 2*index+1.
/// </summary>
public class VBtnShipWorker : MonoBehaviour
{
	private VoGdShipWorkerLevel _data;
	private int _index;

	private UISprite _spWorker;
	private UILabel _lbLevel;
	private GameObject _goLock;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("spWorker");
		_spWorker = t != null ? t.GetComponent<UISprite>() : null;
		t = transform.Find("lb_Level");
		_lbLevel = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("spLock");
		_goLock = t != null ? t.gameObject : null;
	}

	/// <summary>data is null for a locked slot (level 0), which shows only the lock.</summary>
	public void SetData(VoGdShipWorkerLevel data, int index)
	{
		Bind();
		_data = data;
		_index = index;

		bool open = _data != null;
		if (_goLock != null) _goLock.SetActive(!open);
		if (_spWorker != null)
		{
			_spWorker.gameObject.SetActive(open);
			if (open) _spWorker.spriteName = _data.IconName;
		}
		if (_lbLevel != null) _lbLevel.text = open ? "Lv." + Level() : string.Empty;
	}

	public VoGdShipWorkerLevel GetData()
	{
		return _data;
	}

	/// <summary>0-based slot index; the rebirth request sends it plus one.</summary>
	public int GetWorkerIndex()
	{
		return _index;
	}

	public string GetWorkerName()
	{
		if (_data == null) return string.Empty;
		return Lang(_data.Name);
	}

	/// <summary>The worker's level in the UI_SHIPBUILDING_TIPS text.</summary>
	public string GetWorkerLevel()
	{
		if (_data == null) return string.Empty;
		return Tag("UI_SHIPBUILDING_TIPS", Level().ToString());
	}

	/// <summary>The UI_SHIPBUILDING_TIPS_REBORN text for a reborn worker, else empty.</summary>
	public string GetReborn()
	{
		if (_data == null) return string.Empty;
		return UserDataManager.GetInstance().WorkShop.GetReBorn(_index) ? Lang("UI_SHIPBUILDING_TIPS_REBORN") : string.Empty;
	}

	public string GetSkill1Name()
	{
		return SkillText(0, "UI_SHIPBUILDING_TIPS_FUNC1");
	}

	public string GetSkill2Name()
	{
		return SkillText(1, "UI_SHIPBUILDING_TIPS_FUNC2");
	}

	/// <summary>Skill name in the slot's text; empty when the slot or the skill is empty.</summary>
	private string SkillText(int slot, string key)
	{
		if (_data == null) return string.Empty;
		VoGdShipWorkerSkillType skill = UserDataManager.GetInstance().WorkShop.GetWorkerSkill(_index * 2 + slot);
		if (skill == null) return string.Empty;
		return Tag(key, Lang(skill.Name));
	}

	private int Level()
	{
		return UserDataManager.GetInstance().WorkShop.GetLevel(_index);
	}

	private static string Lang(string key)
	{
		string s = GameDataManager.GetInstance().GetLang(key);
		return s ?? string.Empty;
	}

	/// <summary>
	/// Puts value into the {1} of the text for key; a text without {1} (or no text) gives the
	/// value alone, so the value is always shown.
	/// </summary>
	private static string Tag(string key, string value)
	{
		string s = Lang(key);
		if (s.Contains("{1}")) return CommonUtil.GetInstance().ConvTagMsg(s, value);
		return value;
	}

	void OnDestroy()
	{
		_data = null;
		_spWorker = null;
		_lbLevel = null;
		_goLock = null;
	}
}
