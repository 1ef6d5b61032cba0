/*
 * Shows a ten-row fame ranking for one of three colonies and lets the player claim their ranking
 * reward. Start builds the label grid and three colony tabs, then requests the ranking for the
 * player's own colony type ID. RankingInit, subscribed to the dispatcher in Awake, fills the grid
 * from Player.GetFameRanking() and sets the player's rank, award text and claim button. Tab clicks
 * re-request the ranking for another colony, and the reward button requests the payout. GetEnd
 * hides the button when the requital event fires.
 */
using UnityEngine;
using System.Collections.Generic;
using EventDispatcher;
using Model.GameData.vo;
using Model.UserData.vo;

public class FameRankingTap : MonoBehaviour {

  /// <summary>
  /// Ten rows by four columns, indexed [row][column]: 0 is the name, 1 the level, 2 the points and
  /// 3 the rank.
  /// </summary>
  private UILabel[][] _slotLbl;
  private GameObject _getBtn;

  private GameObject[] _tabBtn;
  private int _startCol;

  private UILabel _myRank;    //내 랭킹
  private UILabel _awardTitle; //이번 결과
  private UILabel _awardText;  //내 보상
  
  /// <summary>
  /// Subscribing in Awake, before Start, means RankingInit is attached before tabInit sends the
  /// first request. OnDestroy removes both handlers.
  /// </summary>
  void Awake() {
    EventDispatcher.BattleEventDispatcher.GetInstance().OnShowFameRankingEvent += RankingInit;
    EventDispatcher.BattleEventDispatcher.GetInstance().OnShowFameRequitalEvent += GetEnd;
  }
  // Use this for initialization
  void Start () {
    labelInit();
    tabInit();
  }
  
  private void labelInit()
  {
    // Each child label gets the localized text keyed by its own object name. The tab prefabs are
    // created later in tabInit, so this pass does not reach them and their text is set there.
    foreach ( UILabel child in transform.GetComponentsInChildren<UILabel>() )
    {
      child.text = GameDataManager.GetInstance().GetLang(child.name);
    }
    
    _getBtn = transform.Find("Tap2/GetawardBtn").gameObject;
    UIEventListener.Get(_getBtn).onClick += OnClickEvent;
    
    _myRank     = transform.Find("Tap2/LabelSystem/lb_UI_SETTLEMENT_FAME_RANKING_MYRANKING3").GetComponent<UILabel>();
    _awardTitle = transform.Find("Tap2/LabelSystem/UI_SETTLEMENT_FAME_RANKING_MYAWARD").GetComponent<UILabel>();
    _awardText  = transform.Find("Tap2/LabelSystem/lb_UI_SETTLEMENT_FAME_RANKING_MYAWARD1").GetComponent<UILabel>();
    
    // The title label was localized by the loop above, but it stays blank until RankingInit finds
    // the player in the list.
    _awardTitle.text = string.Empty;
    
    _slotLbl = new UILabel[10][];
    for(int i=0; i<_slotLbl.Length; i++)
    {
      _slotLbl[i] = new UILabel[4];
      for(int j=0; j<_slotLbl[i].Length; j++)
      {
        if(j == 0)
        {
          _slotLbl[i][j] = transform.Find("Tap1/RankingPanel/Slot/Ranker" + i + "/UserName").GetComponent<UILabel>();
        }
        if(j == 1)
        {
          _slotLbl[i][j] = transform.Find("Tap1/RankingPanel/Slot/Ranker" + i + "/UserLevel").GetComponent<UILabel>();
        }
        if(j == 2)
        {
          _slotLbl[i][j] = transform.Find("Tap1/RankingPanel/Slot/Ranker" + i + "/UserPoint").GetComponent<UILabel>();
        }
        if(j == 3)
        {
          _slotLbl[i][j] = transform.Find("Tap1/RankingPanel/Slot/Ranker" + i + "/UserRank").GetComponent<UILabel>();
        }
      }
    }
  }

