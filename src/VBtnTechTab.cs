using UnityEngine;
using Model.GameData.vo;

/// <summary>
/// One research button in the technology tab (children of Tech1Slot / Tech2Slot / Tech3Slot, named
/// Tech{N}Btn). VTechTap fills it from the research table, registers the click and reads the data
/// and level back when the button is selected. A button starts locked; VTechTap unlocks the ones
/// whose building level requirement is met.
/// </summary>
public class VBtnTechTab : MonoBehaviour
{
	/// <summary>Research row shown by this button.</summary>
	public VoGdResearch ResearchData { get; set; }

	/// <summary>Current research level, as last given to SetTechLevel (0 until then).</summary>
	public int SkillLevel { get; private set; }

	private string _techName = string.Empty;

	private UISprite _spSkillIcon;
	private UILabel _lbTechLevel;
	private UILabel _lbTechName;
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
		Transform t = transform.Find("spSkillIcon");
		_spSkillIcon = t != null ? t.GetComponent<UISprite>() : null;
		t = transform.Find("lb_TechLevel");
		_lbTechLevel = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("lb_TechName");
		_lbTechName = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("spLock");
		_goLock = t != null ? t.gameObject : null;
		// Locked until VTechTap finds the building level high enough.
		if (_goLock != null) _goLock.SetActive(true);
	}

	public void SetSkillIcon(string spriteName)
	{
		Bind();
		if (_spSkillIcon != null) _spSkillIcon.spriteName = spriteName;
	}

	public void SetTechLevel(int level)
	{
		Bind();
		SkillLevel = level;
		if (_lbTechLevel != null) _lbTechLevel.text = level.ToString();
	}

	/// <summary>Takes the already translated name; GetTechName returns it unchanged.</summary>
	public void SetTechName(string name)
	{
		Bind();
		_techName = name ?? string.Empty;
		if (_lbTechName != null) _lbTechName.text = _techName;
	}

	public string GetTechName()
	{
		return _techName;
	}

	/// <summary>Shows or hides the lock overlay; the button stays clickable either way.</summary>
	public void SetSkillLock(bool isLock)
	{
		Bind();
		if (_goLock != null) _goLock.SetActive(isLock);
	}

	void OnDestroy()
	{
		ResearchData = null;
		_spSkillIcon = null;
		_lbTechLevel = null;
		_lbTechName = null;
		_goLock = null;
	}
}
