/*
 * Shows the user's quests as three linked panes: quest groups under Tap1, the quests of the
 * selected group under Tap2, and the details and rewards of the selected quest under Tap3.
 * questStart finds the panes. questGet buckets the user's quest list by group id. questInit,
 * groupTap, questTap and detailTap then run as a chain, each one building its pane and passing a
 * selected index to the next. The chain shares qoGroup, qoTemp, the button arrays and the active
 * indices. OnClickEvent routes every click by the clicked object's name prefix, and the claim
 * button sends the selected quest's idx as a reward request.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Model.GameData.vo;
using Model.UserData.vo;

using Util;
using Model;

/// <summary>
/// Expects to sit on the instantiated "MissionTap(Clone)" popup, because the other panes are
/// located by absolute GameObject.Find paths under that name and by transform paths relative to
/// this object.
/// </summary>
public class VMissionTap : MonoBehaviour {
    private GameObject groupPanel;
    private GameObject questPanel;
    private UIGrid groupGrid;
    private UIGrid questGrid;
    private List<VoUdQuestObject> qo;
    /// <summary>
    /// Maps group id to a nested SortedList of quest idx to VoUdQuestObject; both levels iterate in
    /// ascending key order, so group button i always matches qoGroup.GetByIndex(i).
    /// </summary>
    private SortedList qoGroup;
    /// <summary>
    /// Scratch list while grouping, and afterwards the list of the currently shown group, whose
    /// positions match the qBtn indices.
    /// </summary>
    private SortedList qoTemp;
    /// <summary>
    /// Position (not id) of the selected group button; questInit uses -1 briefly as a "none found
    /// yet" marker.
    /// </summary>
    private int activeBtn1 = 0;
    /// <summary>
    /// Position of the selected quest inside qoTemp, not the quest's idx.
    /// </summary>
    private int activeBtn2 = 0;
    /// <summary>
    /// Quest idx sent by the claim button; only set when a completed quest is shown in detail.
    /// </summary>
    private int requestId;
    /// <summary>
    /// One flag per group, true when at least one of that group's quests is complete; drives the
    /// group icon.
    /// </summary>
    private bool[] compChk;
    /// <summary>
    /// All labels under Tap3, looked up by name through CommonUtil.GetLabel.
    /// </summary>
    private UILabel[] qdLbl;
    private GameObject[] gBtn;
    private GameObject[] qBtn;
    private GameObject utb;

    public void Awake() {
        // Each static heading label is named after its own language key, so the same string both
        // finds the label and fetches its text.
        UILabel[] qLbl = this.gameObject.GetComponentsInChildren<UILabel>();
        CommonUtil.GetInstance().GetLabel(qLbl, "UI_TASK_EXPLAIN").text = GameDataManager.GetInstance().GetLang("UI_TASK_EXPLAIN");
        CommonUtil.GetInstance().GetLabel(qLbl, "UI_TASK_RAWARD").text = GameDataManager.GetInstance().GetLang("UI_TASK_RAWARD");
        CommonUtil.GetInstance().GetLabel(qLbl, "UI_TASK_SCHEDULE").text = GameDataManager.GetInstance().GetLang("UI_TASK_SCHEDULE");
    }

    /// <summary>
    /// Requires gBtn and qBtn to be set already, that is, a previous questStart that found quests
    /// and built buttons; the foreach loops cannot iterate null arrays.
    /// </summary>
    public void tabInit() {
        foreach (GameObject go in gBtn) {
            UnityEngine.Object.Destroy(go);
        }

        foreach (GameObject go in qBtn) {
            UnityEngine.Object.Destroy(go);
        }

        this.questStart();
    }

    public void questStart() {
        this.groupPanel = GameObject.Find("MissionTap(Clone)/Tap1/ScrollPanel");
        this.groupGrid = this.groupPanel.GetComponentInChildren<UIGrid>();
        // qdLbl is captured before questGet so that both detailTap and emptyQuest can find their
        // labels.
        this.qdLbl = GameObject.Find("MissionTap(Clone)/Tap3").GetComponentsInChildren<UILabel>();
        this.questGet();
    }

    private void questGet() {
        // Takes the list by reference from the user data; grouping reads it but never changes it.
        this.qo = UserDataManager.GetInstance().Quest._quest._questList;
        this.qoGroup = new SortedList();
        this.qoTemp = new SortedList();

        foreach (VoUdQuestObject vo in this.qo) {
            // Quests of the group id that game data marks as hidden are left out entirely, so they
            // get no button.
            if (vo.eobj.EQuestGroupID == GameDataManager.GetInstance().UnvisibleQuestGroupId) {
                continue;
            }

            // A group already present is rebuilt: its entries are copied into qoTemp, the new
            // quest is added, and the old entry is swapped for the result. A quest idx repeated
            // within one group makes SortedList.Add throw.
            if (this.qoGroup.ContainsKey(vo.eobj.EQuestGroupID)) {
                this.qoTemp.Clear();

                for (int i = 0; i < (this.qoGroup[vo.eobj.EQuestGroupID] as SortedList).Count; i++) {
                    this.qoTemp.Add((this.qoGroup[vo.eobj.EQuestGroupID] as SortedList).GetKey(i), (this.qoGroup[vo.eobj.EQuestGroupID] as SortedList).GetByIndex(i));
                }

                this.qoTemp.Add(vo.eobj.idx, vo);
                this.qoGroup.Remove(vo.eobj.EQuestGroupID);
                // A clone is stored because qoTemp is cleared and reused on the next pass; storing
                // qoTemp itself would leave every group pointing at one shared list. The clone is
                // shallow, so the quest objects themselves are shared.
                this.qoGroup.Add(vo.eobj.EQuestGroupID, this.qoTemp.Clone() as SortedList);
            } else {
                this.qoTemp.Clear();
                this.qoTemp.Add(vo.eobj.idx, vo);
                this.qoGroup.Add(vo.eobj.EQuestGroupID, this.qoTemp.Clone() as SortedList);
            }
        }

        // With no visible quests at all, no buttons are built and the detail pane is blanked
        // instead.
        if (this.qoGroup.Count > 0) {
            this.questInit();
        } else {
            this.emptyQuest();
        }
    }

    /// <summary>
    /// Picks the starting group: the lowest-keyed group holding a completed quest, else position 0.
    /// Example: group keys 3, 5, 9 with only group 9 holding a completed quest gives activeBtn1 =
    /// 2.
    /// </summary>
    private void questInit() {
        this.activeBtn1 = -1;
        this.compChk = new bool[this.qoGroup.Count];

        for (int i = 0; i < this.qoGroup.Count; i++) {
            // Assigns the stored list itself rather than a copy; questTap reassigns qoTemp to the
            // selected group afterwards.
            this.qoTemp = this.qoGroup.GetByIndex(i) as SortedList;
            this.compChk[i] = false;

            for (int j = 0; j < this.qoTemp.Count; j++) {
                VoUdQuestObject vuqo = this.qoTemp.GetByIndex(j) as VoUdQuestObject;

                if (vuqo.IsComplete) {
                    if (this.activeBtn1 == -1) {
                        this.activeBtn1 = i;
                    }

                    if (!this.compChk[i]) {
                        this.compChk[i] = true;
                    }
                }
            }
        }

        if (this.activeBtn1 == -1) {
            this.activeBtn1 = 0;
        }

        this.groupTap(this.activeBtn1);
    }

    private void groupTap(int groupIdx) {
        // Computes a scroll offset so a selected button low in the list ends up visible. Positions
        // 0 to 5 give 0; from 6 on the offset is groupIdx - 5, so position 6 gives 1 and position
        // 8 gives 3.
        int startTamp = (groupIdx - 6) < 0 ? 0 : (groupIdx - 5);
        GameObject scrollPanel = GameObject.Find("MissionTap(Clone)/Tap1/ScrollPanel");
        // Moves the panel up 80 units per offset step, e.g. 240 for offset 3.
        scrollPanel.transform.localPosition = new Vector3(scrollPanel.transform.localPosition.x, 0 + (startTamp * 80), scrollPanel.transform.localPosition.z);
        UIPanel scrollPanelConfig = scrollPanel.GetComponent<UIPanel>();
        // Shifts the clip centre down by the same amount the panel moved up (offset 3 gives -41.7
        // - 240 = -281.7), so the visible window stays in place on screen while the content
        // scrolls.
        scrollPanelConfig.clipRange = new Vector4(scrollPanelConfig.clipRange.x, -41.7f - (startTamp * 80), scrollPanelConfig.clipRange.z, scrollPanelConfig.clipRange.w);
        scrollPanel.GetComponentInChildren<UIGrid>().repositionNow = true;
        this.gBtn = new GameObject[this.qoGroup.Count];

        for (int i = 0; i < this.qoGroup.Count; i++) {
            // Group buttons are instantiated fresh on every call; tabInit destroys the previous
            // ones first.
            this.gBtn[i] = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/QusetGroupBtn")));
            this.gBtn[i].transform.parent = this.groupGrid.transform;
            this.gBtn[i].transform.localScale = new Vector3(1f, 1f, 1f);
            this.gBtn[i].transform.localPosition = new Vector3(0f, 0f, -2f);
            // Checkboxes sharing this root behave as one radio group, so checking one button
            // unchecks the other group buttons.
            this.gBtn[i].GetComponent<UICheckbox>().radioButtonRoot = this.groupPanel.transform;
            // OnClickEvent parses the index back from this name, after the 13-character
            // "QusetGroupBtn" prefix, so the prefix and the parse offset must stay in step.
            this.gBtn[i].name = "QusetGroupBtn" + i;

            if (i == groupIdx) {
                this.gBtn[i].GetComponent<UICheckbox>().startsChecked = true;
            } else {
                this.gBtn[i].GetComponent<UICheckbox>().startsChecked = false;
            }

            if (this.compChk[i]) {
                this.gBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "exclamation_icon";
            } else {
                this.gBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "question_icon";
            }

            // Pads the group key to two digits for the title key. Key 7 gives "EVENT_0007_TITLE"
            // and key 12 gives "EVENT_0012_TITLE". The cast assumes the keys are boxed ints.
            string eIdx = ((int)this.qoGroup.GetKey(i)) < 10 ? "0" + this.qoGroup.GetKey(i).ToString() : this.qoGroup.GetKey(i).ToString();
            this.gBtn[i].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("EVENT_00" + eIdx + "_TITLE");

            // Removing before adding keeps exactly one handler attached even if the same listener
            // is hooked again.
            UIEventListener.Get(this.gBtn[i]).onClick -= this.OnClickEvent;
            UIEventListener.Get(this.gBtn[i]).onClick += this.OnClickEvent;
        }

        scrollPanel.GetComponentInChildren<UIGrid>().repositionNow = true;
        // The selected group's quest pane is built only after all group buttons exist.
        this.questTap(groupIdx);
    }

    /// <summary>
    /// Builds a new scroll panel for the quests of group position groupIdx. A group click destroys
    /// the old panel and its buttons before calling this again.
    /// </summary>
    private void questTap(int groupIdx) {
        GameObject ScrollPanelParent = GameObject.Find("MissionTap(Clone)/Tap2");
        this.questPanel = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/QusetScrollPanel")));
        this.questPanel.transform.parent = ScrollPanelParent.transform;
        this.questPanel.transform.localScale = new Vector3(1f, 1f, 1f);
        this.questPanel.transform.localPosition = new Vector3(0f, 0f, -2f);
        this.questGrid = this.questPanel.GetComponentInChildren<UIGrid>();

        this.activeBtn2 = 0;
        this.qoTemp = this.qoGroup.GetByIndex(groupIdx) as SortedList;

        // Selects the first completed quest, or position 0 if none is complete. Example: completed
        // quests at positions 2 and 4 give activeBtn2 = 2.
        for (int i = 0; i < this.qoTemp.Count; i++) {
            if ((this.qoTemp.GetByIndex(i) as VoUdQuestObject).IsComplete && this.activeBtn2 == 0) {
                this.activeBtn2 = i;
                break;
            }
        }

        // Uses the same scroll offset rule and 80-unit step as the group pane, here applied to the
        // newly created quest panel.
        int startTamp = (this.activeBtn2 - 6) < 0 ? 0 : (this.activeBtn2 - 5);
        this.questPanel.transform.localPosition = new Vector3(this.questPanel.transform.localPosition.x, 0 + (startTamp * 80), this.questPanel.transform.localPosition.z);
        UIPanel questPanelConfig = this.questPanel.GetComponent<UIPanel>();
        questPanelConfig.clipRange = new Vector4(questPanelConfig.clipRange.x, -41.7f - (startTamp * 80), questPanelConfig.clipRange.z, questPanelConfig.clipRange.w);
        this.questPanel.GetComponentInChildren<UIGrid>().repositionNow = true;

        this.qBtn = new GameObject[this.qoTemp.Count];

        for (int i = 0; i < this.qoTemp.Count; i++) {
            this.qBtn[i] = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/QusetBtn")));
            this.qBtn[i].transform.parent = this.questGrid.transform;
            this.qBtn[i].transform.localScale = new Vector3(1f, 1f, 1f);
            this.qBtn[i].transform.localPosition = new Vector3(0f, 0f, -2f);
            this.qBtn[i].GetComponent<UICheckbox>().radioButtonRoot = this.questPanel.transform;
            // Named with the 8-character "QusetBtn" prefix that OnClickEvent strips to recover the
            // position.
            this.qBtn[i].name = "QusetBtn" + i;

            if (i == this.activeBtn2) {
                this.qBtn[i].GetComponent<UICheckbox>().startsChecked = true;
            } else {
                this.qBtn[i].GetComponent<UICheckbox>().startsChecked = false;
            }

            if ((this.qoTemp.GetByIndex(i) as VoUdQuestObject).IsComplete) {
                this.qBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "exclamation_icon";
            } else {
                this.qBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "question_icon";
            }

            // The quest's Name field is a language key, not display text.
            this.qBtn[i].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang((this.qoTemp.GetByIndex(i) as VoUdQuestObject).eobj.Name);

            UIEventListener.Get(this.qBtn[i]).onClick -= this.OnClickEvent;
            UIEventListener.Get(this.qBtn[i]).onClick += this.OnClickEvent;
        }

        this.questPanel.GetComponentInChildren<UIGrid>().repositionNow = true;
        this.detailTap(this.activeBtn2);
    }

    /// <summary>
    /// qaIdx is a position in qoTemp, so qoTemp must already hold the shown group before this runs.
    /// </summary>
    private void detailTap(int qaIdx) {
        VoUdQuestObject _vuqo = this.qoTemp.GetByIndex(qaIdx) as VoUdQuestObject;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "EVENT_0001_NAME").text = GameDataManager.GetInstance().GetLang(_vuqo.eobj.Name);
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "EVENT_0001_DESP").text = GameDataManager.GetInstance().GetLang(_vuqo.eobj.Title);

        if (_vuqo.IsComplete) {
            // Both states write into the label named UI_TASK_STATUS_YES, and only the language key
            // changes. The "{1}" placeholder is removed from the text.
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_STATUS_YES").text = GameDataManager.GetInstance().GetLang("UI_TASK_STATUS_YES").Replace("{1}", string.Empty);
        } else {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_STATUS_YES").text = GameDataManager.GetInstance().GetLang("UI_TASK_STATUS_NO").Replace("{1}", string.Empty);
        }

        CommonUtil.GetInstance().GetLabel(this.qdLbl, "EVENT_0001_README").text = GameDataManager.GetInstance().GetLang(_vuqo.eobj.Desc);

        // Next free reward slot. Each positive reward, in the fixed order below, fills label
        // UI_TASK_1, UI_TASK_2 and so on. Example: Coin 500 and Food 20 fill UI_TASK_1 with the
        // money text and UI_TASK_2 with the food text, leaving tempCount = 3.
        int tempCount = 1;

        if (_vuqo.eobj.Coin > 0) {
            // ConvNumToStr formats the amount, and the NGUI colour tag "[ffffff]" colours the
            // number.
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_TASK_MONEY") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.Coin);
            tempCount++;
        }

        if (_vuqo.eobj.ExploitPN > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0015_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.ExploitPN);
            tempCount++;
        }

        if (_vuqo.eobj.Food > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0017_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.Food);
            tempCount++;
        }

        if (_vuqo.eobj.Fame > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0016_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.Fame);
            tempCount++;
        }

        if (_vuqo.eobj.Point > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0014_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.Point);
            tempCount++;
        }

        if (_vuqo.eobj.MilitaryCommand > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0018_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.MilitaryCommand);
            tempCount++;
        }

        if (_vuqo.eobj.Treasure > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0012_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.Treasure);
            tempCount++;
        }

        if (_vuqo.eobj.Offering > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0025_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.Offering);
            tempCount++;
        }

        if (_vuqo.eobj.HighOffering > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_ROLETTE2") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.HighOffering);
            tempCount++;
        }

        if (_vuqo.eobj.Cart > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0022_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.Cart);
            tempCount++;
        }

        if (_vuqo.eobj.Bugle > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0020_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.Bugle);
            tempCount++;
        }

        if (_vuqo.eobj.Defence > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0021_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.Defence);
            tempCount++;
        }

        if (_vuqo.eobj.ExpBook > 0) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + tempCount).text = GameDataManager.GetInstance().GetLang("UI_REWARD_0024_TYPE") + " [ffffff]" + CommonUtil.GetInstance().ConvNumToStr(_vuqo.eobj.ExpBook);
            tempCount++;
        }

        UISprite GetItemImage = this.transform.Find("Tap3/Image/Quest_GetItemImage").GetComponent<UISprite>();
        UISprite GetItemImageTarget = this.transform.Find("Tap3/Image/Sprite (FP_itemsel02)").GetComponent<UISprite>();

        // An item reward shows the item icon and its frame and fills the item name. With no item,
        // both sprites go transparent and the item labels are emptied.
        if (_vuqo.eobj.EItemID > 0) {
            GetItemImage.alpha = 100;
            GetItemImageTarget.alpha = 100;
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_RAWARD_ITEM").text = GameDataManager.GetInstance().GetLang("UI_TASK_RAWARD_ITEM");

            // The item type picks which game-data table supplies the name and sprite: 1 normal, 2
            // parts, 3 treasure box. Any other type leaves the name label and sprite as the
            // previous quest set them.
            if(_vuqo.eobj.EItemTypeID == 1) {
                VoGdNormalItem _gdni = GameDataManager.GetInstance().GetNormalItemData(_vuqo.eobj.EItemID);
                // The count is appended only when positive, e.g. " x3".
                CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_RAWARD_ITEMName").text = GameDataManager.GetInstance().GetLang(_gdni.Name) + (_vuqo.eobj.ItemCount > 0 ? " x" + _vuqo.eobj.ItemCount : string.Empty);
                GetItemImage.spriteName = _gdni.ImageName;
            } else if(_vuqo.eobj.EItemTypeID == 2) {
                VoGdPartsItem _gdpi = GameDataManager.GetInstance().GetPartItemData(_vuqo.eobj.EItemID);
                CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_RAWARD_ITEMName").text = GameDataManager.GetInstance().GetLang(_gdpi.Name) + (_vuqo.eobj.ItemCount > 0 ? " x" + _vuqo.eobj.ItemCount : string.Empty);
                GetItemImage.spriteName = _gdpi.ImageName;
            } else if(_vuqo.eobj.EItemTypeID == 3) {
                VoGdTreasureBoxItem _gdpi = GameDataManager.GetInstance().GetTreasureBoxItemIData(_vuqo.eobj.EItemID);
                CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_RAWARD_ITEMName").text = GameDataManager.GetInstance().GetLang(_gdpi.Name) + (_vuqo.eobj.ItemCount > 0 ? " x" + _vuqo.eobj.ItemCount : string.Empty);
                GetItemImage.spriteName = _gdpi.ImageName;
            }
        } else {
            GetItemImage.alpha = 0;
            GetItemImageTarget.alpha = 0;
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_RAWARD_ITEM").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_RAWARD_ITEMName").text = string.Empty;
        }

        // Empties the slots up to UI_TASK_8 that this quest did not use, so rewards from the
        // previously shown quest do not linger. Continuing the example above, it clears UI_TASK_3
        // to UI_TASK_8.
        for (int i = tempCount; i < 9; i++) {
            CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_" + i).text = string.Empty;
        }

        this.utb = GameObject.Find("MissionTap(Clone)/Tap3/UI_TASK_BTN");

        // The claim button is hidden and its handler detached for incomplete quests. For a
        // completed quest, the quest's idx is stored so a claim click requests that exact quest.
        if (!_vuqo.IsComplete) {
            this.utb.GetComponentInChildren<UISprite>().alpha = 0;
            this.utb.GetComponentInChildren<UILabel>().text = string.Empty;
            UIEventListener.Get(this.utb).onClick -= this.OnClickEvent;
        } else {
            this.requestId = _vuqo.eobj.idx;
            this.utb.GetComponentInChildren<UISprite>().alpha = 100;
            this.utb.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_TASK_ACTION_3");
            UIEventListener.Get(this.utb).onClick -= this.OnClickEvent;
            UIEventListener.Get(this.utb).onClick += this.OnClickEvent;
        }
    }

    /// <summary>
    /// Puts the detail pane into the same blank state detailTap leaves for a quest with no rewards,
    /// no item and no claim button.
    /// </summary>
    private void emptyQuest() {
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "EVENT_0001_NAME").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "EVENT_0001_DESP").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "EVENT_0001_README").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_STATUS_YES").text = string.Empty;

        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_1").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_2").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_3").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_4").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_5").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_6").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_7").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_8").text = string.Empty;

        GameObject.Find("MissionTap(Clone)/Tap3/Image/Quest_GetItemImage").GetComponent<UISprite>().alpha = 0;
        GameObject.Find("MissionTap(Clone)/Tap3/Image/Sprite (FP_itemsel02)").GetComponent<UISprite>().alpha = 0;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_RAWARD_ITEM").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(this.qdLbl, "UI_TASK_RAWARD_ITEMName").text = string.Empty;
        GameObject Btn = GameObject.Find("MissionTap(Clone)/Tap3/UI_TASK_BTN");
        Btn.GetComponentInChildren<UISprite>().alpha = 0;
        Btn.GetComponentInChildren<UILabel>().text = string.Empty;
        UIEventListener.Get(Btn).onClick -= this.OnClickEvent;
    }

    /// <summary>
    /// Every group button, quest button and the claim button share this one handler. The kind of
    /// click is told apart by whether the object's name starts with a given prefix.
    /// </summary>
    private void OnClickEvent(GameObject go) {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        if (go.name.IndexOf("QusetGroupBtn") == 0) {
            // Clicking the group already shown does nothing. Otherwise only the quest pane is torn
            // down and rebuilt, and the group buttons are kept.
            if (this.activeBtn1 != int.Parse(go.name.Substring(13))) {
                this.activeBtn1 = int.Parse(go.name.Substring(13));

                foreach (GameObject qb in this.qBtn) {
                    UnityEngine.Object.Destroy(qb);
                }

                // The panel is destroyed after its buttons so that questTap can create a new one
                // under Tap2.
                UnityEngine.Object.Destroy(this.questPanel);

                this.questTap(this.activeBtn1);
            }
        } else if (go.name.IndexOf("QusetBtn") == 0) {
            // A quest click refreshes just the detail pane, which reads from the qoTemp set by the
            // last questTap.
            if (this.activeBtn2 != int.Parse(go.name.Substring(8))) {
                this.activeBtn2 = int.Parse(go.name.Substring(8));
                this.detailTap(this.activeBtn2);
            }
        } else if (go.name.IndexOf("UI_TASK_BTN") == 0) {
            // Sends the idx stored by the last detailTap that showed a completed quest.
            SMSendManager.GetInstance().RequestQuestRequital(this.requestId);
        }
    }

    /// <summary>
    /// Disabling the popup destroys its whole GameObject, so it is rebuilt rather than reused, and
    /// OnDestroy runs next.
    /// </summary>
    private void OnDisable() {
        GameObject.Destroy(gameObject);
    }

    private void OnDestroy() {
        // Detaches the shared handler from every remaining button before the references are
        // dropped.
        if (this.gBtn != null && this.gBtn.Length > 0) {
            for (int i = 0; i < this.gBtn.Length; i++) {
                UIEventListener.Get(this.gBtn[i]).onClick -= this.OnClickEvent;
            }
        }

        if (this.qBtn != null && this.qBtn.Length > 0) {
            for (int i = 0; i < this.qBtn.Length; i++) {
                UIEventListener.Get(this.qBtn[i]).onClick -= this.OnClickEvent;
            }
        }

        // Unity's bool conversion is false both for null and for an already destroyed object, so
        // this skips a missing button.
        if (this.utb) {
            UIEventListener.Get(this.utb).onClick -= this.OnClickEvent;
        }

        this.groupPanel = null;
        this.questPanel = null;

        this.groupGrid = null;
        this.questGrid = null;

        this.qo = null;
        this.qoGroup = null;
        this.qoTemp = null;

        this.activeBtn1 = 0;
        this.activeBtn2 = 0;

        this.requestId = 0;

        this.compChk = null;

        this.qdLbl = null;

        this.gBtn = null;
        this.qBtn = null;

        this.utb = null;
    }
}
