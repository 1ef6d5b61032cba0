/*
 * Hosts the small detail popup, whose inner content is swapped to match the current screen type.
 * On each ChangeScreenEvent, SetAddPrefab destroys the previous content and loads and instantiates
 * the prefab for the new screen, adding a screen-specific component for some types. It then
 * parents the prefab here, collects again the labels and sprites to fade, sets the frame's accent
 * sprite and hides the popup. OpenSmallPopup fades all collected elements in. CloseSmallPopup,
 * which the close button also runs, blanks them and deactivates the object. While enabled, the
 * popup is listed in the dispatcher's PopupList.
 */
using UnityEngine;

//========================================================================
// 건물 상세 팝업 관련 객체 처리 클래스 
//========================================================================
public class VMSmallPopup : MonoBehaviour 
{
	// Button Name
	public const string				CLOSE_BTN_NAME = "btn_VClose";		// 닫기 버튼 Name
	
	// Button
	private UIButton[]				_popupBtns;
	// Label
	private UILabel[]				_popupLabels;
	private UIFilledSprite[]		_popupBuilding;
	private UISlicedSprite[]		_popupSlSprites;
	private UIFilledSprite[]		_popupFlSprites;	// Buliding Frame
	private UIFilledSprite[]		_popupFrame;		// Buliding Frame
	// Button
	private UIButton				_closeBtn;
	private GameObject				_goAddPrefab;

	private int _currentScType;
	void Awake()
	{
		UIEventDispatcher.GetInstance().ChangeScreenEvent += SetAddPrefab;

		// This is read before any content prefab is attached, so it holds only the popup's own
		// filled sprites. The close button is the first UIButton found at that moment.
		_popupFrame			= base.GetComponentsInChildren<UIFilledSprite>();
		_closeBtn			= base.GetComponentInChildren<UIButton>();
		UIEventListener.Get(_closeBtn.gameObject).onClick += OnClickEvent;
	}

	private void SetAddPrefab(int scType)
	{
		_currentScType = scType;

		string name =  string.Empty;
		
		if (null != _goAddPrefab)
		{			
			// DestroyImmediate, unlike Destroy, removes the old content at once, so the
			// GetComponentsInChildren calls below cannot pick up what is left of it.
			Object.DestroyImmediate(_goAddPrefab);
			_goAddPrefab = null;
			_popupLabels = null;
			_popupBuilding = null;
			_popupSlSprites = null;
		}

		// The prefab and the frame accent name follow the screen type: City gives "city", World
		// gives "world", and every other handled type gives "local". An unhandled type leaves no
		// content, and the arrays stay null.
		if(scType == (int)Enums.ScType.City)
		{
			_goAddPrefab = Instantiate(Resources.Load("Prefabs/Popup/SmallPopup/pfVBuildingPopup")) as GameObject;
			name = "city";
		}

		if(scType == (int)Enums.ScType.Local)
		{
			_goAddPrefab = Instantiate(Resources.Load("Prefabs/Popup/SmallPopup/SmallPopup2")) as GameObject;
			_goAddPrefab.AddComponent<VAreaPopup>();
			name = "local";
		}

		if(scType == (int)Enums.ScType.World)
		{
			_goAddPrefab = Instantiate (Resources.Load("Prefabs/Popup/SmallPopup/WorldPopup")) as GameObject;
			_goAddPrefab.AddComponent<VWorldPopup>();
			name = "world";
		}

		if(scType == (int)Enums.ScType.Battle)
		{
			_goAddPrefab = Instantiate  (Resources.Load("Prefabs/Battle/BattlePopup/pfBattleSmallPopup")) as GameObject;
			name = "local";
		}
		if(
			scType == (int)Enums.ScType.MineProductMap || 
			scType == (int)Enums.ScType.FarmProductMap
			)
		{
			_goAddPrefab = Instantiate(Resources.Load("Prefabs/Popup/SmallPopup/SmallPopup2")) as GameObject;
			_goAddPrefab.AddComponent<VResourcePopup>();
			name = "local";
		}

		if(scType == (int)Enums.ScType.Colony)
		{
			_goAddPrefab = Instantiate(Resources.Load("Prefabs/Popup/SmallPopup/ColonyPopup")) as GameObject;
			_goAddPrefab.AddComponent<VColonyPopup>();
			name = "local";
		}

		if(scType == (int)Enums.ScType.ColonyList)
		{
			_goAddPrefab = Instantiate(Resources.Load("Prefabs/Popup/SmallPopup/SmallPopup2")) as GameObject;
			_goAddPrefab.AddComponent<VColonyListPopup>();
			name = "local";
		}

		if(null != _goAddPrefab)
		{
			_goAddPrefab.transform.parent = this.gameObject.transform;
			_goAddPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
			_goAddPrefab.transform.localPosition = new Vector3(this.gameObject.transform.position.x,
				this.gameObject.transform.position.y,
				this.gameObject.transform.position.z);

			// These are collected over the whole hierarchy, so _popupBuilding also holds the
			// frame's filled sprites that _popupFrame lists.
			_popupLabels 		= GetComponentsInChildren<UILabel>();
			_popupBuilding		= GetComponentsInChildren<UIFilledSprite>();
			_popupSlSprites 	= GetComponentsInChildren<UISlicedSprite>();


			Util.CommonUtil.GetInstance().GetFillSprite(_popupFrame, "VSmallPopupAcs").spriteName = name;

			// New content starts hidden and fully transparent, ready for the fade-in in
			// OpenSmallPopup.
			CloseSmallPopup();
		}
		


	}

