/*
 * Handles conscription messages from the server. It writes counts, food and hit points into the
 * shared Player state and shows an alarm popup after each bought or free conscription.
 */
using Model;
using Model.UserData;
using Model.UserData.vo;
using Sfs2X.Entities.Data;
using Util;

// 징집
public class NetReciveConscription : NetReciveBase
{
    public NetReciveConscription() : base()
    {

    }

    public void ScConscriptionInfo(ISFSObject dt)
    {
        int cCount = dt.GetInt("C1");
        int cRemainTime = dt.GetInt("C2");
        UserDataManager.GetInstance().Player.UpdateConscriptionInfo(cCount, cRemainTime);
    }

    /// <summary>
    /// Food is set from C1 and hit points from C2. C3 is the number of soldiers added, shown
    /// through the UI_HOME_FORCES_NUM template. The building click action then refreshes the
    /// related UI.
    /// </summary>
    public void ScConscriptionBuy(ISFSObject dt)
    {
        int cAmount = dt.GetInt("C1");
        UserDataManager.GetInstance().Player.UpdateFood(cAmount);

        ISFSObject commanderData = dt.GetSFSObject("C2");
        int preSoldier = UserDataManager.GetInstance().Player.GetSoldierCount();
        SMReceiveManager.GetInstance().UpdateHpInfo(commanderData);

        string alarm = GameDataManager.GetInstance().GetLang("UI_HOME_FORCES_NUM");
        int add = dt.GetInt("C3");
        alarm = CommonUtil.GetInstance().ConvTagMsg(alarm, add);
        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(alarm, false);

        //요새,장교단, 효율 UI 업데이트
        EventDispatcher.CityEventDispatcher.GetInstance().BuildingClickAction(13);
    }

    public void ScConscriptionFree(ISFSObject dt)
    {
        int cCount = dt.GetInt("C1");
        int cRemainTime = dt.GetInt("C2");
        int add = dt.GetInt("C4");

        int preSoldier = UserDataManager.GetInstance().Player.GetSoldierCount();
        string str = string.Empty;
        str = GameDataManager.GetInstance().GetLang("UI_SMALLPOPUP_FREE_CONSCRIPTION_COUNT");
        // The free-count line is built from 6 minus C1, so a C1 of 2 shows 4; it is placed under
        // the forces line with a newline.
        str = CommonUtil.GetInstance().ConvTagMsg(str, 6 - cCount);

        UserDataManager.GetInstance().Player.UpdateConscriptionInfo(cCount, cRemainTime);
       
        ISFSObject commanderData = dt.GetSFSObject("C3");
        SMReceiveManager.GetInstance().UpdateHpInfo(commanderData);

        string alarm = GameDataManager.GetInstance().GetLang("UI_HOME_FORCES_NUM");
        alarm = CommonUtil.GetInstance().ConvTagMsg(alarm, add);
        alarm = alarm + "\n" + str;

        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(alarm, false);
    }
}
