/*
 * Handles summer-event network messages. Each Sc method reads S-keyed fields from an ISFSObject
 * and writes them into the SummerEvent and Player stores of UserDataManager. It then raises the
 * matching EventBattleEventDispatcher action, or calls VMController for open and close, so
 * listeners read data that is already updated. ConvertEventUser is the shared step that unpacks
 * the player's event record; Join, Move, Attack, Attacked, Plunder and MoveSkill call it before
 * writing city or size arrays. Handlers that spend a skill remove it from the store before they
 * notify.
 */
using Util;
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Util;
using Sfs2X.Entities.Data;
using Model.UserData.vo;
using Model.GameData.vo;
using EventDispatcher;

public class NetReciveSummerEvent : NetReciveBase
{
    public NetReciveSummerEvent()
    {
    }

    /// <summary>
    /// Unpacks the eight S-keyed fields of a nested event-user object and passes them all to
    /// SetEventUser in a single call, then may re-init the battle camera.
    /// </summary>
    public void ConvertEventUser(ISFSObject dt)
    {
        int tmpPlayerID = dt.GetInt("S1");
        int tmpWinCount = dt.GetInt("S2");
        int tmpLoseCount = dt.GetInt("S3");
        int tmpPoints = dt.GetInt("S4");
        int tmpECityId = dt.GetInt("S5");
        int tmpPositionIndex = dt.GetInt("S6");
        int[] tmpSkillArrayId = dt.GetIntArray("S7");
        int tmpSkillPoints = dt.GetInt("S8");
        UserDataManager.GetInstance().SummerEvent.SetEventUser(tmpPlayerID, tmpWinCount, tmpLoseCount,
                                tmpPoints, tmpECityId, tmpPositionIndex, tmpSkillArrayId, tmpSkillPoints);

        // This check runs after SetEventUser, so it sees the new position index but whatever
        // attack count is already stored. In ScSEventAttack the S7 attack count is written only
        // after this call returns. Both conditions must hold: count 1 with index 10 re-inits the
        // camera, while count 2 or index 9 does not.
        if (UserDataManager.GetInstance().SummerEvent.GetAttackCount() == 1 && tmpPositionIndex == 10)
        {
            // Find returns null when no EventBattle clone is in the scene, and Unity's bool test
            // on the object then skips initCamera.
            GameObject clone = GameObject.Find("EventBattle(Clone)");
            if (clone)
                clone.GetComponent<VMEventBattle>().initCamera();
        }
    }

    /// <summary>
    /// Sets the event flag to 1 and reports it to VMController.eventChk under "event". This expects
    /// a GameObject named VMController in the scene.
    /// </summary>
    public void ScSEventOpen(ISFSObject dt)
    {
        UserDataManager.GetInstance().Player._eventFlg = 1;
        GameObject.Find("VMController").GetComponent<VMController>().eventChk("event", UserDataManager.GetInstance().Player._eventFlg);
    }

    /// <summary>
    /// Deletes the stored event user first, then sets the flag to -1 and reports it the same way
    /// ScSEventOpen does.
    /// </summary>
    public void ScSEventClose(ISFSObject dt)
    {
        UserDataManager.GetInstance().SummerEvent.DeleteEventUser();
        UserDataManager.GetInstance().Player._eventFlg = -1;
        GameObject.Find("VMController").GetComponent<VMController>().eventChk("event", UserDataManager.GetInstance().Player._eventFlg);

        // Only a ScreenChange of exactly 16 is reset to 0; any other value is left as is.
        if (GameDataManager.GetInstance().ScreenChange == 16)
        {
            GameDataManager.GetInstance().ScreenChange = 0;
        }
    }

    /// <summary>
    /// The S1 city array is always written. The S2 size array is written only when present, so a
    /// message without it keeps the stored sizes. The update action fires after both writes.
    /// </summary>
    public void ScSEventUpdate(ISFSObject dt)
    {
        int[] tmp_CityArray = dt.GetIntArray("S1");
        UserDataManager.GetInstance().SummerEvent.SetEventCity(tmp_CityArray);

        if (dt.GetIntArray("S2") != null)
        {
            int[] tmp_SizeArray = dt.GetIntArray("S2");
            UserDataManager.GetInstance().SummerEvent.SetUserSize(tmp_SizeArray);
        }
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdateAction();
    }

