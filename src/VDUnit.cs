/*
 * Shows a battle unit's nickname and attack and defence buff values on its child UILabels. Awake
 * collects the labels once and sets both buff labels to "0". Each setter stores its value and
 * rewrites the matching label, so the setters need Awake to have run first.
 */
using Util;

using UnityEngine;

public class VDUnit : MonoBehaviour 
{
	public double OwnerPlayerID;	// npc or player
	double DefBuff;
	double AttBuff;
	public BattleUserData BattleUserData;
	public VoGdBattleNPC BattleNpcData;
	public UILabel[] _lbs;

	void Awake()
	{
		// By default this finds labels only on active objects, including this one.
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		CommonUtil.GetInstance().GetLabel( _lbs, "ABuff").text = "0";
		CommonUtil.GetInstance().GetLabel( _lbs, "DBuff").text = "0";
	}

	public void SetNickName( string nickname )
	{
		CommonUtil.GetInstance().GetLabel( _lbs, "UserName").text = nickname;
	}

	public void SetDefBuff( double dbuff)
	{
		DefBuff = dbuff;
	 
		CommonUtil.GetInstance().GetLabel( _lbs, "DBuff").text = DefBuff.ToString();
	}

	public void SetAttBuff( double abuff)
	{
		AttBuff = abuff;
 
		CommonUtil.GetInstance().GetLabel( _lbs, "ABuff").text = AttBuff.ToString();
	}

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
		_lbs = null;
	}
}
