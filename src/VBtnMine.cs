/*
 * Mine marker on the resource map. SetData stores the user mine record and its resource product
 * data and places the marker in one of 16 fixed slots. It picks background art and size from the
 * product's image index and shows the owner's country flag and guild mark. The animation is kept
 * only for mines owned by the local player. SetData also writes the product's image index back
 * into the mine record's MineType.
 */
using Model.UserData.vo;
using Model.GameData.vo;
using Util;

public class VBtnMine : UnityEngine.MonoBehaviour {
	UISprite _flg;
	UISprite _mark;
	UISprite _background;
	UISprite[] _sps;
	
	VoUdMine _mineData;
	VoGdResourceProduct _resProductData;
	
	int[,] _minePos;
		
	public int TypeIndex;
	
	UnityEngine.GameObject _anim;
	
	void Awake () 
	{
		_sps = this.gameObject.GetComponentsInChildren<UISprite>();
		
		_flg = CommonUtil.GetInstance().GetSprite(_sps, "Flag");
		_mark = CommonUtil.GetInstance().GetSprite(_sps, "Mark");
		_background = CommonUtil.GetInstance().GetSprite(_sps, "Background");
		
		_anim = this.transform.Find("Animation").gameObject;
		
		// Slot table: row n-1 holds the local x,y position for TypeIndex n.
		_minePos = new int[16,2]{{-311,-144},
								 {-190,-210},
								 {-293,-13},
								 {-202,-76},
								 {-89,-137},
								 {32,-195},
								 {-190,80},
								 {-76,10},
								 {74,-72},
								 {177,-141},
								 {-65,148},
								 {59,74},
								 {193,-1},
								 {291,-87},
								 {170,151},
								 {298,76}
		}; 
		
	}
	
	public VoUdMine GetMineData()
	{
		return _mineData;
	}
	
	public VoGdResourceProduct GetResourceProductData()
	{
		return _resProductData;
	}
	
	public void SetData(VoUdMine data, VoGdResourceProduct pData)
	{
		_resProductData = pData;
		_mineData	= data;
		
		// Maps the product ID onto 1 to 16 for non-negative IDs. For example, 35 % 16 = 3 uses row
		// 2, (-293,-13), while 32 % 16 = 0 becomes 16 and uses row 15, (298,76).
		TypeIndex = data.EResourceProductID%16;
		if (TypeIndex == 0) TypeIndex = 16; 
		this.transform.localPosition = new UnityEngine.Vector3(_minePos[TypeIndex-1,0],_minePos[TypeIndex-1,1],-1);
		
		SetBackground();
		
		// An OwnerPlayerID of -1 hides both the flag and the mark.
		if(_mineData.OwnerPlayerID == -1)
		{
			_mark.gameObject.SetActive(false);
			_flg.gameObject.SetActive(false);
		}else{
			SetFlg(_mineData.ECountryTypeID, _mineData.EGuildMarkID);
		}
		
		if(_mineData.OwnerPlayerID != UserDataManager.GetInstance().Player.GetOwnerPlayerID())
		{
			// The animation is only ever switched off here, never back on.
			_anim.SetActive(false);
		}
		// Mutates the shared mine record, so other holders of this VoUdMine see the new MineType.
		_mineData.MineType = pData.MineImageIndex;
	}
	
	void Start () 
	{
	}
	
	void SetBackground()
	{
		// Builds the sprite name from the index, so index 3 gives "mine03". Indexes outside 1 to 5
		// keep the current scale.
		_background.spriteName = "mine0"+_resProductData.MineImageIndex.ToString();
		
		if (_resProductData.MineImageIndex == 1)
			_background.transform.localScale = new UnityEngine.Vector3(171, 126, 1);
		if (_resProductData.MineImageIndex == 2)
			_background.transform.localScale = new UnityEngine.Vector3(154, 117, 1);
		if (_resProductData.MineImageIndex == 3)
			_background.transform.localScale = new UnityEngine.Vector3(138, 97, 1);
		if (_resProductData.MineImageIndex == 4)
			_background.transform.localScale = new UnityEngine.Vector3(99, 85, 1);
		if (_resProductData.MineImageIndex == 5) 
			_background.transform.localScale = new UnityEngine.Vector3(95, 71, 1);
	}
	
	void SetFlg(int type,int groupId)
	{
		// A group ID of -1 hides the mark, and neither branch re-activates it. Other IDs are
		// padded to two digits, so 7 gives "em07".
		if (groupId == -1)
		{				
			_mark.gameObject.SetActive(false);	
		}
		else
		{ 
			_mark.spriteName = "em"+string.Format("{0:D2}",groupId);	
		}
		
		// The country type is appended unpadded after a literal 0, so type 2 gives "areaplag02".
		_flg.spriteName = "areaplag0"+type.ToString();
	}
		
	void Update () 
	{
	}
	
	void OnDestroy ()
	{
		_sps	= null;
		_flg	= null;
		_mark	= null;
		_background	= null;
	}
}
