/*
 * Shows a terms popup: two agreement labels whose text comes from the XML asset "agree_k", two
 * checkboxes, and a confirm button. Awake gathers the widgets and wires them. Start then appends
 * the XML text and resizes each label's click collider to fit the text. One click handler is
 * shared by all three controls. The confirm button stays disabled until both boxes are checked.
 * Pressing it records the agreement and destroys the popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class TermsPopup : MonoBehaviour
{
    private UILabel _gameuse;
    private UILabel _personal;
    private UICheckbox _guChk;
    private UICheckbox _psChk;
    private UIImageButton _confirm;

    void Awake()
    {
        // Every child label first gets the localized string keyed by its own object name. The two
        // agreement labels are then overwritten below.
        foreach (UILabel lb in base.transform.GetComponentsInChildren<UILabel>())
        {
            lb.text = GameDataManager.GetInstance().GetLang(lb.name);
        }

        _gameuse = base.transform.Find("GameUse").GetComponentInChildren<UILabel>();
        // The label is reset to a bracketed prefix only. LoadAsset later appends the XML text
        // after it, so this must run before Start.
        _gameuse.text = "[422828]";
        _personal = base.transform.Find("Personal").GetComponentInChildren<UILabel>();
        _personal.text = "[422828]";

        _guChk = base.transform.Find("Button/CheckTerms1").GetComponentInChildren<UICheckbox>();
        _psChk = base.transform.Find("Button/CheckTerms2").GetComponentInChildren<UICheckbox>();
        UIEventListener.Get(_guChk.gameObject).onClick += OnClickEvent;
        UIEventListener.Get(_psChk.gameObject).onClick += OnClickEvent;

        _confirm = base.transform.Find("Button/TermsConfirmBtn").GetComponent<UIImageButton>();
        UIEventListener.Get(_confirm.gameObject).onClick += OnClickEvent;
        _confirm.isEnabled = false;
    }

	void Start()
	{
        LoadAsset();
    }

    void LoadAsset()
    {
		TextAsset text; 

		SortedList textAssetList 
			= GameObject.Find ("Panel").GetComponent<VMStartController>().TextAssetList;
		// The asset list is read from the VMStartController on the object named "Panel".
		text = textAssetList ["agree_k"] as TextAsset;
				
		XmlDocument doc = new XmlDocument();
		// With no resolver, LoadXml does not fetch any external resources the XML refers to.
		doc.XmlResolver = null;
		doc.LoadXml (text.text);


        XmlNodeList nodes = doc.GetElementsByTagName("string");
        for (int i = 0; i < nodes.Count; i++)
        {
            // The first two string elements go to the game-use label and all later ones to the
            // personal label. For example, five elements split as indices 0–1 and 2–4.
            if (i < 2)
                _gameuse.text += nodes[i].InnerText;
            else
                _personal.text += nodes[i].InnerText;
        }

        // The collider is centred at half the label's size, down and to the right, so the box
        // spans the label's measured text area.
        _gameuse.GetComponent<BoxCollider>().center = new Vector3(_gameuse.relativeSize.x * 0.5f, _gameuse.relativeSize.y * -0.5f, 0);
        _gameuse.GetComponent<BoxCollider>().size = new Vector3(_gameuse.relativeSize.x, _gameuse.relativeSize.y, 0);
        _personal.GetComponent<BoxCollider>().center = new Vector3(_personal.relativeSize.x * 0.5f, _personal.relativeSize.y * -0.5f, 0);
        _personal.GetComponent<BoxCollider>().size = new Vector3(_personal.relativeSize.x, _personal.relativeSize.y, 0);
    }
    
    private void OnClickEvent(GameObject go)
    {
        // Controls are told apart by GameObject name. Any click that is not the confirm button is
        // treated as a checkbox toggle.
        if (go.name == "TermsConfirmBtn")
        {
            GameConfig.GetInstance().AgreeType = true;
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            if (_guChk.isChecked && _psChk.isChecked)
            {
                _confirm.isEnabled = true;
            }
            else
            {
                _confirm.isEnabled = false;
            }
        }
    }
}
