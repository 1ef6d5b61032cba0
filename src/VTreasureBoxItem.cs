/*
 * Shows one jar item slot: an icon picked from the item's type and grade, a label built from the
 * item's number, and box and check sprites that appear only once the item is received. The child
 * objects spBox, spCk, spItem and lb_pn are looked up in Awake, so SetItem only works after Awake
 * has run.
 */
using Model.UserData.vo;
using UnityEngine;
using Util;

public class VTreasureBoxItem : MonoBehaviour
{
	private UISprite _spBox;

	private UISprite _spCk;

	private UISprite _spItem;

	private UILabel _lb_pn;

	public int Idx;

	private void Awake()
	{
		this._spBox = base.gameObject.transform.Find("spBox").GetComponent<UISprite>();
		this._spCk = base.gameObject.transform.Find("spCk").GetComponent<UISprite>();
		this._spItem = base.gameObject.transform.Find("spItem").GetComponent<UISprite>();
		this._lb_pn = base.gameObject.transform.Find("lb_pn").GetComponent<UILabel>();
		// Both stay hidden until SetReceivedItem shows them.
		this._spBox.gameObject.SetActive(false);
		this._spCk.gameObject.SetActive(false);
	}

	private void Start()
	{
	}

	public void SetReceivedItem()
	{
		this._spBox.gameObject.SetActive(true);
		this._spCk.gameObject.SetActive(true);
	}

	public void SetItem(VoUdJarItem data)
	{
		// Hidden first so that a slot reused for an item not yet received does not keep them
		// showing.
		this._spBox.gameObject.SetActive(false);
		this._spCk.gameObject.SetActive(false);
		if (data.GetIsReceive())
		{
			this.SetReceivedItem();
		}
		this._lb_pn.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("BattleResultNumber"), data.GetJarItemPN());
		int typeID = data.GetJarTable().TypeID;
		int gradeID = data.GetJarTable().GradeID;
		string str = string.Empty;
		if (typeID == 1)
		{
			str = "MoneyIcon";
		}
		if (typeID == 2)
		{
			str = "FoodIcon";
		}
		if (typeID == 3)
		{
			str = "ExeIcon";
		}
		if (typeID == 4)
		{
			str = "InsigniaIcon";
		}
		if (typeID == 5)
		{
			str = "WineIcon";
		}
		if (typeID == 6)
		{
			str = "BreadIcon";
		}
		// For example, type 2 and grade 3 give "FoodIcon2_3"; a type outside 1 to 6 leaves the
		// prefix empty, so type 7 and grade 1 give "7_1".
		this._spItem.spriteName = str + typeID.ToString() + "_" + gradeID.ToString();
	}

	private void Update()
	{
	}

	private void OnDestroy()
	{
		this._spBox = null;
		this._spCk = null;
		this._spItem = null;
	}
}
