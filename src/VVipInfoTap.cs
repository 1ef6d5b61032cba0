/*
 * Shows the player's VIP progress: cumulative gold, gold still needed for the next level, and a
 * horizontally scrolled row of ten cards describing each level. Awake loads texts and either draws
 * at once or asks the server for the cumulative total and draws when ScSumPointEvent arrives.
 * InitLabel builds the cards and scrolls the panel to the player's level. Start hides arrows at
 * the ends and runs an endless coroutine that bounces the arrows and keeps their visibility in
 * step with the scroll target.
 */
using UnityEngine;
using System;
using System.Collections;
using EventDispatcher;
using Util;
public class VVipInfoTap : MonoBehaviour
{
	private UILabel[] _lbs;
	private UIImageButton _imgBtn;
	private string _strUI_VIP_GOLDCOUNT;
	private string _strUI_VIP_NEED;
	private string _strUI_VIP_NEED1;
	private string _strUI_VIP_VIPMSG;
	private GameObject[] vipInfo;
	
	private Transform _backIcon;
	private Transform _nextIcon;
	
	void Awake()
	{
		_strUI_VIP_GOLDCOUNT = GameDataManager.GetInstance().GetLang("UI_VIP_GOLDCOUNT");
		_strUI_VIP_NEED = GameDataManager.GetInstance().GetLang("UI_VIP_NEED");
		_strUI_VIP_NEED1 = GameDataManager.GetInstance().GetLang("UI_VIP_NEED1");
		_strUI_VIP_VIPMSG = GameDataManager.GetInstance().GetLang("UI_VIP_VIPMSG");

		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_imgBtn = gameObject.GetComponentInChildren<UIImageButton>();
		
		GameDataManager.GetInstance().SetLang(_lbs);
		
		UIEventListener.Get(_imgBtn.gameObject).onClick += OnClickEvent;

		NetworkEventDispatcher.GetInstance().ScSumPointEvent += OnScSumPointEvent;

		// -1 marks a total not yet received; the reply's ScSumPointEvent then calls InitLabel.
		if(UserDataManager.GetInstance().Player.GetSumPoint() == -1)
		{
			SMSendManager.GetInstance().SendPlayer.CsSumPoint();
		}
		else
		{
			InitLabel();
		}
	}
	
