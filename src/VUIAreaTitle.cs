/*
 * Drives the area title bar: it shows the current city's name and country banner, pages through
 * the area with next and back buttons, jumps to a typed page through a popup, and switches to the
 * mine or farm map. Awake builds the popup and caches labels. SetPageNum must then be called to
 * load the last page number before paging works. Every click from the bar, its buttons and the
 * popup goes into OnClickEvent, which picks the action by the clicked object's name. Page changes
 * are written to UserDataManager.currentAreaPageIndex and announced through UIEventDispatcher.
 */
using UnityEngine;

using Util;

public class VUIAreaTitle : MonoBehaviour {
    /// <summary>
    /// _lbs holds the bar's own labels and _lbs2 the popup's labels; both are searched by object
    /// name through CommonUtil.
    /// </summary>
    private UILabel[]       _lbs;
    private UILabel[]       _lbs2;
    private UIImageButton[] _imgBtns;
    private UISprite[]      _sprites;

    private UISprite   _titleSprite;
    private UILabel    _lbNextPageNum;
    private UILabel    _lbBackPageNum;
    private UILabel    _lbCurPageNum;

    private UIImageButton _btnMine;
    private UIImageButton _btnFarm;

    private VoGdCity _cityData;
    /// <summary>
    /// _maxPageNum stays 0 until the first SetPageNum call loads it.
    /// </summary>
    private int      _maxPageNum;
    private int      _minPageNum;
    private int      _curPageNum;

    private GameObject       _pagePopup;
    private BoxCollider[]    _popColArys;
    private UIInput          _popInput;

    private void Awake() {
        // 친구들 찾기
        _imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();

        // 팝업관련처리
        UIEventListener.Get(transform.Find("Sprite (areatitledeco)").gameObject).onClick += OnClickEvent;

        // The popup is created from a prefab and parented under the object named VMMainUI rather
        // than under this bar, so OnDestroy destroys it explicitly.
        _pagePopup = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/SmallPopup/ShortCutPage"));
        _pagePopup.transform.parent= GameObject.Find("VMMainUI").transform;
        _pagePopup.transform.localPosition = new Vector3(32f, 0f, -40f);
        _pagePopup.transform.localScale    = new Vector3(1f, 1f, 1f);
        _popInput                          = _pagePopup.GetComponentInChildren<UIInput>();

        // Each popup label's text is looked up in the language table by the label's own object
        // name.
        foreach(UILabel lb in _pagePopup.GetComponentsInChildren<UILabel>() ) {
            lb.text = GameDataManager.GetInstance().GetLang(lb.name);
        }

        // Every collider in the popup is routed to OnClickEvent; the object names CloseBtn and
        // ConfirmBtn pick the action.
        _popColArys = _pagePopup.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider ary in _popColArys) {
            UIEventListener.Get(ary.gameObject).onClick += OnClickEvent;
        }

        _lbs          = gameObject.GetComponentsInChildren<UILabel>();
        // Must run after the popup is instantiated above.
        _lbs2         = _pagePopup.GetComponentsInChildren<UILabel>();
        _sprites      = gameObject.GetComponentsInChildren<UISprite>();
        _titleSprite  = CommonUtil.GetInstance().GetSprite(_sprites, "AreaCOUNTRY_Image");
        _lbNextPageNum= CommonUtil.GetInstance().GetLabel(_lbs, "lb_MaxArea");
        _lbBackPageNum= CommonUtil.GetInstance().GetLabel(_lbs, "lb_minArea");
        _lbCurPageNum = CommonUtil.GetInstance().GetLabel(_lbs, "lb_HereArea");

        _btnMine  = CommonUtil.GetInstance().GetImgButton(_imgBtns, "AreaMoveBtn1");
        _btnFarm  = CommonUtil.GetInstance().GetImgButton(_imgBtns, "AreaMoveBtn2");

        // The farm button is hidden below player level 10 and the mine button below level 21;
        // OnDestroy turns both back on.
        if (UserDataManager.GetInstance().Player.GetLevel() < 10)
        {
            _btnFarm.gameObject.SetActive(false);
        }

        if (UserDataManager.GetInstance().Player.GetLevel() < 21 && _btnMine != null)
        {
            _btnMine.gameObject.SetActive(false);
        }

        // The city shown is the one at UserDataManager.currentArerIndex, read once here and reused
        // by setBackground and the popup.
        _cityData = GameDataManager.GetInstance().GetCity(UserDataManager.GetInstance().currentArerIndex);

        CommonUtil.GetInstance().GetLabel(_lbs, "lb_HereAreaName").text = GameDataManager.GetInstance().GetLang(_cityData.Name);

