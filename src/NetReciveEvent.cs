/*
 * Handles event messages: ScEventInfo stores the event state and ranking players, and
 * ScReceiveRequital applies a claimed reward and shows a summary. The two ConvertEventPlayer
 * overloads turn EP1 to EP4 fields into VoUdEventPlayer objects, from either one entry or a whole
 * array. Both handlers refresh the EventTap(Clone) view when it is present in the scene.
 */
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Model;
using Model.GameData.vo;
using Model.UserData;
using Model.UserData.vo;
using Util;
using UnityEngine;

public class NetReciveEvent : NetReciveBase
{

    public NetReciveEvent() : base()
    {
    }

    /// <summary>
    /// Converts each array entry in order through the single-object overload; an empty array gives
    /// an empty list.
    /// </summary>
    public List<VoUdEventPlayer> ConvertEventPlayer(ISFSArray isfsary)
    {
        var eventPlayers = new List<VoUdEventPlayer>();
        for (var i = 0; i < isfsary.Size(); i++)
        {
            ISFSObject dt = isfsary.GetSFSObject(i);
            eventPlayers.Add(ConvertEventPlayer(dt));
        }
        return eventPlayers;
    }

    public VoUdEventPlayer ConvertEventPlayer(ISFSObject isfsobj)
    {
        VoUdEventPlayer vo = new VoUdEventPlayer();
        vo.NickName = isfsobj.GetUtfString("EP1");
        vo.Ranking = isfsobj.GetInt("EP2");
        vo.Point = isfsobj.GetInt("EP3");
        vo.OwnerID = isfsobj.GetDouble("EP4");
        return vo;
    }

    public void ScEventInfo(ISFSObject dt)
    {
        int _state = dt.GetInt("E1");
        int _code = dt.GetInt("E2");
        int _point = dt.GetInt("E3");
        ISFSArray _listPlayer = dt.GetSFSArray("E4");
        bool _getItem = dt.GetBool("E5");
        int _rankCount = dt.GetInt("E6");

        // The event is set before its players, and both are stored before the tab view is
        // restarted.
        UserDataManager.GetInstance().Event.SetEvent(_state, _code, _point, _getItem, _rankCount);

        UserDataManager.GetInstance().Event.SetEventPlayers(_state, ConvertEventPlayer(_listPlayer));

        // Find returns null when the tab is not open, and in that case nothing is refreshed.
        GameObject t = GameObject.Find("EventTap(Clone)");
        if (t)
            t.GetComponent<VEventTap>().tabStart();
    }

    public void ScReceiveRequital(ISFSObject dt)
    {
        // 수령한 재화 정보
        int coin = dt.GetInt("E1");
        UserDataManager.GetInstance().Player.UpdateCoin(coin);

        int rewardCoin = dt.GetInt("E2");
        int pointType = dt.GetInt("E3");

        // 아이템 정보
        ISFSArray itemCObject = dt.GetSFSArray("E4");

        // 아이템 정보 추가
        int[] eTypeIDs = dt.GetIntArray("E5");
        int[] itemIDs = dt.GetIntArray("E6");
        int[] itemCounts = dt.GetIntArray("E7");

        // Each E4 entry is added as an item; the reward text below is built separately from the
        // E5, E6 and E7 arrays.
        for (int i = 0; i < itemCObject.Size(); i++)
        {
            ISFSObject obj = itemCObject.GetSFSObject(i);
            SMReceiveManager.GetInstance().AddItem(obj);
        }

        string rewardTxt = string.Empty;
        // E5, E6 and E7 are read at the same index, so entry i gives a type, item ID and count.
        // Type 1 reads normal items, 2 part items and 3 treasure boxes, and other types add no
        // line. Each line looks like Name x3 and ends with a newline.
        for (int i = 0; i < eTypeIDs.Length; i++)
        {
            if (eTypeIDs[i] == 1)
            {
                VoGdNormalItem standardData = GameDataManager.GetInstance().GetNormalItemData(itemIDs[i]);
                rewardTxt += GameDataManager.GetInstance().GetLang(standardData.Name) + " x" + itemCounts[i] + "\n";
            }
            else if (eTypeIDs[i] == 2)
            {
                VoGdPartsItem standardData = GameDataManager.GetInstance().GetPartItemData(itemIDs[i]);
                rewardTxt += GameDataManager.GetInstance().GetLang(standardData.Name) + " x" + itemCounts[i] + "\n";

            }
            else if (eTypeIDs[i] == 3)
            {
                VoGdTreasureBoxItem standardData = GameDataManager.GetInstance().GetTreasureBoxItemIData(itemIDs[i]);
                rewardTxt += GameDataManager.GetInstance().GetLang(standardData.Name) + " x" + itemCounts[i] + "\n";

            }
        }

        UserDataManager.GetInstance().Event.ReceiveRequital(pointType);

        GameObject t = GameObject.Find("EventTap(Clone)");
        if (t)
            t.GetComponent<VEventTap>().ReceiveEnd();

        // The coin reward E2 is added as the last line, after the reward is marked received and
        // the tab has been notified.
        rewardTxt += GameDataManager.GetInstance().GetLang("UI_TASK_MONEY") + ": +" + CommonUtil.GetInstance().ConvNumToStr(rewardCoin);
        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(rewardTxt, false);

    }

}
