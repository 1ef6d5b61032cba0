/*
 * Draws one city on a summer event map and works out what the local player can do there. SetData
 * stores the city's user and game data, places the object at the city's map coordinates, sets the
 * background and flag, and calls SetAnimationState. That method derives the owner, bonus, wait,
 * range, move and attack flags from shared user data, and setAnimation turns those flags into the
 * overlay objects that are active. SetSkillEffect overrides the overlays to preview a skill and
 * rebuilds them through SetAnimationState when the preview is hidden.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;

public class VBtnEventBattleObject : MonoBehaviour
{
	public GameObject AnimationGO;
	public GameObject AttackAnimationGO;
	public GameObject SkillEffectAnimationGO;
	public GameObject MoveAnimationGO;
	public GameObject Move2AnimationGO;
	public GameObject BonusAnimationGO;
	public GameObject MiddleBonusAnimationGO;
	public GameObject GreatBonusAnimationGO;
	public GameObject FlagGO;
	public GameObject BGGO;
	public GameObject txtGO;
	private UISprite _sprFlag;
	private UISprite _sprBg;
	private UILabel _txtRemain;

	private VoUdSummerEventCity _cityUserData;
	private VoGdSummerEventCity _cityGameData;

	/// <summary>
	/// These flags are rebuilt by each SetAnimationState call and read by setAnimation,
	/// SetSkillEffect and the Is getters. They stay false until SetData has run.
	/// </summary>
	private bool _isAttack;
	private bool _isRange;
	private bool _isWait;
	private bool _isMove;
	private bool _isOwner;
	private bool _isBonus;
	private bool _isHighBonus;
	private bool _isGreatBonus;

	private int _xPos;
	private int _yPos;

	void Awake()
	{
		// FlagGO, BGGO and txtGO must be assigned before Awake. The three bonus objects are looked
		// up here by child name, replacing any assigned value, and start hidden.
		_sprFlag = FlagGO.GetComponent<UISprite>();
		_sprBg = BGGO.GetComponent<UISprite>();
		_txtRemain = txtGO.GetComponent<UILabel>();

		GreatBonusAnimationGO = transform.Find("PlunderImage_Animation_Fever").gameObject;
		MiddleBonusAnimationGO = transform.Find("PlunderImage_Animation_x4").gameObject;
		BonusAnimationGO = transform.Find("PlunderImage_Animation_x2").gameObject;

		MiddleBonusAnimationGO.SetActive(false);
		GreatBonusAnimationGO.SetActive(false);
		BonusAnimationGO.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnDestroy()
	{
		AnimationGO = null;
		AttackAnimationGO = null;
		MoveAnimationGO = null;
		Move2AnimationGO = null;
		BonusAnimationGO = null;
		SkillEffectAnimationGO = null;
		FlagGO = null;
		BGGO = null;
		txtGO = null;
		_sprFlag = null;
		_sprBg = null;
		_txtRemain = null;

		_cityUserData = null;
		_cityGameData = null;
	}

	public void SetData(VoUdSummerEventCity uData, VoGdSummerEventCity data)
	{
		_cityUserData = uData;
		_cityGameData = data;
		_xPos = data.xPos;
		_yPos = data.yPos;

		gameObject.transform.localPosition = new Vector3(_xPos, _yPos, -1);

		// setBG, setFlag and SetAnimationState read both stored data objects, so they must run
		// after the assignments above.
		setBG ();
		setFlag ();

		SetAnimationState ();
	}

	public void SetScan(bool bScan)
	{
		// Needs SetData to have run first, since it reads the stored city user data.
		if (bScan) {
			_txtRemain.gameObject.SetActive(true);
			_txtRemain.text = _cityUserData.GetUserCount().ToString();
		} else {
			_txtRemain.gameObject.SetActive(false);
		}
	}

	public void SetSkillEffect(int skillId, bool bShow)
	{
		// With bShow true, each case shows a skill preview. With bShow false, it rebuilds the
		// normal overlays. An unknown skill ID changes nothing, and the bonus and owner overlays
		// are never touched here.
		switch (skillId)
		{
		case (int)EnumEvent.SUMMER_POINT.MOVE : // 행군스킬

			if (bShow) {
				// The move preview shows only on cities of the player's own country other than the
				// player's current city. While the move timer runs, Move2 shows iconcol02 in place
				// of the move animation.
				if (UserDataManager.GetInstance ().Player.GetEcountryTypeID () == _cityUserData.GetContryType () && !_isOwner) {
					if (_isWait) {
						MoveAnimationGO.SetActive (false);
						Move2AnimationGO.SetActive (true);
						Move2AnimationGO.GetComponent<UISprite>().spriteName = "iconcol02";
						AttackAnimationGO.SetActive (false);
						SkillEffectAnimationGO.SetActive (false);
					} else {
						MoveAnimationGO.SetActive (true);
						Move2AnimationGO.SetActive (false);
						AttackAnimationGO.SetActive (false);
						SkillEffectAnimationGO.SetActive (false);
					}
				} else {
					AttackAnimationGO.SetActive (false);
					SkillEffectAnimationGO.SetActive (false);
					MoveAnimationGO.SetActive (false);
					Move2AnimationGO.SetActive (false);
				}
			} else {
				SetAnimationState ();
			}

			break;

		case (int)EnumEvent.SUMMER_POINT.DEVASTATION : // 진군스킬
			
			if (bShow) {
				if (_isRange) {
					// The target must be in range, belong to some country (type above 0) other
					// than the player's, and have an idx above 3. While waiting, Move2 shows
					// AtteckDImage in place of the skill effect.
					if (_cityUserData.GetContryType () > 0 && UserDataManager.GetInstance ().Player.GetEcountryTypeID () != _cityUserData.GetContryType () && _cityGameData.idx > 3) {
						if (_isWait) {
							SkillEffectAnimationGO.SetActive (false);
							MoveAnimationGO.SetActive (false);
							AttackAnimationGO.SetActive (false);
							Move2AnimationGO.SetActive (true);
							Move2AnimationGO.GetComponent<UISprite>().spriteName = "AtteckDImage";

						} else {
							SkillEffectAnimationGO.SetActive (true);
							AttackAnimationGO.SetActive (false);
							MoveAnimationGO.SetActive (false);
							Move2AnimationGO.SetActive (false);
						}
					} else {
						AttackAnimationGO.SetActive (false);
						SkillEffectAnimationGO.SetActive (false);
						MoveAnimationGO.SetActive (false);
						Move2AnimationGO.SetActive (false);
					}
				} else {
					AttackAnimationGO.SetActive (false);
					SkillEffectAnimationGO.SetActive (false);
					MoveAnimationGO.SetActive (false);
					Move2AnimationGO.SetActive (false);
				}
			} else {
				SetAnimationState ();
			}

			break;

		case (int)EnumEvent.SUMMER_POINT.CONQUEST : // 완전제패스킬

			if (bShow) {
				// This is the same test as the DEVASTATION case without the range check, so any
				// qualifying enemy city shows the effect.
				if (_cityUserData.GetContryType () > 0 && UserDataManager.GetInstance ().Player.GetEcountryTypeID () != _cityUserData.GetContryType () && _cityGameData.idx > 3) {
					if (_isWait) {
						SkillEffectAnimationGO.SetActive (false);
						MoveAnimationGO.SetActive (false);
						AttackAnimationGO.SetActive (false);
						Move2AnimationGO.SetActive (true);
						Move2AnimationGO.GetComponent<UISprite>().spriteName = "AtteckDImage";
						
					} else {
						SkillEffectAnimationGO.SetActive (true);
						AttackAnimationGO.SetActive (false);
						MoveAnimationGO.SetActive (false);
						Move2AnimationGO.SetActive (false);
					}
				} else {
					AttackAnimationGO.SetActive (false);
					SkillEffectAnimationGO.SetActive (false);
					MoveAnimationGO.SetActive (false);
					Move2AnimationGO.SetActive (false);
				}
			} else {
				SetAnimationState ();
			}

			break;
		}
	}

	public bool IsAttack()
	{
		// Attack and move report false while the move timer runs, even for a city in range.
		return _isAttack && !_isWait;
	}

	public bool IsRange()
	{
		return _isRange;
	}

	public bool IsMove()
	{
		return _isMove && !_isWait;
	}

	public bool IsOwner()
	{
		return _isOwner;
	}

	public bool IsBonus()
	{
		return _isBonus;
	}

	public bool IsHighBonus()
	{
		return _isHighBonus;
	}

	public bool IsGreatBonus()
	{
		return _isGreatBonus;
	}

	public void SetAnimationState()
	{
		// Reads the player's city, the bonus city IDs and the player's country afresh on each
		// call, so call it again when any of these change.
		int myCityId = UserDataManager.GetInstance ().SummerEvent.GetEventUser ().GetCityid ();
		int[] bonusId = UserDataManager.GetInstance ().SummerEvent.GetBounsCityID ();

		int myContryType = UserDataManager.GetInstance ().Player.GetEcountryTypeID ();

		if (myCityId == _cityGameData.idx) {
			_isOwner = true;
		} else {
			_isOwner = false;
		}

		// Bonus tier comes from two slots. A match on both gives the great tier, slot 0 alone the
		// base tier, and slot 1 alone the high tier. With {5, 5}, city 5 is great. With {5, 8},
		// city 5 is base and city 8 is high.
		if (bonusId[0] == _cityGameData.idx && bonusId[1] == _cityGameData.idx) {
			_isBonus = false;
			_isHighBonus = false;
			_isGreatBonus = true;
		} else if (bonusId[0] == _cityGameData.idx) {
			_isBonus = true;
			_isHighBonus = false;
			_isGreatBonus = false;
		} else if (bonusId[1] == _cityGameData.idx) {
			_isBonus = false;
			_isHighBonus = true;
			_isGreatBonus = false;
		} else {
			_isBonus = false;
			_isHighBonus = false;
			_isGreatBonus = false;
		}

		if (UserDataManager.GetInstance ().SummerEvent.GetMoveTime () > 0) {
			_isWait = true;
		} else {
			_isWait = false;
		}

		// The city is in range when any of its six MoveCityID links names the player's current
		// city.
		if (_cityGameData.MoveCityID1 == myCityId || _cityGameData.MoveCityID2 == myCityId
		    || _cityGameData.MoveCityID3 == myCityId || _cityGameData.MoveCityID4 == myCityId
		    || _cityGameData.MoveCityID5 == myCityId || _cityGameData.MoveCityID6 == myCityId) {
			_isRange = true;

			// Cities with idx below 4 are never attack targets and allow a move only for the
			// player's own country. Elsewhere, an unowned city (-1) or an own-country city allows
			// a move, and any other country's city allows an attack.
			if (_cityGameData.idx < 4) {
				_isAttack = false;
				if (myContryType == _cityUserData.GetContryType ()) {
					_isMove = true;
				} else {
					_isMove = false;
				}
			} else if (_cityUserData.GetContryType () == -1) {
				_isMove = true;
				_isAttack = false;
			} else if (myContryType == _cityUserData.GetContryType ()) {
				_isMove = true;
				_isAttack = false;
			} else {
				_isMove = false;
				_isAttack = true;
			}
		} else {
			_isMove = false;
			_isAttack = false;
			_isRange = false;
		}

		setAnimation ();
	}

	public VoGdSummerEventCity GetData()
	{
		return _cityGameData;
	}

	public int GetContry()
	{
		return _cityUserData.GetContryType ();
	}

	public int GetUserCount()
	{
		return _cityUserData.GetUserCount ();
	}

	private void setFlag()
	{
		// Country -1 hides the flag. Otherwise the country type is appended, so type 2 gives
		// areaplag02.
		if (_cityUserData.GetContryType() == -1) {
			_sprFlag.gameObject.SetActive(false);
		} else {
			_sprFlag.gameObject.SetActive(true);
			_sprFlag.spriteName = "areaplag0" + _cityUserData.GetContryType();
		}
	}

	private void setBG()
	{
		// City type 1 uses a castle background keyed by country type. Other types use level minus
		// one, so level 3 gives Territory2.
		if (_cityGameData.CityTypeID == 1) {
			_sprBg.spriteName = "Castle" + _cityUserData.GetContryType();
		} else {
			_sprBg.spriteName = "Territory"+(_cityGameData.Level-1);
		}
	}

	private void setAnimation()
	{
		// Clearing the skill effect first stops a preview from SetSkillEffect from surviving a
		// rebuild.
		SkillEffectAnimationGO.SetActive (false);

		// When a move is allowed, the move animation shows, or Move2 with iconcol02 while waiting.
		// When an attack is allowed, the attack animation shows, or Move2 with AtteckDImage while
		// waiting. In range with neither flag set, the action overlays keep their previous state.
		if (_isRange) {
			if (_isMove) {
				if (_isAttack) {
					MoveAnimationGO.SetActive (false);
					Move2AnimationGO.SetActive (false);
				} else if (_isWait) {
					AttackAnimationGO.SetActive (false);
					MoveAnimationGO.SetActive (false);
					Move2AnimationGO.SetActive (true);
					Move2AnimationGO.GetComponent<UISprite>().spriteName = "iconcol02";
				} else {
					AttackAnimationGO.SetActive (false);
					MoveAnimationGO.SetActive (true);
					Move2AnimationGO.SetActive (false);
				}
			} else if (_isAttack) {
				if (_isWait) {
					AttackAnimationGO.SetActive (false);
					MoveAnimationGO.SetActive (false);
					Move2AnimationGO.SetActive (true);
					Move2AnimationGO.GetComponent<UISprite>().spriteName = "AtteckDImage";
				} else {
					AttackAnimationGO.SetActive (true);
					MoveAnimationGO.SetActive (false);
					Move2AnimationGO.SetActive (false);
				}
			}
		} else {
			AttackAnimationGO.SetActive (false);
			MoveAnimationGO.SetActive (false);
			Move2AnimationGO.SetActive (false);
		}

		if (_isOwner) {
			AnimationGO.SetActive (true);
		} else {
			AnimationGO.SetActive (false);
		}

		// Only one bonus overlay is active at a time, matching the tier chosen in
		// SetAnimationState.
		if (_isBonus) {
			BonusAnimationGO.SetActive (true);
			MiddleBonusAnimationGO.SetActive (false);
			GreatBonusAnimationGO.SetActive (false);
		} else if (_isHighBonus) {
			BonusAnimationGO.SetActive (false);
			MiddleBonusAnimationGO.SetActive (true);
			GreatBonusAnimationGO.SetActive (false);
		} else if (_isGreatBonus) {
			BonusAnimationGO.SetActive (false);
			MiddleBonusAnimationGO.SetActive (false);
			GreatBonusAnimationGO.SetActive (true);
		} else {
			BonusAnimationGO.SetActive (false);
			MiddleBonusAnimationGO.SetActive (false);
			GreatBonusAnimationGO.SetActive (false);
		}
	}
}