        setBackground();
    }

    /// <summary>
    /// Button click handlers follow the enable state, unlike the deco and popup handlers, which
    /// stay attached from Awake until OnDestroy.
    /// </summary>
    private void OnEnable() {
        foreach(UIImageButton bt in _imgBtns) {
            UIEventListener.Get(bt.gameObject).onClick += OnClickEvent;
        }
    }

    private void OnDisable() {
        foreach (UIImageButton bt in _imgBtns) {
            UIEventListener.Get(bt.gameObject).onClick -= OnClickEvent;
        }
    }

    private void OnClickEvent(GameObject go) {
        // 상위버튼
        if( go.name == "AreaMoveBtn1" ) {
            GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.MineProductMap;
        }
        else if (go.name == "AreaMoveBtn2") {
            GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.FarmProductMap;
        }
        else if (go.name == "NextAreaBtn") {
            // Next moves only while below the last page; back only while above page 1.
            if (_maxPageNum > _curPageNum) {
                _curPageNum = _curPageNum + 1;
                UserDataManager.GetInstance().currentAreaPageIndex = _curPageNum;
                _lbCurPageNum.text = _curPageNum.ToString();
                UIEventDispatcher.GetInstance().TitleUINextPageBtnClickAction(_curPageNum);
            }
        } else if (go.name == "BackAreaBtn") {
            if (_curPageNum > 1) {
                _curPageNum = _curPageNum - 1;
                UserDataManager.GetInstance().currentAreaPageIndex = _curPageNum;
                _lbCurPageNum.text = _curPageNum.ToString();
                UIEventDispatcher.GetInstance().TitleUIBackPageBtnClickAction(_curPageNum);
            }
        }
        // 팝업창 처리
        else if (go.name == "Sprite (areatitledeco)") {
            _pagePopup.SetActive(true);
            // Opening the popup resets the input to 1 and refreshes the total page count and area
            // name each time.
            _popInput.text = "1";

            // 전체 페이지 수
            CommonUtil.GetInstance().GetLabel(_lbs2, "UI_PAGE_MAXPAGE").text = "/ " + _maxPageNum;

            // 지역명
            CommonUtil.GetInstance().GetLabel(_lbs2, "UI_PAGE_AREANAME").text = GameDataManager.GetInstance().GetLang(_cityData.Name);
        } else if (go.name == "CloseBtn") {
            _pagePopup.SetActive(false);
        } else if (go.name == "ConfirmBtn") {
            int iTargetPage;
            // The input is clamped to 1.._maxPageNum: with a maximum of 7, "12" becomes 7, "-3"
            // becomes 1, and non-numeric text becomes 1.
            bool canPass = int.TryParse(_popInput.text, out iTargetPage);

            if (canPass) {
                if (iTargetPage < 1) {
                    iTargetPage = 1;
                } else if (iTargetPage > _maxPageNum) {
                    iTargetPage = _maxPageNum;
                }
            } else {
                iTargetPage = 1;
            }

            _curPageNum = iTargetPage;
            UserDataManager.GetInstance().currentAreaPageIndex = _curPageNum;
            _lbCurPageNum.text = _curPageNum.ToString();
            // The jump announces the new page through the back-page event.
            UIEventDispatcher.GetInstance().TitleUIBackPageBtnClickAction(_curPageNum);

            _pagePopup.SetActive(false);
        }
    }

    private void setBackground() {
        // Prefers the player's own record for this city and falls back to the static city data; a
        // country type of 3 gives the sprite name areatitle03.
        VoUdCity city = UserDataManager.GetInstance().City.GetCity(_cityData.idx);

        if (city == null) {
            _titleSprite.spriteName = "areatitle0" + _cityData.ECountryTypeID;
        }
        else {
            _titleSprite.spriteName = "areatitle0" + city.ECountryTypeID;
        }
    }

    public void SetPageNum(int curPageNum) {
        // The last page is fetched only on the first call, and later calls keep the cached value.
        // With GetLastPage returning 7 and curPageNum 2, the labels read 1, 7 and 2.
        _maxPageNum = _maxPageNum == 0 ? UserDataManager.GetInstance().Occupation.GetLastPage() : _maxPageNum;
        _minPageNum = 1;
        _curPageNum = curPageNum;

        _lbBackPageNum.text = _minPageNum.ToString();
        _lbNextPageNum.text = _maxPageNum.ToString();
        _lbCurPageNum.text = _curPageNum.ToString();
    }

    // Use this for initialization
    void Start () {
        // Hidden in Start rather than Awake, after Awake has gathered the popup's labels, input
        // and colliders.
        _pagePopup.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
		
	}

    private void OnDestroy() {
        UIEventListener.Get(transform.Find("Sprite (areatitledeco)").gameObject).onClick -= OnClickEvent;

        foreach (BoxCollider ary in _popColArys) {
            UIEventListener.Get(ary.gameObject).onClick -= OnClickEvent;
        }
        _popInput =null;
        _popColArys = null;

        // Destroyed here because the popup lives under VMMainUI and not under this bar.
        Destroy(_pagePopup);

        foreach (UIImageButton bt in _imgBtns) {
            UIEventListener.Get(bt.gameObject).onClick -= OnClickEvent;
        }
        _lbs = null;
        _lbs2 = null;
        _imgBtns = null;
        _sprites = null;

        _titleSprite   = null;
        _lbNextPageNum = null;
        _lbBackPageNum = null;
        _lbCurPageNum  = null;

        // Re-enables the level-gated buttons before their references are dropped.
        if (_btnMine) {
            _btnMine.gameObject.SetActive(true);
            _btnFarm.gameObject.SetActive(true);
        }

        _btnMine = null;
        _btnFarm = null;
    }
}
