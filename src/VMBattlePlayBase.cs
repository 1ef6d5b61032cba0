/*
 * Base behaviour for the battle play screen. On Awake it collects every NGUI button, label, panel,
 * image button, filled sprite and sprite under this object into protected arrays for subclasses,
 * localizes the labels and hides the result popup panel.
 */
using UnityEngine;
using EventDispatcher;
using Model.GameData.vo;
using Model.UserData.vo;
using Util;

public class VMBattlePlayBase : MonoBehaviour {
	protected UIButton[] _btns;
	protected UILabel[] _lbs;
	protected UIPanel[] _panels;
	
	protected UIImageButton[] _imgBtns;
	
	protected UIFilledSprite[] _fSprites;
	
	protected UISprite[] _sprites;
	
	protected UIPanel _resultPanel;
	
	protected GameObject _battlePlayMap;
	
	// Use this for initialization
	void Awake () {
		_btns = this.gameObject.GetComponentsInChildren<UIButton>();
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		GameDataManager.GetInstance().SetLang(_lbs);
		_panels = this.gameObject.GetComponentsInChildren<UIPanel>();
		_imgBtns = this.gameObject.GetComponentsInChildren<UIImageButton>();
		_fSprites = this.gameObject.GetComponentsInChildren<UIFilledSprite>();
		_sprites = this.gameObject.GetComponentsInChildren<UISprite>();

		// The result panel is found by name among the collected panels, so a panel named
		// ResultPopUp must exist in the hierarchy before it is hidden.
		_resultPanel = CommonUtil.GetInstance().GetPanel(_panels, "ResultPopUp");
		_resultPanel.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDestroy () {
	}
}