    /// <summary>
    /// Follows the ScSEventMove order and adds the S4 bonus-city array. The join action fires only
    /// after user, cities, sizes and bonus cities are all stored.
    /// </summary>
    public void ScSEventJoin(ISFSObject dt)
    {
        ISFSObject tmpEventUser = dt.GetSFSObject("S1");
        ConvertEventUser(tmpEventUser);

        int[] tmp_CityArray = dt.GetIntArray("S2");
        UserDataManager.GetInstance().SummerEvent.SetEventCity(tmp_CityArray);

        if (dt.GetIntArray("S3") != null)
        {
            int[] tmp_SizeArray = dt.GetIntArray("S3");
            UserDataManager.GetInstance().SummerEvent.SetUserSize(tmp_SizeArray);
        }

        UserDataManager.GetInstance().SummerEvent.SetBounsCityID(dt.GetIntArray("S4"));
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleJoinAction();
    }

    /// <summary>
    /// Stores nothing and only forwards the exit notification.
    /// </summary>
    public void ScSEventExit(ISFSObject dt)
    {
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleExitAction();
    }

    public void ScSEventMove(ISFSObject dt)
    {
        ISFSObject tmpEventUser = dt.GetSFSObject("S1");
        ConvertEventUser(tmpEventUser);

        int[] tmp_CityArray = dt.GetIntArray("S2");
        UserDataManager.GetInstance().SummerEvent.SetEventCity(tmp_CityArray);

        if (dt.GetIntArray("S3") != null)
        {
            int[] tmp_SizeArray = dt.GetIntArray("S3");
            UserDataManager.GetInstance().SummerEvent.SetUserSize(tmp_SizeArray);
        }
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleMoveAction();
    }

    /// <summary>
    /// Handles the result of the player's own attack. When S1 is present it also posts a system
    /// chat message before updating HP: HP3 == 0 picks IsSystem 3, any other value picks IsSystem
    /// 2, and both use ChatType 1.
    /// </summary>
    public void ScSEventAttack(ISFSObject dt)
    {
        if (!dt.IsNull("S1"))
        {
            ISFSObject tmpHPObj = dt.GetSFSObject("S1");
            // IsFullHP is stored first because the branch below reads it back from
            // GameDataManager.
            GameDataManager.GetInstance().IsFullHP = tmpHPObj.GetInt("HP3");

            VoUdChatMsg systemMessage = new VoUdChatMsg();
            if (GameDataManager.GetInstance().IsFullHP == 0)
            {
                systemMessage.IsSystem = 3;
                systemMessage.ChatType = 1;
            }
            else
            {
                systemMessage.IsSystem = 2;
                systemMessage.ChatType = 1;
            }
            SMReceiveManager.GetInstance().netReciveChatting.Send(systemMessage);

            SMReceiveManager.GetInstance().UpdateHpInfo(tmpHPObj);
        }

        int tmpTotalSoldierCount = dt.GetInt("S2");
        UserDataManager.GetInstance().Player.UpdateSoldierCount(tmpTotalSoldierCount);

        int tmpBattleResult = dt.GetInt("S3");
        bool tmpBattleWin = false;
        // Result values 6 through 10 set tmpBattleWin true; values such as 0, 5 or 11 set it
        // false. ScSEventAttacked tests the same range with the outcome reversed.
        if (tmpBattleResult > 5 && tmpBattleResult <= 10)
        {
            tmpBattleWin = true;
        }
        else
        {
            tmpBattleWin = false;
        }

        ISFSObject tmpEventUser = dt.GetSFSObject("S4");
        ConvertEventUser(tmpEventUser);

        int[] tmp_CityArray = dt.GetIntArray("S5");
        UserDataManager.GetInstance().SummerEvent.SetEventCity(tmp_CityArray);

        if (dt.GetIntArray("S6") != null)
        {
            int[] tmp_SizeArray = dt.GetIntArray("S6");
            UserDataManager.GetInstance().SummerEvent.SetUserSize(tmp_SizeArray);
        }

        // The attack count is written after the user, city and size updates. The skill in S9 is
        // deleted before the dispatcher receives that same ID, the win flag and the S8 message.
        int tmpAttackCount = dt.GetInt("S7");
        UserDataManager.GetInstance().SummerEvent.SetAttackCount(tmpAttackCount);

        string tmpMsg = dt.GetUtfString("S8");

        int tmpSkillID = dt.GetInt("S9");
        UserDataManager.GetInstance().SummerEvent.DeleteSkill(tmpSkillID);

        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttackSkilllAction(tmpSkillID, tmpBattleWin, tmpMsg);
    }