	void InitLabel()
	{
		int id = UserDataManager.GetInstance().Player.GetEVIPID();  // vip등급
		
		// 누적 골드
		string needGoldValue = CommonUtil.GetInstance().ConvNumToStr((int)UserDataManager.GetInstance().Player.GetSumPoint());
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_VIP_GOLDCOUNT").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_VIP_GOLDCOUNT, needGoldValue);

		VoGdVIP nextLevelData = null;
		// Below level 10 the label shows the remaining gold. For example, NeedGold 5000 for the
		// next level and a total of 3200 gives 1800. At level 10 or above, a fixed text is shown
		// instead.
		if(id < 10) {
			// 레벨별 골드
			nextLevelData = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID() + 1);
			string needGold = CommonUtil.GetInstance().ConvNumToStr((int)(nextLevelData.NeedGold - UserDataManager.GetInstance().Player.GetSumPoint()));
			CommonUtil.GetInstance().GetLabel(_lbs,"UI_VIP_NEED_2").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_VIP_NEED, needGold, nextLevelData.Level.ToString());
		} else {
			CommonUtil.GetInstance().GetLabel(_lbs,"UI_VIP_NEED_2").text = _strUI_VIP_NEED1;
		}

		// 스크롤
		transform.Find("LabelSystem/Panel").gameObject.AddComponent<UICenterOnChild>().AddCenter = new Vector2(-270, 0f);
		vipInfo = new GameObject[10];
		for(int i=0;i<vipInfo.Length;i++)
		{
			vipInfo[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/VipInfo"));
			vipInfo[i].transform.parent = transform.Find("LabelSystem/Panel");
			vipInfo[i].transform.localScale = new Vector3(1f, 1f, 1f);
			vipInfo[i].transform.localPosition = new Vector3(0f, 0f, 0f);
			// Cards are named VipInfo01 to VipInfo10 by two-digit formatting, and card i describes
			// level i + 1.
			vipInfo[i].name = "VipInfo"+string.Format("{0:D2}",i+1);
			vipInfo[i].transform.Find("VIPInfoLabel").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("VIPInfoLabel").Replace("{1}",(i+1).ToString());
			vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_1");
			// The five level texts are joined with newlines, and each line after the first starts
			// with the NGUI colour tag [ffd200].
			vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text += "[ffd200]\n" + GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_2");
			vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text += "[ffd200]\n" + GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_3");
			vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text += "[ffd200]\n" + GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_4");
			vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text += "[ffd200]\n" + GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_5");
			// Without the Colosseum update, levels 3, 5 and 7 use the _GL texts instead, and level
			// 5 gets only four lines.
			if(!Config.Update_Colosseum) {
				if(i == 2 || i == 4 || i == 6) {
					vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_1_GL");
					vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text += "[ffd200]\n" + GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_2_GL");
					vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text += "[ffd200]\n" + GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_3_GL");
					vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text += "[ffd200]\n" + GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_4_GL");
					if(i != 4) {
						vipInfo[i].transform.Find("lb_UI_VIP_LVL1_1").GetComponent<UILabel>().text += "[ffd200]\n" + GameDataManager.GetInstance().GetLang("UI_VIP_LVL"+(i+1)+"_5_GL");
					}
				}
			}

			// The grid repositions its children once the last card is attached.
			if(i+1 == vipInfo.Length) {
				vipInfo[i].transform.parent.GetComponent<UIGrid>().repositionNow = true;
			}
		}
		Transform panel = transform.Find("LabelSystem/Panel");
		// The level is clamped to 0..9. The panel moves 600 units left per step while its clip
		// range moves the same amount right, so the clip window stays in place over the shifted
		// content. Level 3 gives an offset of 1800.
		int id2 = (id > 9) ? 9 : ((id < 0) ? 0 : id);
		panel.localPosition = new Vector3(panel.localPosition.x - id2*600, panel.localPosition.y, panel.localPosition.z);
		panel.GetComponent<UIPanel>().clipRange = new Vector4(panel.GetComponent<UIPanel>().clipRange.x + id2*600, panel.GetComponent<UIPanel>().clipRange.y, panel.GetComponent<UIPanel>().clipRange.z, panel.GetComponent<UIPanel>().clipRange.w);
		
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_VIP_VIPMSG").text = CommonUtil.GetInstance().ConvTagMsg(_strUI_VIP_VIPMSG, id.ToString());
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_VIP_level").text = UserDataManager.GetInstance().Player.GetEVIPID().ToString();
	}
	
	void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2, false);
		
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36); // vip정보 팝업 36
	}

	void Start()
	{
		GameObject obj = GameObject.Find("VCoin/tutoani04(Clone)");
		if(obj){
			Destroy(obj);
			UIEventDispatcher.GetInstance().OpenTutoPopClickAction(3000); // 튜토리얼 - vip 상세보기 클릭
		}

		_backIcon = transform.Find("TapBackGround/BackIcon");
		_nextIcon = transform.Find("TapBackGround/NextIcon");
		// Arrows start hidden at the ends: there is no back arrow below level 1 and no next arrow
		// above level 8.
		if(UserDataManager.GetInstance().Player.GetEVIPID() < 1) {
			_backIcon.GetComponent<UISprite>().alpha = 0f;
		}
		if(UserDataManager.GetInstance().Player.GetEVIPID() > 8) {
			_nextIcon.GetComponent<UISprite>().alpha = 0f;
		}
		StartCoroutine(infoAni());
	}
	
	/// <summary>
	/// Each pass tweens both arrows 10 units outward and then back over 0.8 seconds, checking the
	/// scroll edge every 0.2 seconds. It then starts a new pass of itself, so it keeps running
	/// while the object lives.
	/// </summary>
	IEnumerator infoAni()
	{
		sideChk();
		TweenPosition.Begin(_backIcon.gameObject, 0.4f, new Vector3(-147f, -92f, 0f));
		TweenPosition.Begin(_nextIcon.gameObject, 0.4f, new Vector3(448f, -92f, 0f));
		yield return new WaitForSeconds(0.2f);
		sideChk();
		yield return new WaitForSeconds(0.2f);
		sideChk();
		TweenPosition.Begin(_backIcon.gameObject, 0.4f, new Vector3(-137f, -92f, 0f));
		TweenPosition.Begin(_nextIcon.gameObject, 0.4f, new Vector3(438f, -92f, 0f));
		yield return new WaitForSeconds(0.2f);
		sideChk();
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(infoAni());
	}
	
	void sideChk()
	{
		// Nothing changes until a SpringPanel is on the panel.
		if(transform.Find("LabelSystem/Panel").GetComponent<SpringPanel>()) {
			// A target right of 0 hides the back arrow, and one left of -5000 hides the next
			// arrow. Only between those limits are both shown again, so at an edge the other arrow
			// keeps its current alpha.
			if(transform.Find("LabelSystem/Panel").GetComponent<SpringPanel>().target.x > 0f) {
				_backIcon.GetComponent<UISprite>().alpha = 0f;
			} else if(transform.Find("LabelSystem/Panel").GetComponent<SpringPanel>().target.x < -5000f) {
				_nextIcon.GetComponent<UISprite>().alpha = 0f;
			} else {
				_backIcon.GetComponent<UISprite>().alpha = 1f;
				_nextIcon.GetComponent<UISprite>().alpha = 1f;
			}
		}
	}

	void OnScSumPointEvent()
	{
		InitLabel();
	}

	void OnDisable()
	{
		// Disabling the tab destroys it, and OnDestroy then removes the handlers.
		Destroy(this.gameObject);
	}
	
	void OnDestroy()
	{
		// Unsubscribing stops a late ScSumPointEvent from calling InitLabel on a destroyed object.
		NetworkEventDispatcher.GetInstance().ScSumPointEvent -= OnScSumPointEvent;

		UIEventListener.Get(_imgBtn.gameObject).onClick -= OnClickEvent;
		
		_lbs = null;
		_imgBtn = null;
	}
}
