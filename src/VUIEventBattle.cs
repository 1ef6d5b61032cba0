/*
 * A battle-event panel built on NGUI widgets. Awake finds its child buttons, labels and sprites by
 * name, loads localized text templates, and subscribes to two dispatcher events and to the clicks
 * of ten buttons. When a join or refresh event fires, the labels are filled from the SummerEvent
 * user data: buffs, army count against its cap, attack count, and the plunder and move timers. The
 * four skill backgrounds are also switched between enabled and disabled images. Update keeps the
 * running timers ticking in red, clicks are forwarded by button name to the dispatcher, and
 * OnDestroy undoes every subscription made in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class VUIEventBattle : MonoBehaviour
{
	/// <summary>
	/// Every UIButton, UILabel and UISprite under this object, collected once in Awake. The
	/// single-widget fields below are picked out of these arrays by GameObject name.
	/// </summary>
	private UIButton[] _btns;

	private UILabel[] _lbs;

	private UISprite[] _sprs;

	private UILabel _txtAttackBuff;

	private UILabel _txtDefBuff;

	private UILabel _txtArmyCount;

	private UILabel _txtDef;

	private UILabel _txtPlunder;

	private UILabel _txtMove;

	/// <summary>
	/// Localized templates whose tags ConvTagMsg fills. They are cached so that Update can rebuild
	/// the timer text every frame without looking up the language table again.
	/// </summary>
	private string _strAttackBuff;

	private string _strDefBuff;

	private string _strArmyCount;

	private string _strDef;

	private string _strPlunder;

	private string _strMove;

	private UIButton _btnLeftUI;

	private UIButton _btnGoldBuff;

	private UIButton _btnExBuff;

	private UIButton _btnPlinder;

	private UIButton _btnScan;

	private UIButton _btnCity;

	private UIButton _btnSkill1;

	private UIButton _btnSkill2;

	private UIButton _btnSkill3;

	private UIButton _btnSkill4;

	/// <summary>
	/// Background sprites whose spriteName setSkillBtn swaps between an enabled and a disabled
	/// image.
	/// </summary>
	private UISprite _sprSkill1BG;

	private UISprite _sprSkill2BG;

	private UISprite _sprSkill3BG;

	private UISprite _sprSkill4BG;

	/// <summary>
	/// Flipped by OpenLeftUI on each click of the left button. It starts false, so the first click
	/// tweens to x = 310 and sets it true, and the next click tweens to x = 470 and sets it false.
	/// </summary>
	public bool IsCloseLeftUI
	{
		get;
		set;
	}

	private void Awake()
	{
		// GetComponentsInChildren without includeInactive skips inactive objects, so every widget
		// looked up by name below must be active when Awake runs.
		this._btns = base.gameObject.GetComponentsInChildren<UIButton>();
		this._lbs = base.gameObject.GetComponentsInChildren<UILabel>();
		this._sprs = base.gameObject.GetComponentsInChildren<UISprite>();
		this._txtAttackBuff = CommonUtil.GetInstance().GetLabel(this._lbs, "ABuffPer");
		this._txtDefBuff = CommonUtil.GetInstance().GetLabel(this._lbs, "DBuffPer");
		this._txtArmyCount = CommonUtil.GetInstance().GetLabel(this._lbs, "EventBattleAmy");
		this._txtDef = CommonUtil.GetInstance().GetLabel(this._lbs, "DefenceNumber");
		this._txtPlunder = CommonUtil.GetInstance().GetLabel(this._lbs, "PlunderTime");
		this._txtMove = CommonUtil.GetInstance().GetLabel(this._lbs, "MoveTime");
		// Each template key is the same string as the name of the label it fills.
		this._strAttackBuff = GameDataManager.GetInstance().GetLang("ABuffPer");
		this._strDefBuff = GameDataManager.GetInstance().GetLang("DBuffPer");
		this._strArmyCount = GameDataManager.GetInstance().GetLang("EventBattleAmy");
		this._strDef = GameDataManager.GetInstance().GetLang("DefenceNumber");
		this._strPlunder = GameDataManager.GetInstance().GetLang("PlunderTime");
		this._strMove = GameDataManager.GetInstance().GetLang("MoveTime");
		this._btnLeftUI = CommonUtil.GetInstance().GetButton(this._btns, "EventBattleUILeft");
		this._btnGoldBuff = CommonUtil.GetInstance().GetButton(this._btns, "VBtnGoldBuff");
		this._btnExBuff = CommonUtil.GetInstance().GetButton(this._btns, "VBtnExBuff");
		this._btnPlinder = CommonUtil.GetInstance().GetButton(this._btns, "VBtnPlunder");
		this._btnScan = CommonUtil.GetInstance().GetButton(this._btns, "VBtnScan");
		this._btnCity = CommonUtil.GetInstance().GetButton(this._btns, "VBtnCity");
		this._btnSkill1 = CommonUtil.GetInstance().GetButton(this._btns, "VBtnSkill1");
		this._btnSkill2 = CommonUtil.GetInstance().GetButton(this._btns, "VBtnSkill2");
		this._btnSkill3 = CommonUtil.GetInstance().GetButton(this._btns, "VBtnSkill3");
		this._btnSkill4 = CommonUtil.GetInstance().GetButton(this._btns, "VBtnSkill4");
		this._sprSkill1BG = CommonUtil.GetInstance().GetSprite(this._sprs, "sprSkill1");
		this._sprSkill2BG = CommonUtil.GetInstance().GetSprite(this._sprs, "sprSkill2");
		this._sprSkill3BG = CommonUtil.GetInstance().GetSprite(this._sprs, "sprSkill3");
		this._sprSkill4BG = CommonUtil.GetInstance().GetSprite(this._sprs, "sprSkill4");
		GameDataManager.GetInstance().SetLang(this._lbs);
		// The dispatcher is reached through GetInstance rather than owned by this component. Each
		// += here is therefore paired with a -= in OnDestroy, so that the events stop calling this
		// object once it is gone.
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleJoin += new EventBattleEventDispatcher.OnReceiveEventBattleJoinDelegate(this.OnReceiveEventBattleJoin);
		EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUI += new EventBattleEventDispatcher.OnRefreshEventBattleUIDelegate(this.OnRefreshEventBattleUI);
		// UIEventListener.Get returns the listener on the button's object. Delegate.Combine
		// appends OnClickBtn without dropping handlers already attached, and all ten buttons share
		// this one handler, which tells them apart by GameObject name.
		UIEventListener leftUIListener = UIEventListener.Get(this._btnLeftUI.gameObject);
		leftUIListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(leftUIListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener goldBuffListener = UIEventListener.Get(this._btnGoldBuff.gameObject);
		goldBuffListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(goldBuffListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener exBuffListener = UIEventListener.Get(this._btnExBuff.gameObject);
		exBuffListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(exBuffListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener plunderListener = UIEventListener.Get(this._btnPlinder.gameObject);
		plunderListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(plunderListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener scanListener = UIEventListener.Get(this._btnScan.gameObject);
		scanListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(scanListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener cityListener = UIEventListener.Get(this._btnCity.gameObject);
		cityListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(cityListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener skill1Listener = UIEventListener.Get(this._btnSkill1.gameObject);
		skill1Listener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(skill1Listener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener skill2Listener = UIEventListener.Get(this._btnSkill2.gameObject);
		skill2Listener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(skill2Listener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener skill3Listener = UIEventListener.Get(this._btnSkill3.gameObject);
		skill3Listener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(skill3Listener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener skill4Listener = UIEventListener.Get(this._btnSkill4.gameObject);
		skill4Listener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(skill4Listener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Only positive timers are rewritten here. When a timer reaches 0, Update stops touching
		// the label, and it keeps its last red text until OnReceiveEventBattleJoin rewrites it in
		// white.
		if (UserDataManager.GetInstance().SummerEvent.GetPlunderTime() > 0)
		{
			string text = CommonUtil.GetInstance().ConvTagMsg(this._strPlunder, new object[]
			{
				GameTime.GetInstance().ConvertSecToMin(UserDataManager.GetInstance().SummerEvent.GetPlunderTime())
			});
			// The bracketed hex prefix is an NGUI colour tag, so the countdown is drawn in red.
			// For example, a plunder time of 90 seconds goes through ConvertSecToMin and the
			// result replaces the template's tag.
			this._txtPlunder.text = "[FF0000]" + text;
		}
		if (UserDataManager.GetInstance().SummerEvent.GetMoveTime() > 0)
		{
			string text2 = CommonUtil.GetInstance().ConvTagMsg(this._strMove, new object[]
			{
				GameTime.GetInstance().ConvertSecToMin(UserDataManager.GetInstance().SummerEvent.GetMoveTime())
			});
			this._txtMove.text = "[FF0000]" + text2;
		}
	}

	/// <summary>
	/// Removing a new delegate works because delegates compare equal by target and method, so each
	/// Remove drops the OnClickBtn entry added in Awake.
	/// </summary>
	private void OnDestroy()
	{
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleJoin -= new EventBattleEventDispatcher.OnReceiveEventBattleJoinDelegate(this.OnReceiveEventBattleJoin);
		EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUI -= new EventBattleEventDispatcher.OnRefreshEventBattleUIDelegate(this.OnRefreshEventBattleUI);
		UIEventListener leftUIListener = UIEventListener.Get(this._btnLeftUI.gameObject);
		leftUIListener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(leftUIListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener goldBuffListener = UIEventListener.Get(this._btnGoldBuff.gameObject);
		goldBuffListener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(goldBuffListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener exBuffListener = UIEventListener.Get(this._btnExBuff.gameObject);
		exBuffListener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(exBuffListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener plunderListener = UIEventListener.Get(this._btnPlinder.gameObject);
		plunderListener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(plunderListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener scanListener = UIEventListener.Get(this._btnScan.gameObject);
		scanListener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(scanListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener cityListener = UIEventListener.Get(this._btnCity.gameObject);
		cityListener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(cityListener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener skill1Listener = UIEventListener.Get(this._btnSkill1.gameObject);
		skill1Listener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(skill1Listener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener skill2Listener = UIEventListener.Get(this._btnSkill2.gameObject);
		skill2Listener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(skill2Listener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener skill3Listener = UIEventListener.Get(this._btnSkill3.gameObject);
		skill3Listener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(skill3Listener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		UIEventListener skill4Listener = UIEventListener.Get(this._btnSkill4.gameObject);
		skill4Listener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(skill4Listener.onClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
		// Releases the cached widget references once the subscriptions are gone.
		this._btns = null;
		this._lbs = null;
		this._sprs = null;
		this._txtAttackBuff = null;
		this._txtDefBuff = null;
		this._txtArmyCount = null;
		this._txtDef = null;
		this._txtPlunder = null;
		this._txtMove = null;
		this._btnLeftUI = null;
		this._btnGoldBuff = null;
		this._btnExBuff = null;
		this._btnPlinder = null;
		this._btnScan = null;
		this._btnCity = null;
		this._btnSkill1 = null;
		this._btnSkill2 = null;
		this._btnSkill3 = null;
		this._btnSkill4 = null;
		this._sprSkill1BG = null;
		this._sprSkill2BG = null;
		this._sprSkill3BG = null;
		this._sprSkill4BG = null;
	}

	/// <summary>
	/// If the event user is null, OnReceiveEventBattleJoin returns early. The setSkillBtn call that
	/// follows is then the only thing that still updates the skill sprites.
	/// </summary>
	public void OnRefreshEventBattleUI()
	{
		this.OnReceiveEventBattleJoin();
		this.setSkillBtn();
	}

	/// <summary>
	/// Slides the left button over 0.3 seconds to one of two x positions chosen by IsCloseLeftUI,
	/// then flips the flag so that the next call goes the other way.
	/// </summary>
	private void OpenLeftUI()
	{
		if (this.IsCloseLeftUI)
		{
			TweenPosition.Begin(this._btnLeftUI.gameObject, 0.3f, new Vector3(470f, 0f, -1f));
		}
		else
		{
			TweenPosition.Begin(this._btnLeftUI.gameObject, 0.3f, new Vector3(310f, 0f, -1f));
		}
		this.IsCloseLeftUI = !this.IsCloseLeftUI;
	}

	public void OnReceiveEventBattleJoin()
	{
		// Without an event user, none of the labels are touched and they keep whatever they showed
		// before.
		if (UserDataManager.GetInstance().SummerEvent.GetEventUser() == null)
		{
			return;
		}
		// The army cap is looked up from the level of building type 13, at least 1, and shown as
		// "current / max".
		int maxSoldierCount = GameDataManager.GetInstance().GetSaveLimitData(System.Math.Max(1, UserDataManager.GetInstance().Building.GetBuildingLevel(13))).MaxSoldierCount;
		// The current count and the cap from the line above both go through ConvNumToStr and fill
		// the two tags of the army template in that order.
		int soldierCount = UserDataManager.GetInstance().Player.GetSoldierCount();
		this._txtAttackBuff.text = CommonUtil.GetInstance().ConvTagMsg(this._strAttackBuff, new object[]
		{
			UserDataManager.GetInstance().SummerEvent.GetAttackBuff()
		});
		this._txtDefBuff.text = CommonUtil.GetInstance().ConvTagMsg(this._strDefBuff, new object[]
		{
			UserDataManager.GetInstance().SummerEvent.GetDefenceBuff()
		});
		this._txtArmyCount.text = CommonUtil.GetInstance().ConvTagMsg(this._strArmyCount, new object[]
		{
			CommonUtil.GetInstance().ConvNumToStr(soldierCount),
			CommonUtil.GetInstance().ConvNumToStr(maxSoldierCount)
		});
		// The defence label is filled from GetAttackCount.
		this._txtDef.text = CommonUtil.GetInstance().ConvTagMsg(this._strDef, new object[]
		{
			UserDataManager.GetInstance().SummerEvent.GetAttackCount()
		});
		string text = CommonUtil.GetInstance().ConvTagMsg(this._strPlunder, new object[]
		{
			GameTime.GetInstance().ConvertSecToMin(UserDataManager.GetInstance().SummerEvent.GetPlunderTime())
		});
		// A timer of exactly 0 is drawn in white and any other value in red. This is the only
		// place that turns the labels white, since Update writes only while a timer is above 0.
		if (UserDataManager.GetInstance().SummerEvent.GetPlunderTime() == 0)
		{
			this._txtPlunder.text = "[FFFFFF]" + text;
		}
		else
		{
			this._txtPlunder.text = "[FF0000]" + text;
		}
		string text2 = CommonUtil.GetInstance().ConvTagMsg(this._strMove, new object[]
		{
			GameTime.GetInstance().ConvertSecToMin(UserDataManager.GetInstance().SummerEvent.GetMoveTime())
		});
		if (UserDataManager.GetInstance().SummerEvent.GetMoveTime() == 0)
		{
			this._txtMove.text = "[FFFFFF]" + text2;
		}
		else
		{
			this._txtMove.text = "[FF0000]" + text2;
		}
		// Refreshes the skill sprites together with the labels, so a join event alone updates the
		// whole panel.
		this.setSkillBtn();
	}

	private void setSkillBtn()
	{
		// Skill indices 0 to 3 map to sprites 1 to 4. An enabled skill shows "EventBattleSkillN"
		// and a disabled one shows "EventBattleDSkillN".
		if (UserDataManager.GetInstance().SummerEvent.GetEnableSkill(0))
		{
			this._sprSkill1BG.spriteName = "EventBattleSkill1";
		}
		else
		{
			this._sprSkill1BG.spriteName = "EventBattleDSkill1";
		}
		if (UserDataManager.GetInstance().SummerEvent.GetEnableSkill(1))
		{
			this._sprSkill2BG.spriteName = "EventBattleSkill2";
		}
		else
		{
			this._sprSkill2BG.spriteName = "EventBattleDSkill2";
		}
		if (UserDataManager.GetInstance().SummerEvent.GetEnableSkill(2))
		{
			this._sprSkill3BG.spriteName = "EventBattleSkill3";
		}
		else
		{
			this._sprSkill3BG.spriteName = "EventBattleDSkill3";
		}
		if (UserDataManager.GetInstance().SummerEvent.GetEnableSkill(3))
		{
			this._sprSkill4BG.spriteName = "EventBattleSkill4";
		}
		else
		{
			this._sprSkill4BG.spriteName = "EventBattleDSkill4";
		}
	}

	/// <summary>
	/// Every click is reported to the dispatcher by the clicked object's name first. Only the
	/// left-panel button also moves locally, so renaming a button in the scene changes which action
	/// the dispatcher sees.
	/// </summary>
	public void OnClickBtn(GameObject go)
	{
		EventBattleEventDispatcher.GetInstance().OnClickEventBattleUIAction(go.name);
		// The name compared here must match the one used in Awake to find _btnLeftUI.
		if (go.name == "EventBattleUILeft")
		{
			this.OpenLeftUI();
		}
	}
}
