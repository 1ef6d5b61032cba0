/*
 * Handles dispatch messages. ConvertDispatch copies fields D1 to D8 of a dispatch object onto the
 * VoUdDispatch that Player.GetDispatch returns. The info, start and move-dealer handlers call it
 * before notifying listeners, while the other handlers update coins, points and items for the
 * reset and sell steps.
 */
using Model.UserData.vo;
using Model.UserData;
using Model;
using Sfs2X.Entities.Data;
using Util;
using Model.GameData.vo;
using UnityEngine;

public class NetReciveDispatch : NetReciveBase
{
    public NetReciveDispatch() : base()
    {

    }


    /// <summary>
    /// Sets the remaining time, the wait flag and three flags for each of two dealer groups: D3 to
    /// D5 feed HorseDealer2 to 4, and D6 to D8 feed MentleDealer2 to 4.
    /// </summary>
    public void ConvertDispatch(ISFSObject isfsobj)
    {
        VoUdDispatch vo = UserDataManager.GetInstance().Player.GetDispatch();
        
        vo.RemainTime = isfsobj.GetInt("D1");
        vo.IsWait = isfsobj.GetBool("D2");

        vo.HorseDealer2 = isfsobj.GetBool("D3");
        vo.HorseDealer3 = isfsobj.GetBool("D4");
        vo.HorseDealer4 = isfsobj.GetBool("D5");

        vo.MentleDealer2 = isfsobj.GetBool("D6");
        vo.MentleDealer3 = isfsobj.GetBool("D7");
        vo.MentleDealer4 = isfsobj.GetBool("D8");
    }
    public void ScDispatchInfo(ISFSObject dt)
    {
        ConvertDispatch(dt.GetSFSObject("D1"));
        
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScDispatchInfoAction();
    }
    // 내보내기 시
    public void ScDispatchStart(ISFSObject dt)
    {
        // D1 is the dispatch state, D2 the item received, D3 the coin total and D4 the ID of the
        // item deleted; the new item is passed to the start action.
        ISFSObject dspoObj = dt.GetSFSObject("D1");
        ISFSObject itemObj = dt.GetSFSObject("D2");
        int coin = dt.GetInt("D3");
        UserDataManager.GetInstance().Player.UpdateCoin(coin);

        double deleteOwnerID = dt.GetDouble("D4");
        UserDataManager.GetInstance().Item.DeleteItem(deleteOwnerID);

        ConvertDispatch(dspoObj);
        VoUdItem item =  SMReceiveManager.GetInstance().AddItem(itemObj);
        
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScDispatchStartAction(item);
    }

    // 칭호 장비 파견 끝나고 초기화 되는 시
    public void ScDispatchInit(ISFSObject dt)
    {
        int point = dt.GetInt("D1");
        UserDataManager.GetInstance().Player.UpdatePoint(point);

        // 시간 바꿔 놓기 . 
        UserDataManager.GetInstance().Player.InitDispatchRemainTime();
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScDispatchInitAction();
    }

    // 장비 판매시
    public void ScDispatchSell(ISFSObject dt)
    {
        int coin = dt.GetInt("D1");
        // The alarm shows the coin gain as the new total D1 minus the stored total, computed
        // before UpdateCoin; 1500 against 1000 shows the converted 500.
        string alarm = CommonUtil.GetInstance().ConvNumToStr(coin - UserDataManager.GetInstance().Player.GetCoin());
        alarm = GameDataManager.GetInstance().GetLang("UI_TIPS_WEAPONUP_DOWN_LEVEL").Replace("{1}", alarm);
        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(alarm, false);

        UserDataManager.GetInstance().Player.UpdateCoin(coin);

        double deleteOwnerID = dt.GetDouble("D2");
        int goodsCount = dt.GetInt("D3");
        // A remaining count D3 of 0 or less deletes the item; otherwise the item's count is set to
        // D3.
        if (goodsCount <= 0)
        {
            UserDataManager.GetInstance().Item.DeleteItem(deleteOwnerID);
        }
        else
        {
            UserDataManager.GetInstance().Item.SetItemCount(deleteOwnerID, goodsCount);
        }

        int countInventory = dt.GetInt("D4");
        UserDataManager.GetInstance().Item.SetInventoryItemCount(countInventory);

        EventDispatcher.NetworkEventDispatcher.GetInstance().ScDispatchSellAction();
    }

    public void ScDispatchMoveDealer(ISFSObject dt)
    {
        ISFSObject dspoObj = dt.GetSFSObject("D1");
        ConvertDispatch(dspoObj);
        int playerPoint = dt.GetInt("D2");
        UserDataManager.GetInstance().Player.UpdatePoint(playerPoint);
        // Move-dealer reuses the start action with a null item, so listeners of that action must
        // accept null.
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScDispatchStartAction(null);
    }
}
