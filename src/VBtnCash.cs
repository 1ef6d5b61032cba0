/*
 * Fills one purchase button for a cash point package. InitButton shows the point amount and the
 * price with a dollar sign. When a point event is running and the package has a positive rate, it
 * also shows an event banner and the bonus points.
 */
using UnityEngine;
using Model.UserData.vo;
using Model.UserData;
using Model.GameData.vo;
using Util;

public class VBtnCash : MonoBehaviour {

	UILabel[] _lbs;
	public GameObject _goEvent;

	public VoGdPoint PointData;

    string _strUI_REWARD_0014_TYPE;

    void Awake()
	{
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
        _goEvent = this.transform.Find("Eventlip").gameObject;
        _goEvent.SetActive(false);
        _strUI_REWARD_0014_TYPE = GameDataManager.GetInstance().GetLang("UI_REWARD_0014_TYPE");
	}

	public void InitButton(VoGdPoint data)
	{
		PointData = data;

		CommonUtil.GetInstance().GetLabel(_lbs, "lb_bouns").text = CommonUtil.GetInstance().ConvNumToStr1(PointData.point);
        // Packages of 600 points or more switch the icon to the chashlv2 sprite.
        if (PointData.point >= 600)
        {
            this.transform.Find("Sprite (chashlv1)").GetComponent<UISprite>().spriteName = "chashlv2";
        }
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_price").text = "$" + PointData.price_en;

        int addpoint = 0;
        if (GameDataManager.GetInstance().PointEventData.IsEvent == 1 && PointData.rate > 0)
        {
            _goEvent.SetActive(true);
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_eventrate").text = "Event!! " + PointData.rate + "%";
            // The bonus is the points times the rate percent, cut down to an int; for example,
            // 1000 points at 15% adds 150. The gold label then shows the total of 1150, or just
            // the plain points when no event applies.
            addpoint = (int)(PointData.point * (PointData.rate/100f));
            UILabel lbBouns = CommonUtil.GetInstance().GetLabel(_lbs, "lb_bouns");
            lbBouns.text = lbBouns.text + "\n+" + CommonUtil.GetInstance().ConvNumToStr1(addpoint) + "(Event)";
        }

        CommonUtil.GetInstance().GetLabel(_lbs, "lb_gold").text = (PointData.point + addpoint) + _strUI_REWARD_0014_TYPE;
	}

    // Use this for initialization
    void Start()
    {	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
		_lbs = null;
		_goEvent = null;
		PointData = null;
	}
}