  private void tabInit()
  {
    // The player's colony type ID, expected to be 1, 2 or 3, picks the tab that starts checked.
    // Any other value leaves all three tabs unchecked.
    _startCol = UserDataManager.GetInstance().Player.GetEcountryTypeID();
    
    _tabBtn    = new GameObject[3];
    
    _tabBtn[0] = (GameObject)Instantiate(Resources.Load("Prefabs/Colony/BRUTUS"));
    _tabBtn[0].transform.parent        = transform.Find("Tap1/Button");
    _tabBtn[0].transform.localScale    = new Vector3(1f, 1f, 1f);       
    // The tabs sit 200 units apart on one row, at x = -357, -157 and 43.
    _tabBtn[0].transform.localPosition = new Vector3(-357f, 184f, 0f);
     
    _tabBtn[1] = (GameObject)Instantiate(Resources.Load("Prefabs/Colony/JULIUS"));
    _tabBtn[1].transform.parent        = transform.Find("Tap1/Button");
    _tabBtn[1].transform.localScale    = new Vector3(1f, 1f, 1f);       
    _tabBtn[1].transform.localPosition = new Vector3(-157f, 184f, 0f);
       
    _tabBtn[2] = (GameObject)Instantiate(Resources.Load("Prefabs/Colony/SCIPIO"));
    _tabBtn[2].transform.parent        = transform.Find("Tap1/Button");
    _tabBtn[2].transform.localScale    = new Vector3(1f, 1f, 1f);       
    _tabBtn[2].transform.localPosition = new Vector3(43f, 184f, 0f);
    
    // Giving all three checkboxes the same radioButtonRoot makes them one radio group, so checking
    // one tab unchecks the others.
    _tabBtn[0].GetComponent<UICheckbox>().radioButtonRoot = _tabBtn[0].transform.parent;    
    _tabBtn[1].GetComponent<UICheckbox>().radioButtonRoot = _tabBtn[1].transform.parent;    
    _tabBtn[2].GetComponent<UICheckbox>().radioButtonRoot = _tabBtn[2].transform.parent;
    
    _tabBtn[0].GetComponent<UICheckbox>().startsChecked = (_startCol == 1 ? true : false);    
    _tabBtn[1].GetComponent<UICheckbox>().startsChecked = (_startCol == 2 ? true : false);    
    _tabBtn[2].GetComponent<UICheckbox>().startsChecked = (_startCol == 3 ? true : false);
    
    UIEventListener.Get(_tabBtn[0]).onClick += OnClickEvent;
    UIEventListener.Get(_tabBtn[1]).onClick += OnClickEvent;
    UIEventListener.Get(_tabBtn[2]).onClick += OnClickEvent;
    
    _tabBtn[0].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_BRUTUS");
    _tabBtn[1].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_JULIUS");
    _tabBtn[2].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_RANKING_SCIPIO");
    
    SMSendManager.GetInstance().RequestFameRanking(UserDataManager.GetInstance().Player.GetEcountryTypeID());
  }
  
