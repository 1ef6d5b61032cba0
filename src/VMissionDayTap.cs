/*
 * Drives a daily-quest tab with three panes: a group list, a list of quests for the chosen group,
 * and a detail pane with rewards and a claim button. questStart caches scene objects, then
 * questGet groups the user's daily quests, and questInit, groupTap, questTap and detailTap each
 * build their pane and call the next. The shared field qoTemp carries the selected group's quests
 * from questTap to detailTap, and activeBtn1 and activeBtn2 record the current group and quest.
 * OnClickEvent tells buttons apart by their generated name prefixes, and rebuilds the quest pane
 * or detail pane, or sends the reward claim.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Util;

public class VMissionDayTap : MonoBehaviour
{   		
	GameObject groupPanel, questPanel;
	UIGrid groupGrid, questGrid;
	/// <summary>
	/// The user's daily quest list as read in questGet.
	/// </summary>
	List<VoUdDailyQuestObjet> qo;
	/// <summary>
	/// qoGroup maps group ID to a SortedList of that group's quests keyed by idx. qoTemp is scratch
	/// space in questGet, and after questTap it holds the selected group's list that detailTap
	/// indexes into.
	/// </summary>
	SortedList qoGroup, qoTemp;
	/// <summary>
	/// Indexes of the selected group and quest, and the idx of the quest whose reward the claim
	/// button requests.
	/// </summary>
	int activeBtn1, activeBtn2, requestId;
	/// <summary>
	/// One flag per group: true when at least one quest in it has reached its target count.
	/// </summary>
	bool[] compChk;
	/// <summary>
	/// Labels under Tap3, looked up by name to fill the detail pane.
	/// </summary>
	UILabel[] qdLbl;
	/// <summary>
	/// Group and quest buttons created from prefabs, kept so they can be destroyed and
	/// unsubscribed.
	/// </summary>
	GameObject[] gBtn, qBtn;
	GameObject utb;
	
	void Awake()
	{
		UILabel[] lb = GetComponentsInChildren<UILabel>();
		
		CommonUtil.GetInstance().GetLabel(lb, "UI_TASK_EXPLAIN").text		= GameDataManager.GetInstance().GetLang("UI_TASK_EXPLAIN");
		CommonUtil.GetInstance().GetLabel(lb, "UI_TASK_RAWARD").text		= GameDataManager.GetInstance().GetLang("UI_TASK_RAWARD");
		CommonUtil.GetInstance().GetLabel(lb, "UI_TASK_SCHEDULE").text		= GameDataManager.GetInstance().GetLang("UI_TASK_SCHEDULE");		
	}
	
	/// <summary>
	/// Rebuilds every pane from current user data. gBtn and qBtn must already be set by an earlier
	/// build, since both are iterated directly.
	/// </summary>
	public void tabInit()
	{	
		foreach( GameObject t in gBtn )
		{
			Destroy(t);
		}
		
		foreach( GameObject t in qBtn )
		{
			Destroy(t);
		}
		
		questStart();
	}
	
	
	public void questStart()
	{
		// The scene paths assume the tab was instantiated under its default "(Clone)" name.
		groupPanel = GameObject.Find("MissionDayTap(Clone)/Tap1/ScrollPanel");
		
		groupGrid = groupPanel.GetComponentInChildren<UIGrid>();
		
		qdLbl = GameObject.Find("MissionDayTap(Clone)/Tap3").GetComponentsInChildren<UILabel>();
		
		questGet();
	}
	
	/// <summary>
	/// Groups quests in two levels, by group ID and then by idx. Both levels are SortedLists, so
	/// group and quest order follows the keys, not the source list order.
	/// </summary>
	void questGet()
	{
		qo = UserDataManager.GetInstance().Quest._dailyQuest.ListQuest;
		
		qoGroup = new SortedList();
		qoTemp = new SortedList();
		
		foreach (VoUdDailyQuestObjet q in qo )
		{
			// Quests in the hidden group are left out, so they never get a button.
			if(q.eobj.EQuestGroupID == GameDataManager.GetInstance().UnvisibleQuestGroupId)
			{
				continue;
			}
			else if( qoGroup.ContainsKey(q.eobj.EQuestGroupID) )
			{				
				// An existing group is copied into qoTemp, extended and re-added as a clone.
				// Without the clone every group would share the same qoTemp instance. A duplicate
				// idx within one group makes SortedList.Add throw.
				qoTemp.Clear();
				
				for( int i = 0; i < (qoGroup[q.eobj.EQuestGroupID] as SortedList).Count; i++  )
				{
					qoTemp.Add( (qoGroup[q.eobj.EQuestGroupID] as SortedList).GetKey(i), (qoGroup[q.eobj.EQuestGroupID] as SortedList).GetByIndex(i) );
				}
								
				qoTemp.Add( q.eobj.idx, q );
				
				qoGroup.Remove(q.eobj.EQuestGroupID);
				
				qoGroup.Add( q.eobj.EQuestGroupID, qoTemp.Clone() as SortedList );
			}
			else
			{				
				qoTemp.Clear();
				
				qoTemp.Add( q.eobj.idx, q );
				
				qoGroup.Add( q.eobj.EQuestGroupID, qoTemp.Clone() as SortedList ); 
			}
		}
		
		if(qoGroup.Count > 0)
		{
			questInit();
		}
		else
		{
			emptyQuest();
		}
	}
	
	/// <summary>
	/// Marks which groups have a finished quest and selects the first such group, falling back to
	/// group 0. Example: groups 2 and 4 have finished quests, so activeBtn1 is 2.
	/// </summary>
	void questInit()
	{
		activeBtn1 = -1;
		compChk = new bool[qoGroup.Count];
		
		for( int i = 0; i < qoGroup.Count; i++ )
		{
			qoTemp = qoGroup.GetByIndex(i) as SortedList;
			
			compChk[i] = false;
			
			for( int j = 0; j < qoTemp.Count; j++ )
			{
				VoUdDailyQuestObjet _q = qoTemp.GetByIndex(j) as VoUdDailyQuestObjet;
				
				if(_q.count >= _q.eobj.TargetCount)
				{
					if(activeBtn1 == -1)
					{
						activeBtn1 = i;
					}
					if(!compChk[i])
					{
						compChk[i] = true;
					}
				}
			}
		}
		
		if(activeBtn1 == -1)
		{
			activeBtn1 = 0;
		}
		
		groupTap(activeBtn1);
	}
	
	void groupTap(int groupIdx)
	{		
		// Scrolls so the selected row stays visible once it is past the first six. Indexes 0 to 5
		// give posIdx 0, and index 6 gives 1. For index 8, posIdx is 3, which moves the panel to y
		// 240 and the clip center to -281.7, shifting the view by 80 per row.
		int posIdx = groupIdx - 6 < 0 ? 0 : groupIdx - 5;
		
		GameObject scrollPanel = GameObject.Find("MissionDayTap(Clone)/Tap1/ScrollPanel");
		
		scrollPanel.transform.localPosition = new Vector3( scrollPanel.transform.localPosition.x, 0 + ( posIdx * 80 ), scrollPanel.transform.localPosition.z);
		UIPanel panel = scrollPanel.GetComponent<UIPanel>();
		panel.clipRange = new Vector4( panel.clipRange.x, -41.7f - ( posIdx * 80 ) , panel.clipRange.z, panel.clipRange.w);
		
		gBtn = new GameObject[qoGroup.Count];
		
		for( int i = 0; i < qoGroup.Count; i++ )
		{
			gBtn[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/QusetGroupBtn"));
			gBtn[i].transform.parent = groupGrid.transform;
			gBtn[i].transform.localScale = new Vector3(1f, 1f, 1f);
			gBtn[i].transform.localPosition = new Vector3(0f, 0f, -2f);
			
			// Sharing one radio root makes group buttons mutually exclusive checkboxes.
			gBtn[i].GetComponent<UICheckbox>().radioButtonRoot	= groupPanel.transform;
			// OnClickEvent parses the index back out of this name after the 13-character prefix.
			gBtn[i].name = "QusetGroupBtn" + i.ToString();
	
			if( i == groupIdx)
			{				
				gBtn[i].GetComponent<UICheckbox>().startsChecked = true;
			}
			else
			{				
				gBtn[i].GetComponent<UICheckbox>().startsChecked = false;
			}
			
			// A group with a finished quest shows the exclamation icon, and the others show the
			// question icon.
			if(compChk[i])
			{				
				gBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "exclamation_icon";	
			}
			else
			{				
				gBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "question_icon";
			}
			
			// Pads the group ID to two digits for the language key. ID 7 gives "EVENT_0007_TITLE"
			// and ID 12 gives "EVENT_0012_TITLE". The unboxing cast needs the group keys to be
			// int.
			string tl = (int)qoGroup.GetKey(i) < 10 ? "0" + qoGroup.GetKey(i).ToString() : qoGroup.GetKey(i).ToString();
			
			gBtn[i].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("EVENT_00" + tl + "_TITLE");
			
			// Removing before adding keeps a single subscription if the same listener is reached
			// again.
			UIEventListener.Get(gBtn[i]).onClick -= OnClickEvent; 
			UIEventListener.Get(gBtn[i]).onClick += OnClickEvent; 
		}
		
		scrollPanel.GetComponentInChildren<UIGrid>().repositionNow = true;
		
		questTap(groupIdx);
	}
	
	/// <summary>
	/// Builds a fresh quest scroll panel under Tap2 for one group, and leaves that group's list in
	/// qoTemp for detailTap.
	/// </summary>
	void questTap(int groupIdx)
	{
		GameObject tap2 = GameObject.Find("MissionDayTap(Clone)/Tap2");
		
		questPanel = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/QusetScrollPanel"));
		questPanel.transform.parent = tap2.transform;
		questPanel.transform.localScale = new Vector3(1f, 1f, 1f);
		questPanel.transform.localPosition = new Vector3(0f, 0f, -2f);
		questGrid = questPanel.GetComponentInChildren<UIGrid>();
		
		activeBtn2 = 0;
		
		qoTemp = qoGroup.GetByIndex(groupIdx) as SortedList;
		
		for( int i = 0; i < qoTemp.Count; i++ )
		{
			// Selects the first finished quest in the group, or index 0 if none is finished.
			if((qoTemp.GetByIndex(i) as VoUdDailyQuestObjet).count >= (qoTemp.GetByIndex(i) as VoUdDailyQuestObjet).eobj.TargetCount && activeBtn2 == 0)
			{
				activeBtn2 = i;
				break;
			}
		}
		
		// Same scroll rule as groupTap, applied to the quest list.
		int posIdx2 = activeBtn2 - 6 < 0 ? 0 : activeBtn2 - 5;
		
		questPanel.transform.localPosition = new Vector3( questPanel.transform.localPosition.x, 0 + ( posIdx2 * 80 ), questPanel.transform.localPosition.z);
		UIPanel panel2 = questPanel.GetComponent<UIPanel>();
		panel2.clipRange = new Vector4( panel2.clipRange.x, -41.7f - ( posIdx2 * 80 ) , panel2.clipRange.z, panel2.clipRange.w);
		
		qBtn = new GameObject[qoTemp.Count];
		
		for( int i = 0; i < qoTemp.Count; i++ )
		{
			qBtn[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/QusetBtn"));
			qBtn[i].transform.parent = questGrid.transform;
			qBtn[i].transform.localScale = new Vector3(1f, 1f, 1f);
			qBtn[i].transform.localPosition = new Vector3(0f, 0f, -2f);
			
			qBtn[i].GetComponent<UICheckbox>().radioButtonRoot	= questPanel.transform;
			// The 8-character prefix "QusetBtn" is stripped in OnClickEvent to recover i.
			qBtn[i].name = "QusetBtn" + i.ToString();
			
			if( i == activeBtn2)
			{						
				qBtn[i].GetComponent<UICheckbox>().startsChecked = true;
			}
			else
			{				
				qBtn[i].GetComponent<UICheckbox>().startsChecked = false;
			}
			
			if((qoTemp.GetByIndex(i) as VoUdDailyQuestObjet).count >= (qoTemp.GetByIndex(i) as VoUdDailyQuestObjet).eobj.TargetCount)
			{				
				qBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "exclamation_icon";
			}
			else
			{				
				qBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "question_icon";
			}
			
			qBtn[i].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang((qoTemp.GetByIndex(i) as VoUdDailyQuestObjet).eobj.Name);
			
			UIEventListener.Get(qBtn[i]).onClick -= OnClickEvent; 
			UIEventListener.Get(qBtn[i]).onClick += OnClickEvent; 
		}
		
		// Lays the grid out immediately, where groupTap only flags its grid for repositioning.
		questPanel.GetComponentInChildren<UIGrid>().Reposition();
		
		detailTap(activeBtn2);
	}
		
	/// <summary>
	/// Fills the detail pane for quest qaIdx of qoTemp, so it needs qoTemp to be the currently
	/// shown group's list.
	/// </summary>
	void detailTap(int qaIdx)
	{		
		VoUdDailyQuestObjet q = qoTemp.GetByIndex(qaIdx) as VoUdDailyQuestObjet;
		
		CommonUtil.GetInstance().GetLabel(qdLbl, "EVENT_0001_NAME").text = GameDataManager.GetInstance().GetLang(q.eobj.Name);
		CommonUtil.GetInstance().GetLabel(qdLbl, "EVENT_0001_DESP").text = GameDataManager.GetInstance().GetLang(q.eobj.Title);
		
		// The progress text is capped at the target. With a target of 5, a count of 3 shows "3/5"
		// with the NO text, and a count of 7 shows "5/5" with the YES text, both in the same
		// label.
		if(q.count >= q.eobj.TargetCount)
		{
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_STATUS_YES").text = GameDataManager.GetInstance().GetLang("UI_TASK_STATUS_YES").Replace("{1}", q.eobj.TargetCount + "/" + q.eobj.TargetCount);
		}
		else
		{
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_STATUS_YES").text = GameDataManager.GetInstance().GetLang("UI_TASK_STATUS_NO").Replace("{1}", q.count + "/" + q.eobj.TargetCount);
		}
		
		CommonUtil.GetInstance().GetLabel(qdLbl, "EVENT_0001_README").text = GameDataManager.GetInstance().GetLang(q.eobj.Desc);
		
		// Next free reward row. Each positive reward fills UI_TASK_1, UI_TASK_2 and so on in this
		// fixed order, so rows are packed without gaps.
		int qc = 1;
	
		
		if(q.eobj.Coin > 0)
		{
			// " [ffffff]" is an NGUI color tag that turns the amount that follows white.
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_TASK_MONEY") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.Coin);
			qc++;
		}
		
		if(q.eobj.ExploitPN > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0015_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.ExploitPN);
			qc++;
		}
		
		if(q.eobj.Food > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0017_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.Food);
			 qc++;
		}
		
		if(q.eobj.Fame > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text =  GameDataManager.GetInstance().GetLang("UI_REWARD_0016_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.Fame);
			 qc++;
		}
		
		if(q.eobj.Point > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0014_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.Point);
			 qc++;
		}
		
		if(q.eobj.MilitaryCommand > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0018_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.MilitaryCommand);
			 qc++;
		}
		
		if(q.eobj.Treasure > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0012_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.Treasure);
			 qc++;
		}
		
		if(q.eobj.Offering > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0025_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.Offering);
			 qc++;
		}
		
		if(q.eobj.HighOffering > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_ROLETTE2") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.HighOffering);
			 qc++;
		}
		
		if(q.eobj.Cart > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0022_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.Cart);
			 qc++;
		}
		
		if(q.eobj.Bugle > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0020_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.Bugle);
			 qc++;
		}
		
		if(q.eobj.Defence > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0021_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.Defence);
			 qc++;
		}
		
		if(q.eobj.ExpBook > 0)
		{			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0024_TYPE")  + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.ExpBook);
			 qc++;
		}
		
		if(q.eobj.VIPPoint > 0)
		{			
			// The VIP row formats its amount into a tagged message and closes the color with
			// "[-]".
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + qc ).text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_VIPPoint_Message1_GL"), " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(q.eobj.VIPPoint)+"[-]");
			 qc++;
		}
		
		UISprite reItemImage 	= GameObject.Find("MissionDayTap(Clone)/Tap3/Image/Quest_GetItemImage").GetComponent<UISprite>();
		UISprite reItemBox 		= GameObject.Find("MissionDayTap(Clone)/Tap3/Image/Sprite (FP_itemsel02)").GetComponent<UISprite>();
		
		// Item rewards show the item sprite and frame. Type IDs 1, 2 and 3 read normal, part and
		// treasure-box item data, and any other type leaves the name label and sprite as they
		// were.
		if(q.eobj.EItemID > 0)
		{
			reItemImage.alpha = 100;
			reItemBox.alpha = 100;
			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEM").text = GameDataManager.GetInstance().GetLang("UI_TASK_RAWARD_ITEM");
			
			if(q.eobj.EItemTypeID == 1)
			{				
				VoGdNormalItem _n = GameDataManager.GetInstance().GetNormalItemData(q.eobj.EItemID);			
							
				CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEMName").text = GameDataManager.GetInstance().GetLang(_n.Name) + (q.eobj.ItemCount > 0 ? " x" + q.eobj.ItemCount : string.Empty);
				reItemImage.spriteName = _n.ImageName;
			}
			else if(q.eobj.EItemTypeID == 2)
			{				
				VoGdPartsItem _p = GameDataManager.GetInstance().GetPartItemData(q.eobj.EItemID);
				
				CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEMName").text = GameDataManager.GetInstance().GetLang(_p.Name) + (q.eobj.ItemCount > 0 ? " x" + q.eobj.ItemCount : string.Empty);
				reItemImage.spriteName = _p.ImageName;
			}
			else if(q.eobj.EItemTypeID == 3)
			{				
				VoGdTreasureBoxItem _t = GameDataManager.GetInstance().GetTreasureBoxItemIData(q.eobj.EItemID);
				
				CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEMName").text = GameDataManager.GetInstance().GetLang(_t.Name) + (q.eobj.ItemCount > 0 ? " x" + q.eobj.ItemCount : string.Empty);
				reItemImage.spriteName = _t.ImageName;
			}
		}
		else
		{
			reItemImage.alpha = 0;
			reItemBox.alpha = 0;
			
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEM").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEMName").text = string.Empty;
		}
		
		// Clears the unused reward rows up to UI_TASK_8. Example: with only Coin and Food
		// positive, qc ends at 3 and rows 3 through 8 are emptied.
		for( int i = qc; i < 9; i++ )
		{	
			CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_" + i).text = string.Empty;				
		}
		
		utb = GameObject.Find("MissionDayTap(Clone)/Tap3/UI_TASK_BTN");
		
		// The claim button is shown and clickable only when the quest has reached its target.
		// requestId is set only then, so a claim always refers to a finished quest.
		if(q.count < q.eobj.TargetCount)
		{			
			utb.GetComponentInChildren<UISprite>().alpha = 0;
			utb.GetComponentInChildren<UILabel>().text = string.Empty;
			UIEventListener.Get(utb).onClick -= OnClickEvent; 
		}
		else
		{
			requestId = q.eobj.idx;
			
			utb.GetComponentInChildren<UISprite>().alpha = 100;
			utb.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_TASK_ACTION_3");
			UIEventListener.Get(utb).onClick -= OnClickEvent; 
			UIEventListener.Get(utb).onClick += OnClickEvent; 		
		}
	}
	
	/// <summary>
	/// Blanks the whole detail pane and hides the item images and claim button when there is no
	/// visible quest.
	/// </summary>
	void emptyQuest()
	{
		CommonUtil.GetInstance().GetLabel(qdLbl, "EVENT_0001_NAME").text			= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "EVENT_0001_DESP").text			= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_STATUS_YES").text			= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "EVENT_0001_README").text			= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_1").text					= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_2").text					= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_3").text					= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_4").text					= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_5").text					= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_6").text					= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_7").text					= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_8").text					= string.Empty;
			
		// Looks up relative to this object's transform, unlike the scene-wide path lookups used
		// elsewhere.
		transform.Find("Tap3/Image/Quest_GetItemImage").GetComponent<UISprite>().alpha				= 0;
		transform.Find("Tap3/Image/Sprite (FP_itemsel02)").GetComponent<UISprite>().alpha				= 0;
		
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEM").text		= string.Empty;
		CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEMName").text	= string.Empty;
		
		
		// This local shadows the utb field, so the field stays as it was and OnDestroy handles
		// only a button that detailTap stored.
		GameObject utb = GameObject.Find("MissionDayTap(Clone)/Tap3/UI_TASK_BTN");
	
		utb.GetComponentInChildren<UISprite>().alpha = 0;
		utb.GetComponentInChildren<UILabel>().text = string.Empty;
		UIEventListener.Get(utb).onClick -= OnClickEvent; 
	}
		
	void OnClickEvent(GameObject go)
	{	
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		
		// Dispatches on the name prefix given when each button was created. The claim button keeps
		// its scene name.
		if( go.name.IndexOf("QusetGroupBtn") == 0 )
		{
			 // Selecting the group already shown does nothing. A different group destroys the
			 // current quest buttons and panel and builds new ones for that group, which also
			 // refreshes the detail pane.
			 if(activeBtn1 != int.Parse(go.name.Substring(13)) )
			 {
			 	activeBtn1 = int.Parse(go.name.Substring(13));
			 
			 	foreach(GameObject qb in qBtn)
				{
					Destroy(qb);	
				}
				
				Destroy(questPanel);
			 	
				questTap(activeBtn1);
			 }
		}
		else if( go.name.IndexOf("QusetBtn") == 0 )
		{
			// Only a different quest refreshes the detail pane. qoTemp still holds the shown
			// group, so the parsed index matches it.
			if(activeBtn2 != int.Parse(go.name.Substring(8)) )
			 {
				activeBtn2 = int.Parse(go.name.Substring(8));			
				
				detailTap(activeBtn2);
			 }
		}
		else if( go.name.IndexOf("UI_TASK_BTN") == 0 )
		{
			// Sends the claim for the quest most recently shown as finished.
			SMSendManager.GetInstance().RequestDailyQuestRequital(requestId);
		}
		
	}
	
	/// <summary>
	/// Disabling the tab destroys it, so each opening needs a new instance.
	/// </summary>
	void OnDisable()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Detaches the click handler from every button this tab subscribed, then drops all references
	/// and resets the indexes.
	/// </summary>
	void OnDestroy()
	{
		if( gBtn != null && gBtn.Length > 0 )
		{
			for( int i = 0; i < gBtn.Length; i++ )
			{				
				UIEventListener.Get(gBtn[i]).onClick -= OnClickEvent;
			}
		}
		
		if( qBtn != null && qBtn.Length > 0 )
		{
			for( int i = 0; i < qBtn.Length; i++ )
			{				
				UIEventListener.Get(qBtn[i]).onClick -= OnClickEvent;
			}
		}
		
		if(utb)
		{
			UIEventListener.Get(utb).onClick -= OnClickEvent;
		}
		
		groupPanel = null;
		questPanel = null;
		groupGrid = null;
		questGrid = null;
		qo = null;
		qoGroup  = null;
		qoTemp  = null;
		activeBtn1  = 0;
		activeBtn2  = 0;
		requestId  = 0;
		compChk  = null;
		qdLbl  = null;
		gBtn  = null;
		qBtn  = null;
		utb = null;
	}
}
