/*
 * Places and draws one farm tile on a sixteen-slot farm map. SetData stores the farm and product
 * data, derives a slot from the product ID and moves the tile to that slot. It then sets the
 * background, the owner flag and guild mark, and hides the animation unless the local player owns
 * the farm.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;


public class VBtnFarm : MonoBehaviour {
	private UISprite _flg,_mark,_background;
	private UISprite[] _sps;
	private VoUdFarm _farmData;
	private VoGdResourceProduct _resProductData;
	private int[,] _farmPos;
	public int TypeIndex;
	
	public int ResType;
	
	private GameObject _anim;
	void  Awake()
	{
		// These are sixteen fixed local x,y positions, one per slot, indexed by slot number minus
		// one.
		_farmPos = new int[,]{{-172,-210},{-299,-122},{-290,22},{-171,-55},{-55,-145},{67,-216},
							   {-162,82} ,{-53,10},{65,-67},{185,-145},{-40,159},{74,72},{188,2},{305,-71},{198,154},{320,75},};
		_sps = transform.gameObject.GetComponentsInChildren<UISprite>();
		_flg = CommonUtil.GetInstance().GetSprite(_sps,"Flag");
		_mark = CommonUtil.GetInstance().GetSprite(_sps,"Mark");
		
		_background = CommonUtil.GetInstance().GetSprite(_sps,"Background");
		_anim = transform.Find("Animation").gameObject;
	} 

	public VoUdFarm GetFarmData()
	{
		return _farmData;
	}

	public VoGdResourceProduct GetResourceProductData() {
		return _resProductData;
	}
	
	public void SetData (VoUdFarm data, VoGdResourceProduct pData)
	{
		
		_resProductData = pData;
		_farmData = data;
		// Product IDs wrap every 16, and a remainder of 0 maps to slot 16. ID 17 gives slot 1 and
		// ID 32 gives slot 16.
		TypeIndex =  data.EResourceProductID%16;
		if(TypeIndex == 0) TypeIndex = 16;
		
		transform.localPosition = new Vector3(_farmPos[TypeIndex-1, 0],_farmPos[TypeIndex-1, 1],-1);
		
		SetBackground();
		if(_farmData.OwnerPlayerID == -1)
		{
			_mark.gameObject.SetActive(false);
			_flg.gameObject.SetActive(false);
		} else {
			SetFlg( _farmData.ECountryTypeID,_farmData.EGuildMarkID);
		}

		if(_farmData.OwnerPlayerID != UserDataManager.GetInstance().Player.GetOwnerPlayerID()) {
			_anim.SetActive (false);
		}

		// The product's image index is written back into the farm data as well as into ResType.
		_farmData.FarmType = pData.FarmImagIndex;
		ResType = pData.FarmImagIndex;
	}

	
	
	#region private method
	private void SetBackground()
	{
		_background.spriteName = "farm0"+_resProductData.FarmImagIndex.ToString();
	}
	
	private void SetFlg(int type, int groupId)
	{
		// Guild mark -1 hides the mark. Other IDs are padded to two digits, so 5 gives em05.
		if(groupId == -1) _mark.gameObject.SetActive(false);
		else _mark.spriteName = "em"+string.Format("{0:D2}", groupId);
		_flg.spriteName = "areaplag0"+type.ToString();
	}
	#endregion	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnDestroy()
	{
		_sps = null;		

		_flg = null;
		_mark = null;
		_background = null;
	}
}
