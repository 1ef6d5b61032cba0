/*
 * Shows one selectable emblem entry. Awake finds the emblem and background sprites among the
 * children by name. SetIndex stores an index and type and redraws, and the getters return the
 * index and the sprite names now shown. SetIndex must run after Awake, because it writes to the
 * sprites Awake found.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;

public class VBtnEmblemList : MonoBehaviour 
{
	private UISprite[] _spr;
	private UISprite _sprEmblem;
	private UISprite _sprBG;
	private int index;
	private int type;

	public VBtnEmblemList()
	{

	}

	// Use this for initialization
	void Awake()
	{
		_spr = transform.gameObject.GetComponentsInChildren<UISprite>();

		_sprEmblem = CommonUtil.GetInstance().GetSprite(_spr, "Sprite (em36)");
		_sprBG = CommonUtil.GetInstance().GetSprite(_spr, "Background");

	}

	void Start ()
	{

	}

	// Update is called once per frame
	void Update () 
	{
		
	}
	/// <summary>
	/// 소멸자 
	/// </summary>
	void OnDestroy()
	{
		_spr = null;
		_sprEmblem = null;
		_sprBG = null;
	}

	public void SetIndex(int index, int type)
	{
		this.index = index;
		this.type = type;
		setEmblem();
	}

	public int GetIndex()
	{
		return index;
	}

	public string GetEmblemName()
	{
		return _sprEmblem.spriteName;
	}

	public string GetEmblemBGName()
	{
		return _sprBG.spriteName;
	}

	#region private method
	private void setEmblem ()
	{
		// The index is padded to two digits, so index 7 gives em07 and index 36 gives em36.
		_sprEmblem.spriteName = "em" + string.Format("{0:D2}", index);
		_sprBG.spriteName = "emblbg";
	}
	#endregion
}
