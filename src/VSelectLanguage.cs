/*
 * Drives the language popup: a close button, and a current-language button that opens a list of
 * language sprites. Choosing an entry updates the button sprite, stores the type in GameConfig and
 * reloads the language table. While enabled, the popup keeps itself registered in
 * UIEventDispatcher's PopupList.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;

#region MultiLanguage

public class VSelectLanguage : MonoBehaviour {

	//======================================================================
	// Variables
	//======================================================================
	
	private int _curLangType;
	private UISprite[] btns;
	private GameObject _langBtn;
	private GameObject _langList;
    //======================================================================
    // Handler Functions
    //======================================================================

	void Awake() {
        _curLangType = GameConfig.GetInstance().LType;

        UIEventListener.Get (transform.Find ("Popup Menu/Button").gameObject).onClick += OnClickEvent;
        _langBtn = transform.Find ("Popup Menu/LanguageBtn/Language").gameObject;
        // The sprite name carries the type as two digits, e.g. type 3 gives "language_select_03".
        _langBtn.GetComponent<UISprite>().spriteName = "language_select_" + _curLangType.ToString("00");


        UIEventListener.Get(_langBtn).onClick += OnClickEvent;

        _langList = transform.Find("Popup Menu/LanguageBtn/LanguagePanel").gameObject;
        btns = _langList.GetComponentsInChildren<UISprite>();

        // Every sprite under the list panel is wired to the same handler, and the panel starts
        // hidden.
        foreach (UISprite item in btns)
        {
            UIEventListener.Get(item.gameObject).onClick += OnClickEvent;
        }
        _langList.SetActive(false);
    }

    private void OnClickEvent(GameObject go)
    {
        if(go.name == "Button") {
            gameObject.SetActive(false);
        }
        else if (go.name == "Language") 
        {
            _langBtn.SetActive(false);
            _langList.SetActive(true);            
        }
        else if (go.name.Contains("Language")) 
        {
            _langList.SetActive(false);
            _langBtn.SetActive(true);

            // The digits after the eight-character "Language" prefix are the type, e.g.
            // "Language2" gives 2.
            _curLangType = int.Parse(go.name.Substring(8));

            _langBtn.GetComponent<UISprite>().spriteName = "language_select_" + _curLangType.ToString("00");

            ChangeLanguage(_curLangType);          
        }
    }

    void ChangeLanguage(int type) {
        // Choosing the language already in effect does nothing.
        if (GameConfig.GetInstance().LType == type) return;
        
        GameConfig.GetInstance().LType = type;

        // The table is replaced only when one is already loaded, between a loading open and close;
        // an open login panel is then asked to redraw its texts.
        if (GameDataManager.GetInstance()._lang != null)
        {
            EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction ();
            GameDataManager.GetInstance()._lang.Clear();
            GameDataManager.GetInstance()._lang = CommonUtil.GetInstance().getLangTxt();
            GameDataManager.GetInstance().SystemMsg();

            if (GameObject.Find ("LoginPanel(Clone)")) 
            {
                GameObject.Find ("LoginPanel(Clone)").GetComponent<VLogin>().refreshText();
            }

            EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();

        }
    }
    void OnEnable()
    {
        _langBtn.SetActive(true);
        // The membership check keeps repeated enables from adding the popup twice.
        if (UIEventDispatcher.GetInstance().PopupList.Contains(gameObject) == false)
        {
            UIEventDispatcher.GetInstance().PopupList.Add(gameObject);
        }
    }
    void OnDisable()
    {
        _langList.SetActive(false);
        if (UIEventDispatcher.GetInstance().PopupList.Contains(gameObject) == true)
        {
            UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
        }
    }
}

#endregion