    /// <summary>
    /// Handles being attacked. HP is updated only when S1 is present, and no chat notice is sent.
    /// The message comes from S7, and no attack count or skill is read.
    /// </summary>
    public void ScSEventAttacked(ISFSObject dt)
    {
        if (!dt.IsNull("S1"))
        {
            ISFSObject tmpHPObj = dt.GetSFSObject("S1");
            SMReceiveManager.GetInstance().UpdateHpInfo(tmpHPObj);
        }

        int tmpTotalSoldierCount = dt.GetInt("S2");
        UserDataManager.GetInstance().Player.UpdateSoldierCount(tmpTotalSoldierCount);

        int tmpBattleResult = dt.GetInt("S3");
        bool tmpBattleWin = false;
        // The range test is inverted compared with ScSEventAttack: a result of 7 gives false here,
        // while 3 or 12 gives true.
        if (tmpBattleResult > 5 && tmpBattleResult <= 10)
        {
            tmpBattleWin = false;
        }
        else
        {
            tmpBattleWin = true;
        }

        ISFSObject tmpEventUser = dt.GetSFSObject("S4");
        ConvertEventUser(tmpEventUser);

        int[] tmp_CityArray = dt.GetIntArray("S5");
        UserDataManager.GetInstance().SummerEvent.SetEventCity(tmp_CityArray);

        if (dt.GetIntArray("S6") != null)
        {
            int[] tmp_SizeArray = dt.GetIntArray("S6");
            UserDataManager.GetInstance().SummerEvent.SetUserSize(tmp_SizeArray);
        }
        string tmpMsg = dt.GetUtfString("S7");
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttackedAction(tmpMsg, tmpBattleWin);
    }

    /// <summary>
    /// Coin, food and the held exploit total (S6) are written to Player. Gold (S3), gained exploit
    /// (S5) and the plunder count (S7) go only to the dispatcher.
    /// </summary>
    public void ScSEventPlunder(ISFSObject dt)
    {
        ISFSObject tmpEventUser = dt.GetSFSObject("S1");
        ConvertEventUser(tmpEventUser);

        int tmpCoin = dt.GetInt("S2");
        UserDataManager.GetInstance().Player.UpdateCoin(tmpCoin);

        int tmpGold = dt.GetInt("S3");
        int tmpFood = dt.GetInt("S4");
        UserDataManager.GetInstance().Player.UpdateFood(tmpFood);

        int tmpMilitaryExploit = dt.GetInt("S5");
        int tmpHavedMilitaryExploit = dt.GetInt("S6");
        UserDataManager.GetInstance().Player.UpdateExploit(tmpHavedMilitaryExploit);

        int tmpPlunderCount = dt.GetInt("S7");

        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattlePlunderAction(tmpGold, tmpMilitaryExploit, tmpPlunderCount);
    }

    /// <summary>
    /// Removes the used skill and stores the S2 soldier total before notifying, so listeners read
    /// the new total.
    /// </summary>
    public void ScSoldierCountSkill(ISFSObject dt)
    {
        int tmpSkillIndex = dt.GetInt("S1");
        UserDataManager.GetInstance().SummerEvent.DeleteSkill(tmpSkillIndex);

        int tmpTotalSoldierCount = dt.GetInt("S2");
        UserDataManager.GetInstance().Player.UpdateSoldierCount(tmpTotalSoldierCount);
        Debug.Log("ScSoldierCountSkill: " + tmpTotalSoldierCount);
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleSoldierCountSkillAction();
    }

    /// <summary>
    /// Deletes the skill first, then repeats the ScSEventMove steps with every key shifted by one:
    /// user in S2, cities in S3 and optional sizes in S4.
    /// </summary>
    public void ScMoveSkill(ISFSObject dt)
    {
        int tmpSkillIndex = dt.GetInt("S1");
        UserDataManager.GetInstance().SummerEvent.DeleteSkill(tmpSkillIndex);

        ISFSObject tmpEventUser = dt.GetSFSObject("S2");
        ConvertEventUser(tmpEventUser);

        int[] tmp_CityArray = dt.GetIntArray("S3");
        UserDataManager.GetInstance().SummerEvent.SetEventCity(tmp_CityArray);

        if (dt.GetIntArray("S4") != null)
        {
            int[] tmp_SizeArray = dt.GetIntArray("S4");
            UserDataManager.GetInstance().SummerEvent.SetUserSize(tmp_SizeArray);
        }
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleMoveSkillAction();
    }

