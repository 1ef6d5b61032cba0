/*
 * Builds the popup for moving between battle cities. Awake collects the child labels, the map-move
 * buttons and the clipped "MapPanel", loads localized strings and the battle-city list. Start
 * pairs each city with the button named "MapMoveBtn" plus the city idx. It unlocks and wires up
 * only the cities whose army is cleared and whose fame requirement is met, then shifts the panel
 * to the page that holds the player's current city. Clicking an unlocked button stores that city
 * on the player, and disabling the popup destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;
using Model.GameData.vo;

public class VMapMovePopup : MonoBehaviour 
{
    /// <summary>
    /// Set in Start to the player's current city and compared with each button's city to choose
    /// which button starts selected.
    /// </summary>
    private VoGdBattleCity _curCityData;
    private VoGdBattleCity _nextCityData;

    private UIScrollBar _scrollBar;
    private VBtnMapMove[] _vMapMoveBtns;
    private UILabel[] _lbs;
    private UILabel _lb_CurrentMapName;
    private UILabel _lb_UI_BATTLE_MAP_INFO_Label2;
    private string _strUI_BATTLE_MAP_INFO_Label2;
    private string _strUI_BATTLE_MAP_INFO_FINISH;

    private BattleMapData _battleMapData;
    private UIPanel[] _panels;
    private UIPanel _mapPanels;
    /// <summary>
    /// Becomes true when any matched button's city has idx 22 or more, and it picks which table of
    /// city-ID ranges Start uses to position the map panel.
    /// </summary>
    private bool _isNewBattleMap = false;

    private List<VoGdBattleCity> _battleCityData;

    void Awake()
    {
		// The name-based label lookups below search only this array, so the named labels must be
		// children that are active when Awake runs.
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
        _vMapMoveBtns = this.gameObject.GetComponentsInChildren<VBtnMapMove>();
        _scrollBar   = this.gameObject.GetComponentInChildren<UIScrollBar>();

		_lb_CurrentMapName = CommonUtil.GetInstance().GetLabel (_lbs, "lb_CurrentMapName");
        _lb_UI_BATTLE_MAP_INFO_Label2 = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_BATTLE_MAP_INFO_Label2");
        _strUI_BATTLE_MAP_INFO_Label2 = GameDataManager.GetInstance().GetLang("UI_BATTLE_MAP_INFO_Label2");
        _strUI_BATTLE_MAP_INFO_FINISH = GameDataManager.GetInstance().GetLang("UI_BATTLE_MAP_INFO_FINISH");


        _battleCityData = GameDataManager.GetInstance().GetBattleCity();

        _panels = this.gameObject.GetComponentsInChildren<UIPanel>();
        _mapPanels = CommonUtil.GetInstance().GetPanel(_panels, "MapPanel");
        GameDataManager.GetInstance().SetLang(_lbs);
		

        _battleMapData = new BattleMapData(UserDataManager.GetInstance().Player.GetEBattleCityID());

        GameDataManager.GetInstance().IsOpenNpcClearAlarm = true;
    }

    void Start()
    {
        string nameMapMoveBtn = "MapMoveBtn";
        int fame = UserDataManager.GetInstance().Player.GetFame();

        _curCityData = GameDataManager.GetInstance().GetBattleCity(UserDataManager.GetInstance().Player.GetEBattleCityID());
        _lb_CurrentMapName.text = GameDataManager.GetInstance().GetLang(_curCityData.Name);


        // The key is built from the current city ID; city 5, for example, gives
        // "UI_BATTLE_MAP_INFO_5", and appending string.Empty only turns the number into text.
        string battleInfoKeyName = "UI_BATTLE_MAP_INFO_" + UserDataManager.GetInstance().Player.GetEBattleCityID() + string.Empty;
        string battleInfoMapDesc = GameDataManager.GetInstance().GetLang(battleInfoKeyName);
        _lb_UI_BATTLE_MAP_INFO_Label2.text = battleInfoMapDesc;


        //원정지 정보
        for (int i = 0; i < _battleCityData.Count; i++)
        {
            // Each city is matched to at most one button because of the break. Cities without a
            // button are skipped, and buttons without a city keep their prefab state.
            for (int j = 0; j < _vMapMoveBtns.Length; j++)
            {
                // For example, a city with idx 12 matches the button GameObject named
                // "MapMoveBtn12".
                if (_vMapMoveBtns[j].name == nameMapMoveBtn + _battleCityData[i].idx + string.Empty)
                {
                    if(_battleCityData[i].idx >= 22)
                    {
                        _isNewBattleMap = true;
                    }

                    // Every matched button is deselected first, so only the unlocked button for
                    // the current city ends up selected.
                    _vMapMoveBtns[j].Selected(false);
                    _vMapMoveBtns[j].BattleCityData = _battleCityData[i];
                    _vMapMoveBtns[j].SetMpaName(GameDataManager.GetInstance().GetLang(_battleCityData[i].Name));
                    _vMapMoveBtns[j].SetHeroImg();
                     //클리어 여부  이벤트 부여 
                    if (UserDataManager.GetInstance().BattleInfo.GetBattleNpcClear(_battleCityData[i].EBattleArmyID) == 1 && fame >= _battleCityData[i].NeedFame)
                    {
                        // A button gets the click handler only when the army clear flag is exactly
                        // 1 and the player's fame is at least the city's NeedFame; for example,
                        // fame 900 against a NeedFame of 1000 stays locked.
                        UIEventListener.Get(_vMapMoveBtns[j].gameObject).onClick += OnClickEvent;
                        _vMapMoveBtns[j].SetLock(false);

                        if (_curCityData.idx == _battleCityData[i].idx)
                        {
                            _vMapMoveBtns[j].Selected(true);
                        }
                    }
                    else
                    {
                        // Locked buttons lose their BoxCollider so they cannot receive clicks;
                        // this expects every map button to carry a BoxCollider.
                        _vMapMoveBtns[j].gameObject.GetComponent<BoxCollider>().enabled = false;
                        _vMapMoveBtns[j].SetLock(true);
                    }
                    // The finish text is passed to every matched button, locked or not.
                    _vMapMoveBtns[j].SetComplateInfo(_strUI_BATTLE_MAP_INFO_FINISH);
                    break;
                }
            }
        }

        int curBattleCityID = UserDataManager.GetInstance().Player.GetEBattleCityID();

        // In each branch the panel's x offset and the clipRange center x are the same distance
        // with opposite signs. City 7, for example, moves the content to -906 and the clip center
        // to 906, so the same 904x400 window shows the second page. Any ID not listed leaves the
        // panel where it is.
        if(!_isNewBattleMap)
        {
            if(curBattleCityID == 1 || curBattleCityID == 2 || curBattleCityID == 3 || curBattleCityID == 4 || curBattleCityID == 6)
            {
                _mapPanels.transform.localPosition = new Vector3(0, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 904, 400);
            }
            else if (curBattleCityID == 5 || curBattleCityID == 7 || curBattleCityID == 8 || curBattleCityID == 9)
            {
                _mapPanels.transform.localPosition = new Vector3(-906, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(906, 0, 904, 400);
            }
            else if (curBattleCityID >= 10 && curBattleCityID <= 13)
            {
                _mapPanels.transform.localPosition = new Vector3(-1813, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(1813, 0, 904, 400);
            }
            else if (curBattleCityID >= 14 && curBattleCityID <= 17)
            {
                _mapPanels.transform.localPosition = new Vector3(-2720, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(2720, 0, 904, 400);
            }
            else if (curBattleCityID >= 18 && curBattleCityID <= 21)
            {
                _mapPanels.transform.localPosition = new Vector3(-3403.874f, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(3403.874f, 0, 904, 400);
            }
        }
        else 
        {
            // These ranges follow the first table with IDs raised by 21: 22 to 25 and 27 are the
            // first page, 26 and 28 to 30 the second, and so on.
            if (curBattleCityID == 22 || curBattleCityID == 23 || curBattleCityID == 24 || curBattleCityID == 25 || curBattleCityID == 27)
            {
                _mapPanels.transform.localPosition = new Vector3(0, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 904, 400);
            }
            else if (curBattleCityID == 26 || curBattleCityID == 28 || curBattleCityID == 29 || curBattleCityID == 30)
            {
                _mapPanels.transform.localPosition = new Vector3(-906, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(906, 0, 904, 400);
            }
            else if (curBattleCityID >= 31 && curBattleCityID <= 34)
            {
                _mapPanels.transform.localPosition = new Vector3(-1813, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(1813, 0, 904, 400);
            }
            else if (curBattleCityID >= 35 && curBattleCityID <= 38)
            {
                _mapPanels.transform.localPosition = new Vector3(-2720, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(2720, 0, 904, 400);
            }
            else if (curBattleCityID >= 39 && curBattleCityID <= 42)
            {
                _mapPanels.transform.localPosition = new Vector3(-3403.874f, 0, 0);
                _mapPanels.GetComponent<UIPanel>().clipRange = new Vector4(3403.874f, 0, 904, 400);
            }
        }
         // NGUI's UICenterOnChild is added only after the manual offset, so its centering starts
         // from the page chosen above.
         _mapPanels.gameObject.AddComponent<UICenterOnChild>().enabled = true;
    }

    void OnClickEvent(GameObject go)
    {
        // The click sound plays for any click, but only a GameObject that has a VBtnMapMove
        // changes the city.
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        if(go.GetComponent<VBtnMapMove>() != null)
        {
            PopupEventDispatcher.GetInstance().CloseLargePopActiont();
			// The saved ID is what the next popup's Awake and Start read through GetEBattleCityID,
			// so reopening shows the new city as current.
			UserDataManager.GetInstance().Player.UpdateEBattleCityID(go.GetComponent<VBtnMapMove>().BattleCityData.idx);
            GameDataManager.GetInstance().ScreenChange = 3;
        }
    }

    void OnDisable()
    {
        // Disabling the popup destroys it, so each time it is shown it needs a new instance that
        // reloads the player's city and unlock state.
        GameObject.Destroy(this.gameObject);
  	}


    void OnDestroy()
    {
        // Drops the cached references to the city data, buttons and labels once the popup is being
        // destroyed.
        _curCityData = null;
        _nextCityData = null;
        _vMapMoveBtns = null;
        _lbs = null;
        _lb_CurrentMapName = null;
        _lb_UI_BATTLE_MAP_INFO_Label2 = null;
    }
}
