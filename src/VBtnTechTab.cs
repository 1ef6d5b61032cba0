/*
 * Holds one research entry's view: setters write the icon, level and name labels, SkillLevel keeps
 * the last level set, and GetTechName reads the name back from its label.
 */
using UnityEngine;
using Model.GameData.vo;
using Util;

/// <summary>
/// Research button of the technology tab; it starts locked until VTechTap unlocks it.
/// </summary>
public class VBtnTechTab : MonoBehaviour
{
	public VoGdResearch ResearchData { get; set; }
	public int SkillLevel { get; private set; }

	UILabel[] _lbs;
	UILabel _lbTechLevel;
	UILabel _lbTechName;
	UISprite _spSkillIcon;
	GameObject _lock;

	void Awake()
	{
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_lbTechLevel = CommonUtil.GetInstance().GetLabel(_lbs, "lb_TechLevel");
		_lbTechName = CommonUtil.GetInstance().GetLabel(_lbs, "lb_TechName");
		_spSkillIcon = transform.Find("spSkillIcon").GetComponent<UISprite>();
		_lock = transform.Find("spLock").gameObject;
		// Every button starts with the lock shown; only SetSkillLock(false) hides it.
		_lock.SetActive(true);
	}

	public void SetSkillIcon(string spriteName)
	{
		_spSkillIcon.spriteName = spriteName;
	}

	public void SetTechLevel(int level)
	{
		// SkillLevel mirrors the label so callers read the number without parsing text.
		SkillLevel = level;
		_lbTechLevel.text = level.ToString();
	}

	public void SetTechName(string name)
	{
		_lbTechName.text = name;
	}

	public string GetTechName()
	{
		return _lbTechName.text;
	}

	// The button stays clickable while locked.
	public void SetSkillLock(bool isLock)
	{
		_lock.SetActive(isLock);
	}
}
