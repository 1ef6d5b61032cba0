/*
 * Drives a title bar for a city's resource areas: it shows the city's name, shows or hides two
 * area-mode buttons, and pages through the area maps. Awake caches the child widgets and loads the
 * city. OnEnable reloads the city when the object is enabled again and subscribes to clicks and
 * the city-migration event, which OnDisable removes. Clicks set GameDataManager.ScreenChange and
 * move the page, and each page change is reported through UIEventDispatcher. SetPageNum must run
 * before paging works, because the page limit starts at zero.
 */
using UnityEngine;

public class VUIResourceTitle : MonoBehaviour
{
    private UILabel[] _lbs;
    private UIImageButton[] _imgBtns;
    private UISprite[] _sprites;

    private UISprite _titleSprite;

    private UILabel _lbNextPageNum;
    private UILabel _lbBackPageNum;
    private UILabel _lbCurPageNum;

    private int _cityId;
    private VoGdCity _cityData;

    private int _maxPageNum;
    private int _minPageNum;
    private int _curPageNum;

    private bool awakeFlg;

    /// <summary>
    /// ResetData runs before setBackground because the sprite name is read from the _cityData that
    /// ResetData loads.
    /// </summary>
    void Awake()
    {
        _lbs = this.gameObject.GetComponentsInChildren<UILabel>();
        _imgBtns = this.gameObject.GetComponentsInChildren<UIImageButton>();
        _sprites = this.gameObject.GetComponentsInChildren<UISprite>();

        _titleSprite = Util.CommonUtil.GetInstance().GetSprite(_sprites, "AreaCOUNTRY_Image");

        _lbNextPageNum = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_MaxArea");
        _lbBackPageNum = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_minArea");
        _lbCurPageNum = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_HereArea");

        ResetData(0);

        setBackground();
    }

    void OnEnable()
    {
        // Awake has already loaded the city, so the flag skips a second load on the first enable.
        // Later enables reload it from the current screen state.
        if (awakeFlg)
        {
            ResetData(0);
        }
        awakeFlg = true;

        // The event's int argument goes straight to ResetData, and a positive value there is used
        // as the city id.
        WorldEventDispatcher.GetInstance().WorldMapCityMigrationSuccess += ResetData;
        foreach (UIImageButton img in _imgBtns)
        {
            UIEventListener.Get(img.gameObject).onClick += OnClickEvent;
        }
    }

    void OnDisable()
    {
        WorldEventDispatcher.GetInstance().WorldMapCityMigrationSuccess -= ResetData;
        foreach (UIImageButton img in _imgBtns)
        {
            UIEventListener.Get(img.gameObject).onClick -= OnClickEvent;
        }
    }


    /// <summary>
    /// A positive id wins. Otherwise the player's own city is used when the previous screen was the
    /// city screen, and the stored area index is used in every other case.
    /// </summary>
    private void ResetData(int id)
    {

        if (id > 0)
        {
            this._cityId = id;
        }
        else
        {
            if (GameDataManager.GetInstance().OldScreenIndex == (int)Enums.ScType.City)
            {
                this._cityId = UserDataManager.GetInstance().Player.GetECityId();
            }
            else
            {
                this._cityId = UserDataManager.GetInstance().currentArerIndex;
            }
        }

        int userLv = UserDataManager.GetInstance().Player.GetLevel();

        this._cityData = GameDataManager.GetInstance().GetCity(this._cityId);

        // The button shows only when the city has farms and the player is at least level 10. For
        // example, a level 9 player never sees it.
        if (_cityData.FarmCount == 0 || userLv < 10) Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AreaMoveBtn2").gameObject.SetActive(false);
        else Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AreaMoveBtn2").gameObject.SetActive(true);

        // This lookup is null-checked, so the view still works without this button. When it
        // exists, it needs mines and level 21 or higher.
        if (Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AreaMoveBtn1") != null)
        {
            if (_cityData.MineCount == 0 || userLv < 21) Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AreaMoveBtn1").gameObject.SetActive(false);
            else Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AreaMoveBtn1").gameObject.SetActive(true);

        }

        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_HereAreaName").text = GameDataManager.GetInstance().GetLang(_cityData.Name);
    }

    private void OnClickEvent(GameObject go)
    {
        if (go.name == "AreaMoveBtn1")
        {
            // Clicking a mode that is already active returns early, so ScreenChange is not set
            // again.
            if (GameDataManager.GetInstance().ScreenChange == 8) return;
            GameDataManager.GetInstance().ScreenChange = 8;
        }

        if (go.name == "AreaMoveBtn2")
        {
            if (GameDataManager.GetInstance().ScreenChange == 7) return;

            GameDataManager.GetInstance().ScreenChange = 7;
        }

        // 다음 페이지
        if (go.name == "NextAreaBtn" && _maxPageNum > _curPageNum)
        {
            _curPageNum++;
            if (GameDataManager.GetInstance().ScreenChange == 7 || GameDataManager.GetInstance().ScreenChange == 8)
            {
                UserDataManager.GetInstance().currResourcePage = _curPageNum;
            }
            _lbCurPageNum.text = _curPageNum.ToString();
            UIEventDispatcher.GetInstance().TitleUINextPageBtnClickAction(_curPageNum);
        }

        // 이전 페이지
        if (go.name == "BackAreaBtn" && _curPageNum > 1)
        {
            _curPageNum--;
            if (GameDataManager.GetInstance().ScreenChange == 7 || GameDataManager.GetInstance().ScreenChange == 8)
            {
                UserDataManager.GetInstance().currResourcePage = _curPageNum;
            }
            _lbCurPageNum.text = _curPageNum.ToString();
            UIEventDispatcher.GetInstance().TitleUIBackPageBtnClickAction(_curPageNum);
        }
    }

    public void SetPageNum(int curPageNum)
    {
        int mapCount = 0;
        // When ScreenChange is neither 8 nor 7, mapCount stays 0, which gives a maximum of 0
        // pages. curPageNum is stored without clamping.
        if (GameDataManager.GetInstance().ScreenChange == 8) mapCount = _cityData.MineCount;
        if (GameDataManager.GetInstance().ScreenChange == 7) mapCount = _cityData.FarmCount;

        // The page count is rounded up so a partial last page counts. For example, 40 areas
        // give 3 pages and 15 areas give 1.
        float val = Mathf.Ceil(mapCount / 16f);
        _maxPageNum = (int)val;

        _minPageNum = 1;
        _curPageNum = curPageNum;

        _lbBackPageNum.text = _minPageNum.ToString();
        _lbNextPageNum.text = _maxPageNum.ToString();
        _lbCurPageNum.text = _curPageNum.ToString();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This runs only from Awake, so a city loaded later by ResetData keeps the earlier title
    /// sprite.
    /// </summary>
    void setBackground()
    {
        _titleSprite.spriteName = "areatitle0" + _cityData.ECountryTypeID;
    }

    void OnDestroy()
    {
        Debug.Log("VUIResourceTitle.OnDestroy");
        foreach (UIImageButton img in _imgBtns)
        {
            UIEventListener.Get(img.gameObject).onClick -= OnClickEvent;
        }
        _lbs = null;
        _imgBtns = null;
        _sprites = null;

        _titleSprite = null;

        _lbNextPageNum = null;
        _lbBackPageNum = null;
        _lbCurPageNum = null;
    }
}
