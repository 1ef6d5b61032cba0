/*
 * Shows one of three child panels (Enchant, Compose, Change) at a time, chosen by three tab
 * buttons. Awake finds the panels, wires all three buttons to one click handler and sets their
 * localized labels; Start then opens tab 1. tabChange ends the old panel with tabDest, swaps which
 * panel is active, records _currentTab, and starts the new panel with tabInit. Disabling this
 * object destroys it, and OnDestroy unhooks the click handlers.
 */
using UnityEngine;

public class GemTab : MonoBehaviour
{
    private GameObject _tab1;
    private GameObject _tab2;
    private GameObject _tab3;
    
    /// <summary>
    /// Holds 1 to 3 for the open tab, and stays 0 until the first tabChange call.
    /// </summary>
    private int _currentTab;
    
	// Use this for initialization
	void Awake ()
    {
        _tab1 = transform.Find("Enchant").gameObject;
        _tab2 = transform.Find("Compose").gameObject;
        _tab3 = transform.Find("Change").gameObject;
        
        UIEventListener.Get(transform.Find("TapBtn/GemTabbtn1").gameObject).onClick += OnClickEvent;
        UIEventListener.Get(transform.Find("TapBtn/GemTabbtn2").gameObject).onClick += OnClickEvent;
        UIEventListener.Get(transform.Find("TapBtn/GemTabbtn3").gameObject).onClick += OnClickEvent;
        
        //출력 텍스트 초기화
        transform.Find("TapBtn/GemTabbtn1").GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_GEM_EMBED");
        transform.Find("TapBtn/GemTabbtn2").GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_GEM_COMPOSE");
        transform.Find("TapBtn/GemTabbtn3").GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_GEM_TRANSFORM");
    }

    void OnDisable()
    {
        // Closing the panel destroys it rather than keeping it hidden for reuse.
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        UIEventListener.Get(transform.Find("TapBtn/GemTabbtn1").gameObject).onClick -= OnClickEvent;
        UIEventListener.Get(transform.Find("TapBtn/GemTabbtn2").gameObject).onClick -= OnClickEvent;
        UIEventListener.Get(transform.Find("TapBtn/GemTabbtn3").gameObject).onClick -= OnClickEvent;
    }

    private void OnClickEvent(GameObject go)
    {
        // The buttons are told apart by object name, so a renamed button no longer opens any tab.
        if (go.name.Equals("GemTabbtn1"))
        {
            tabChange(1);
        }
        else if (go.name.Equals("GemTabbtn2"))
        {
            tabChange(2);
        }
        else if (go.name.Equals("GemTabbtn3"))
        {
            tabChange(3);
        }
    }
	void Start () {
        tabChange(1);
	}

    private void tabChange(int idx)
    {
        // Clicking the tab that is already open does nothing, not even the button sound.
        if (idx == _currentTab)
        {
            return;
        }

        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        // On the first call _currentTab is 0, so no panel is ended. Tabs 2 and 3 are hidden, and
        // tab 1 keeps whatever active state it already had.
        if (_currentTab > 0)
        {
            tabDest(_currentTab);

            if (_currentTab == 1)
            {
                _tab1.SetActive(false);
            }
            else if (_currentTab == 2)
            {
                _tab2.SetActive(false);
            }
            else if (_currentTab == 3)
            {
                _tab3.SetActive(false);
            }

            if(idx == 1)
            {
                _tab1.SetActive(true);
            }
            else if(idx == 2)
            {
                _tab2.SetActive(true);
            }
            else if(idx == 3)
            {
                _tab3.SetActive(true);
            }
        }
        else
        {
            _tab2.SetActive(false);
            _tab3.SetActive(false);
        }

        _currentTab = idx;

        tabInit(_currentTab);
    }
    
    private void tabInit(int idx)
    {
        // Tab 1 starts by calling RequestJewelryList, while tabs 2 and 3 call StartTab on their
        // own components.
        if (idx == 1)
        {
            SMSendManager.GetInstance().RequestJewelryList();
        }
        else if (idx == 2)
        {
            _tab2.GetComponent<GemCompose>().StartTab();
        }
        else if (idx == 3)
        {
            _tab3.GetComponent<GemChange>().StartTab();
        }
    }

    private void tabDest(int idx)
    {
        if (idx == 1)
        {
            _tab1.GetComponent<GemEnchant>().EndTab();
        }
        else if (idx == 2)
        {
            _tab2.GetComponent<GemCompose>().EndTab();
        }
        else if (idx == 3)
        {
            _tab3.GetComponent<GemChange>().EndTab();
        }
    }
}