	void OnEnable()
	{
		if (!UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Add(gameObject);
		}		
	}
	
	void OnDisable()
	{
		if (UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
		}
	}

	
	void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);	
		CloseSmallPopup();
	}
	
	//--------------------------------
	#region Util
	
	public void OpenSmallPopup()
	{	
		this.gameObject.SetActive(true);

		// Each element tweens from its current colour, which is transparent after a close, to
		// opaque white over 0.3 seconds. The close button's sprite is set opaque at once.
		foreach(UISlicedSprite obj in _popupSlSprites) {TweenColor.Begin(obj.gameObject, 0.3f, new Color(1f, 1f, 1f, 1f));}	
		foreach(UILabel obj in _popupLabels) {TweenColor.Begin(obj.gameObject, 0.3f, new Color(1f, 1f, 1f, 1f));}
		foreach(UIFilledSprite obj in _popupBuilding) {TweenColor.Begin(obj.gameObject, 0.3f, new Color(1f, 1f, 1f, 1f));}
		foreach(UIFilledSprite obj in _popupFrame) {TweenColor.Begin(obj.gameObject, 0.3f, new Color(1f, 1f, 1f, 1f));}

		_closeBtn.GetComponentInChildren<UISlicedSprite>().color = new Color(1f, 1f, 1f, 1f);		

	}
	
	public void CloseSmallPopup()
	{
		// Every element is set to transparent black so that the next open fades in from nothing.
		// Any exception, such as a null array before the first screen change, is swallowed, and
		// the object then stays active.
		try {
			
			foreach(UISlicedSprite obj in _popupSlSprites) { obj.color = new Color(0f, 0f, 0f, 0f);}	
			foreach(UILabel obj in _popupLabels) { obj.color = new Color(0f, 0f, 0f, 0f);}	
			foreach(UIFilledSprite obj in _popupBuilding) { obj.color = new Color(0f, 0f, 0f, 0f);}			
			foreach(UIFilledSprite obj in _popupFrame) { obj.color = new Color(0f, 0f, 0f, 0f);}
			
			base.gameObject.SetActive(false);
		} catch (System.Exception) {
		}
		
	}
	
	#endregion
	
	private void OnDestroy()
	{	
		// Unsubscribing stops the singleton dispatcher from calling SetAddPrefab on a destroyed
		// popup.
		UIEventDispatcher.GetInstance().ChangeScreenEvent -= SetAddPrefab;
		
		if (_popupBtns != null)
		{
			for(int i = 0; i < _popupBtns.Length; ++i)
				_popupBtns[i] = null;
			
			_popupBtns = null;
		}
		if (_popupLabels != null)
		{
			for(int i = 0; i < _popupLabels.Length; ++i)
				_popupLabels[i] = null;
			
			_popupLabels = null;
		}
		if (_popupSlSprites != null)
		{
			for(int i = 0; i < _popupSlSprites.Length; ++i)
				_popupSlSprites[i] = null;
			
			_popupSlSprites = null;
		}
		if (_popupBuilding != null)
		{
			for(int i = 0; i < _popupBuilding.Length; ++i)
				_popupBuilding[i] = null;
			
			_popupBuilding = null;
		}
	}
}