  public void RankingInit(int famepoint)
  {
    List<VoUdColonyRanking> list = UserDataManager.GetInstance().Player.GetFameRanking();
    // Zero means the player was not found among the shown rows. Otherwise it holds the 1-based row
    // position.
    int rank = 0;
    for(int i=0; i<10; i++)
    {
      // Rows past the end of the list are blanked, so a shorter result does not leave stale
      // entries from a colony viewed earlier.
      if(i < list.Count)
      {
        _slotLbl[i][0].text = list[i].NickName;
        _slotLbl[i][1].text = list[i].Level.ToString();
        _slotLbl[i][2].text = Util.CommonUtil.GetInstance().ConvNumToStr(list[i].ColonyPoint);
        _slotLbl[i][3].text = list[i].Ranking.ToString();
        
        // Only the first ten entries are searched. The rank is the row position, not
        // list[i].Ranking. For example, a match at list[3] gives rank 4. If several rows match,
        // the last one wins.
        if(UserDataManager.GetInstance().Player.GetOwnerPlayerID() == list[i].OwnerPlayerID)
        {
          rank = i + 1;
        }
      }
      else
      {
        _slotLbl[i][0].text = string.Empty;
        _slotLbl[i][1].text = string.Empty;
        _slotLbl[i][2].text = string.Empty;
        _slotLbl[i][3].text = string.Empty;
      }
    } 
    
    if(rank > 0)
    {
      _myRank.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_FAME_RANKING_MYRANKING1").Replace("{1}", rank.ToString()).Replace("{2}", famepoint.ToString());
      _awardTitle.text = GameDataManager.GetInstance().GetLang(_awardTitle.name);
      VoGdFameRanking award = GameDataManager.GetInstance().GetPlayer().getFameRankingAward( rank );

      // When Update_Colosseum is on, players below level 70 see the experience-book reward and
      // players at 70 or above see colosseum points. When it is off, everyone sees the
      // experience-book text. Coin and food fill {2} and {3} in both cases.
      if ( Config.Update_Colosseum ){
        if ( UserDataManager.GetInstance().Player.GetLevel() < 70 ){
          _awardText.text   = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_FAME_RANKING_MYAWARD2_GL")
                    .Replace("{1}", award.ExpBook.ToString()).Replace("{2}", award.Coin.ToString()).Replace("{3}", award.Food.ToString());
        } else {
          _awardText.text   = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_FAME_RANKING_MYAWARD1_GL")
                    .Replace("{1}", award.ColoPoint.ToString()).Replace("{2}", award.Coin.ToString()).Replace("{3}", award.Food.ToString());
        }
      }
      else {
        _awardText.text   = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_FAME_RANKING_MYAWARD2_GL")
                  .Replace("{1}", award.ExpBook.ToString()).Replace("{2}", award.Coin.ToString()).Replace("{3}", award.Food.ToString());
      }
    }
    else
    {
      _myRank.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_FAME_RANKING_MYRANKING2").Replace("{1}", famepoint.ToString());
      _awardTitle.text = string.Empty;
      _awardText.text  = string.Empty;
    }
    
    // The button shows only in season ID 4, for a ranked player whose row is not yet marked as
    // received. The rank > 0 check runs first, so list[rank - 1] is never indexed at -1.
    if(UserDataManager.GetInstance().Player.GetESeasonID() == 4 && rank > 0 &&
      !list[rank - 1].IsReceiveRequital )
    {
      _getBtn.SetActive(true);
    }
    else
    {
      _getBtn.SetActive(false);
    }
  }  
  
  private void OnClickEvent(GameObject go)
  {
    EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
  
    // Unity's Instantiate appends "(Clone)" to object names, so tabs are matched by their prefab
    // name plus that suffix. The reward button is matched by its scene name.
    if(go.name == "BRUTUS(Clone)")
    {
      _startCol = 1;
      SMSendManager.GetInstance().RequestFameRanking(_startCol);
    }
    else if(go.name == "JULIUS(Clone)")
    {
      _startCol = 2;
      SMSendManager.GetInstance().RequestFameRanking(_startCol);
    }
    else if(go.name == "SCIPIO(Clone)")
    {
      _startCol = 3;
      SMSendManager.GetInstance().RequestFameRanking(_startCol);
    }
    else if(go.name == "GetawardBtn")
    {
      SMSendManager.GetInstance().RequestFameRankingRequital();
    }
  }

  public void GetEnd()
  {
    _getBtn.SetActive(false);
  }

  void OnDisable() 
  {
    // Disabling the panel destroys it. A fresh instance goes through Awake and Start again, which
    // rebuilds the tabs and re-requests the ranking.
    Destroy(this.gameObject);
  }
  
  void OnDestroy()
  {
    // Removing the handlers keeps the dispatcher from calling RankingInit or GetEnd on a destroyed
    // component, whose labels would no longer exist.
    EventDispatcher.BattleEventDispatcher.GetInstance().OnShowFameRankingEvent -= RankingInit;
    EventDispatcher.BattleEventDispatcher.GetInstance().OnShowFameRequitalEvent -= GetEnd;
    
    UIEventListener.Get(_getBtn).onClick -= OnClickEvent;
    UIEventListener.Get(_tabBtn[0]).onClick -= OnClickEvent;
    UIEventListener.Get(_tabBtn[1]).onClick -= OnClickEvent;
    UIEventListener.Get(_tabBtn[2]).onClick -= OnClickEvent;
    
    _slotLbl = null;
    _getBtn = null;
    _tabBtn = null;
    _myRank = null;
    _awardTitle = null;
    _awardText = null;
  }
}
