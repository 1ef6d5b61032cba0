/*
 * Draws one city on a colony map. SetData stores the server city record and the player's colony
 * and looks up the city's game data for its position. show then places the button and turns on the
 * highlight for the city the player's colony is in. It also sets the background and flag from the
 * colony type and idx, letting a special event override city id 4, and sets a move highlight when
 * this city is one of the six move targets of the player's current city.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using Model.UserData;
using UnityEngine;
using Model;
using Util;

public class VBtnColonyCity : MonoBehaviour {

	public GameObject GoAnimation;
	public GameObject GoMoveAnimataion;
    public GameObject GoMoveAnimataion2;
	public GameObject GoFlag;
	public GameObject GoBackGround;


	UISprite _sprFlag;
	UISprite _sprBackground;

	public int _index;
	public int _type;
	int _xPos;
	int _yPos;
	
	public VoGdColonyCity _data;
    public VoUdPlayerColony _uData;
    public VoUdColonyCity _serverData;

	// Use this for initialization
	void Awake () {
		_sprFlag = GoFlag.GetComponent<UISprite>();
		_sprBackground = GoBackGround.GetComponent<UISprite>();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        GoAnimation = null;
        GoMoveAnimataion = null;
        GoMoveAnimataion2 = null;
        GoFlag = null;
        GoBackGround = null;
        _sprFlag = null;
        _sprBackground = null;
        _data = null;
        _uData = null;
    }

	public VoUdColonyCity GetData()
	{
		return _serverData;
	}
    public void SetData(VoUdColonyCity data, VoUdPlayerColony uData)
    {
        this._serverData = data;
        this._index = data.EColonyCityID;
        this._type = data.ECountryTypeID;
		this._uData = uData;

        // The city id has to exist in game data, because its position is read straight from this
        // lookup.
        _data = GameDataManager.GetInstance().GetColonyCity(this._index);
        this._xPos = _data.xPos;
        this._yPos = _data.yPos;

        show();
    }

    void show()
    {
        this.gameObject.transform.localPosition = new Vector3(this._xPos, this._yPos, -1);

		// GoAnimation marks the city whose id matches the city the player's colony is in.
		if(_uData.EColonyCityID != _index)
		{
			GoAnimation.SetActive(false);
		}
		else
		{
			GoAnimation.SetActive(true);
		}

        setBackgroundImg();
        setFlag();
        setMoveAnimation();
    }
    
	// 배경 이미지 설정
	void setBackgroundImg()
	{
        // Type 1 picks one of three sprites by idx and keeps the previous sprite for any other
        // idx; types outside 1 to 4 also leave the sprite unchanged.
        switch (this._data.EColonyTypeID)
        {
            case 1:
                if (this._data.idx == 1)
                {
                    this._sprBackground.spriteName = "cocity05";
                }
                else if (this._data.idx == 2)
                {
                    this._sprBackground.spriteName = "cocity03";
                }
                else if (this._data.idx == 3)
                {
                    this._sprBackground.spriteName = "cocity04";
                }
                break;
            case 2:
                this._sprBackground.spriteName = "cocity01";
                break;
            case 3:
                this._sprBackground.spriteName = "cocity00";
                break;
            case 4:
                this._sprBackground.spriteName = "cocity02";
                break;
        }

        // 특수 이벤트
        if (Config.Special_Event == 1 && _index == 4)
            this._sprBackground.spriteName = "SPEvent01";

        // 특수 이벤트
        if (Config.Special_Event == 2 && _index == 4)
            this._sprBackground.spriteName = "SPEvent02";

        // 특수 이벤트
        if (Config.Special_Event == 3 && _index == 4)
            this._sprBackground.spriteName = "SPEvent03";

        // 특수 이벤트
        if (Config.Special_Event == 4 && _index == 4)
            this._sprBackground.spriteName = "SPEvent04";

        // 특수 이벤트
        if (Config.Special_Event == 5 && _index == 4)
            this._sprBackground.spriteName = "SPEvent05";
    }

    // 깃발 이미지 설정
    void setFlag()
    {
        // The flag is hidden for idx below 4 and for a type below 1, and during any special event
        // it is also hidden for city id 4. For example, type 2 gives areaplag02.
        if (this._data.idx < 4 || this._type < 1)
        {
            this._sprFlag.gameObject.SetActive(false);
        }
        else
        {
            if (Config.Special_Event > 0)
            {
                if (_index == 4)
                {
                    this._sprFlag.gameObject.SetActive(false);
                    return;
                }
            }

            this._sprFlag.gameObject.SetActive(true);
            this._sprFlag.spriteName = "areaplag0" + this._type;
        }
    }

    void setMoveAnimation()
    {
		// The city the player's colony is currently in supplies the six move targets compared
		// below.
		VoGdColonyCity move = GameDataManager.GetInstance().GetColonyCity(this._uData.EColonyCityID);
		if (move == null) 
		{
			GoMoveAnimataion.SetActive(false);
            GoMoveAnimataion2.SetActive(false);
			return;
		}

		if(_data.idx == 4) // 중앙은 셋팅 안함
		{
			GoMoveAnimataion.SetActive(false);
            GoMoveAnimataion2.SetActive(false);
		}
        //강조 이동박스가 지정된 위치에서만 출력됨
        else if (move.MoveCity1 == _data.idx || move.MoveCity2 == _data.idx || move.MoveCity3 == _data.idx ||
			move.MoveCity4 == _data.idx || move.MoveCity5 == _data.idx || move.MoveCity6 == _data.idx)
        {

            // Cities of the player's own country, or with type 0, get the first animation, and
            // other countries' cities get the second, so at most one of the two is active.
            if (this._type == UserDataManager.GetInstance().Player.GetEcountryTypeID() || this._type == 0)
            {
                GoMoveAnimataion.SetActive(true);
                GoMoveAnimataion2.SetActive(false);
            }
            else
            { 
                GoMoveAnimataion.SetActive(false);
                GoMoveAnimataion2.SetActive(true);
            }
        }
		else
		{
			GoMoveAnimataion.SetActive(false);
            GoMoveAnimataion2.SetActive(false);
		}
	}
}
