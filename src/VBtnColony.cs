/*
 * Shows one colony entry on a grid. Awake takes the label and sprite components from four assigned
 * child objects. SetData writes the level and name, the defence text and a country background,
 * then moves the button to the grid spot given by index.
 */
using UnityEngine;
using Model.GameData.vo;
using Model.UserData.vo;
using Model.UserData;
using Util;

public class VBtnColony : MonoBehaviour
{

    public GameObject GoName;
    public GameObject GoDef;
    public GameObject GoDefMark;
    public GameObject GoBg;

    UILabel _txtName;
    UILabel _txtDef;
    UISprite _sprDef;
    UISprite _sprBg;

    VoUdPlayerColony _data;

    /// <summary>
    /// Paired tables of 10 grid positions: three on the top row, four in the middle and three at
    /// the bottom. The index passed to SetData must be 0 to 9.
    /// </summary>
    int[] _arrXPos = new int[10] { -260, -10, 240, -374, -124, 126, 376, -260, -10, 240 };
    int[] _arrYPos = new int[10] { 118, 118, 118, -48, -48, -48, -48, -207, -207, -207 };

    // Use this for initialization
    void Awake()
    {
        _txtName = GoName.GetComponent<UILabel>();
        _txtDef = GoDef.GetComponent<UILabel>();
        _sprDef = GoDefMark.GetComponent<UISprite>();
        _sprBg = GoBg.GetComponent<UISprite>();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    void OnDestroy()
    {
        _txtName = null;
        _txtDef = null;
        _sprDef = null;
        _sprBg = null;
        GoName = null;
        GoDef = null;
        GoDefMark = null;
        GoBg = null;
    }

	public void SetData(int index, VoUdPlayerColony data)
	{
		_data = data;
		_txtName.text = "LV" + data.Level + " " + data.Name;

		// A defence of -1 is shown as question marks instead of a number.
		if (data.Defence == -1)
		{
			_txtDef.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BUY_DEFENSE_HAVE2"),  " ??");
		}
		else
		{
			_txtDef.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BUY_DEFENSE_HAVE2"), data.Defence);
		}


		_sprBg.spriteName = "area_city0" + data.ECountryTypeID;


		this.gameObject.transform.localPosition = new Vector3(this._arrXPos[index], this._arrYPos[index], -1);
	}

	public VoUdPlayerColony GetData()
	{
		return _data;
	}
}
