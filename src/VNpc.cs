using UnityEngine;
using Model.GameData.vo;

/// <summary>
/// One enemy troop (or boss) on the battle map. VMBattleMap fills the data after instantiating the
/// unit prefab and wires the click itself; the unit only shows its name and whether it is cleared.
/// A unit holds either GameArmyInfo (troop) or GameBattleBoss (boss); the click handler swaps a
/// boss-type troop for its boss data before announcing the selection.
/// </summary>
public class VNpc : MonoBehaviour
{
	/// <summary>Troop row; null for a boss.</summary>
	public VoGdBattleArmy GameArmyInfo { get; set; }

	/// <summary>Boss row; null for a troop.</summary>
	public VoGdBattleBoss GameBattleBoss { get; set; }

	/// <summary>The player's clear record for this unit; null when the unit was never fought.</summary>
	public VoUdBattleInfo UserArmyInfo { get; set; }

	/// <summary>A preview unit of the next area: shown half transparent and cannot be attacked.</summary>
	public bool IsFrontNpc { get; set; }

	private GameObject _flag;
	private UILabel _lbName;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	/// <summary>
	/// Children are looked up once, on Awake or on the first call that needs them, since the map
	/// sets the data right after Instantiate.
	/// </summary>
	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("Flag");
		_flag = t != null ? t.gameObject : null;
		t = transform.Find("lb_Name");
		_lbName = t != null ? t.GetComponent<UILabel>() : null;
		if (_flag != null) _flag.SetActive(false);
	}

	/// <summary>
	/// Shows the cleared flag when the clear record says cleared (IsClear 1) and writes the unit
	/// name: the troop name, else the boss title.
	/// </summary>
	public void SetFlag()
	{
		Bind();
		bool cleared = UserArmyInfo != null && UserArmyInfo.GetIsClear() == 1;
		if (_flag != null) _flag.SetActive(cleared);

		if (_lbName != null)
		{
			string key = string.Empty;
			if (GameArmyInfo != null) key = GameArmyInfo.Name;
			else if (GameBattleBoss != null) key = GameBattleBoss.title;
			string name = GameDataManager.GetInstance().GetLang(key);
			_lbName.text = string.IsNullOrEmpty(name) ? string.Empty : name;
		}
	}

	void OnDestroy()
	{
		GameArmyInfo = null;
		GameBattleBoss = null;
		UserArmyInfo = null;
		_flag = null;
		_lbName = null;
	}
}