    public void ScPlunderTimeSkill(ISFSObject dt)
    {
        int tmpSkillIndex = dt.GetInt("S1");
        UserDataManager.GetInstance().SummerEvent.DeleteSkill(tmpSkillIndex);

        string tmpMsg = dt.GetUtfString("S2");
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattlePlunderTimeSkillAction(tmpMsg);
    }

    /// <summary>
    /// Stores the S1 plunder time and forwards the S2 message. Unlike the other skill handlers, it
    /// removes no skill.
    /// </summary>
    public void ScSEventAttackedSkil(ISFSObject dt)
    {
        int tmpPlunderTime = dt.GetInt("S1");
        UserDataManager.GetInstance().SummerEvent.SetPlunderTime(tmpPlunderTime);
        string tmpMsg = dt.GetUtfString("S2");
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttackedSkilllAction(tmpMsg);
    }

    public void ScSEventFailSkil(ISFSObject dt)
    {
        int tmpSkillIndex = dt.GetInt("S1");
        UserDataManager.GetInstance().SummerEvent.DeleteSkill(tmpSkillIndex);
        EventBattleEventDispatcher.GetInstance().OnReceiveScEventFailSkillAction();
    }

    /// <summary>
    /// Writes exploit, points and both buff values before dispatching, and passes only the S5 bool
    /// to listeners.
    /// </summary>
    public void ScSEventBuff(ISFSObject dt)
    {
        int tmpMilitaryExploit = dt.GetInt("S1");
        UserDataManager.GetInstance().Player.UpdateExploit(tmpMilitaryExploit);

        int tmpPoints = dt.GetInt("S2");
        UserDataManager.GetInstance().Player.UpdatePoint(tmpPoints);

        int tmpAttackmcreaterate = dt.GetInt("S3");
        UserDataManager.GetInstance().SummerEvent.SetAttackBuff(tmpAttackmcreaterate);

        int tmpAttackmcreateHpDP = dt.GetInt("S4");
        UserDataManager.GetInstance().SummerEvent.SetDefenceBuff(tmpAttackmcreateHpDP);

        bool tmpIsBuff = dt.GetBool("S5");
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleBuffAction(tmpIsBuff);
    }

    /// <summary>
    /// Here S3 is written to the user sizes with no presence check, unlike the optional size arrays
    /// in the update, join and move handlers.
    /// </summary>
    public void ScSEventScan(ISFSObject dt)
    {
        int tmpPoints = dt.GetInt("S1");
        UserDataManager.GetInstance().Player.UpdatePoint(tmpPoints);

        int tmpscantime = dt.GetInt("S2");
        UserDataManager.GetInstance().SummerEvent.SetScanTime(tmpscantime);

        int[] tmpSize = dt.GetIntArray("S3");
        UserDataManager.GetInstance().SummerEvent.SetUserSize(tmpSize);

        EventBattleEventDispatcher.GetInstance().OnReceiveEventScanAction();
    }

    /// <summary>
    /// Replaces the bonus-city list and raises the generic update action.
    /// </summary>
    public void ScSEventBounsCity(ISFSObject dt)
    {
        int[] tmpBounsCityIndex = dt.GetIntArray("S1");
        UserDataManager.GetInstance().SummerEvent.SetBounsCityID(tmpBounsCityIndex);
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdateAction();
    }

    /// <summary>
    /// Calls GetSetEnableSkill for each ID in S1, in array order, then stores the S2 points. An
    /// empty array enables nothing, but the points are still updated.
    /// </summary>
    public void ScSEventBuySkill(ISFSObject dt)
    {
        int[] tmpSkillIndex = dt.GetIntArray("S1");
        for (int i = 0; i < tmpSkillIndex.Length; i++)
        {
            int tmpID = tmpSkillIndex[i];
            Debug.Log("Have Skill ID: " + i);
            UserDataManager.GetInstance().SummerEvent.GetSetEnableSkill(tmpID);
        }

        int tmpPoints = dt.GetInt("S2");
        UserDataManager.GetInstance().Player.UpdatePoint(tmpPoints);
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdateAction();
    }

    /// <summary>
    /// Only forwards the end notification. Stored event data stays in place, unlike ScSEventClose,
    /// which deletes the event user.
    /// </summary>
    public void ScSEventEnd(ISFSObject dt)
    {
        EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleEndAction();
    }
}
