using UnityEngine;
using Model.GameData.vo;

/// <summary>
/// Enemy troop or boss on the battle map, showing its name and a flag once it is cleared.
/// </summary>
public class VNpc : MonoBehaviour
{
	public VoGdBattleArmy GameArmyInfo { get; set; }
	public VoGdBattleBoss GameBattleBoss { get; set; }
	// Null for a unit never fought.
	public VoUdBattleInfo UserArmyInfo { get; set; }
	// A preview unit of the next area: half transparent and not attackable.
	public bool IsFrontNpc { get; set; }

	GameObject _flag;
	UILabel _lbName;

	void Awake()
	{
		_flag = transform.Find("Flag").gameObject;
		_lbName = transform.Find("lb_Name").GetComponent<UILabel>();
		_flag.SetActive(false);
	}

	/// <summary>
	/// A troop shows its name, a boss its title.
	/// </summary>
	public void SetFlag()
	{
		_flag.SetActive(UserArmyInfo != null && UserArmyInfo.GetIsClear() == 1);
		if (GameArmyInfo != null)
			_lbName.text = GameDataManager.GetInstance().GetLang(GameArmyInfo.Name);
		else
			_lbName.text = GameDataManager.GetInstance().GetLang(GameBattleBoss.title);
	}
}
