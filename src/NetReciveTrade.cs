/*
 * Handles caravan trade messages. Dealer offers are kept in two lists in UserDataManager.Trade,
 * one for received and one for sent, and removals use the double ID in T1. ConvertTradeDealer
 * turns each dealer object into a VoUdTradeDealer for the add paths. Accept and force paths also
 * update the player's coin, and the force path updates points too. Each handler ends by raising
 * its NetworkEventDispatcher action.
 */
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Util;

using Sfs2X.Entities.Data;
using Model.UserData.vo;
using Model.GameData.vo;
using EventDispatcher;

public class NetReciveTrade : NetReciveBase
{
    public NetReciveTrade()
    {
    }

    /// <summary>
    /// Writes into the VoUdTrade already held by the Trade store instead of creating one; if none
    /// is stored, the object is not read.
    /// </summary>
    public void ConvertTrade(ISFSObject isfsobj)
    {
        VoUdTrade temp = UserDataManager.GetInstance().Trade.GetTrade();

        if (temp == null)
            return;

        temp.BuildingLevel = isfsobj.GetInt("T1");
        temp.ReceiveCount = isfsobj.GetInt("T2");
        temp.SendCount = isfsobj.GetInt("T3");
    }

    public VoUdTradeDealer ConvertTradeDealer(ISFSObject isfsobj)
    {
        VoUdTradeDealer temp = new VoUdTradeDealer();
        temp.OwnerTradeStateID = isfsobj.GetDouble("T1");
        temp.PlayerNickName = isfsobj.GetUtfString("T2");
        temp.PlayerLevel = isfsobj.GetInt("T3");
        temp.ECityID = isfsobj.GetInt("T4");
        temp.PositionIndex = isfsobj.GetInt("T5");
        temp.TradeProfit = isfsobj.GetInt("T6");
        temp.TradeCount = isfsobj.GetInt("T7");

        // T8 is optional; when it is absent, OwnerPlayerID keeps its default from VoUdTradeDealer.
        if (isfsobj.IsNull("T8") == false)
            temp.OwnerPlayerID = isfsobj.GetDouble("T8");

        return temp;
    }

    public void ScTradeInfo(ISFSObject dt)
    {
        ISFSObject tempinfo = dt.GetSFSObject("T1");
        ConvertTrade(tempinfo);

        // Every dealer in the T2 array goes to the receive list; the single optional T3 dealer
        // goes to the send list.
        ISFSArray toDealers = dt.GetSFSArray("T2");

        for (int i = 0; i < toDealers.Size(); i++)
        {
            ISFSObject dealerinfo = toDealers.GetSFSObject(i);
            UserDataManager.GetInstance().Trade.AddReceiveDealer(ConvertTradeDealer(dealerinfo));
        }

        if (dt.GetSFSObject("T3") != null)
        {
            ISFSObject fromDealer = dt.GetSFSObject("T3");
            UserDataManager.GetInstance().Trade.AddSendDealer(ConvertTradeDealer(fromDealer));
        }

        NetworkEventDispatcher.GetInstance().ScTradeInforAction();
    }

    /// <summary>
    /// Adds the dealer to the send list, raises the send result, shows the caravan popup, and then
    /// also raises the receive action.
    /// </summary>
    public void ScTradeSend(ISFSObject dt)
    {
        ISFSObject info = dt.GetSFSObject("T1");
        UserDataManager.GetInstance().Trade.AddSendDealer(ConvertTradeDealer(info));
        NetworkEventDispatcher.GetInstance().ScTradeSendResultAction();

        string alramMessage = GameDataManager.GetInstance().GetLang("UI_MSGBOX_CARAVAN");
        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(alramMessage, false);
        
        NetworkEventDispatcher.GetInstance().ScTradeReceiveAction();
    }

    public void ScTradeReceive(ISFSObject dt)
    {
        ISFSObject info = dt.GetSFSObject("T1");
        UserDataManager.GetInstance().Trade.AddReceiveDealer(ConvertTradeDealer(info));
        NetworkEventDispatcher.GetInstance().ScTradeReceiveAction();
    }

    public void ScTradeSendCancel(ISFSObject dt)
    {
        double index = dt.GetDouble("T1");
        UserDataManager.GetInstance().Trade.DeleteSendDealer(index);
        NetworkEventDispatcher.GetInstance().ScTradeSendCancelAction();
    }

    public void ScTradeReceiveCancel(ISFSObject dt)
    {
        double index = dt.GetDouble("T1");
        UserDataManager.GetInstance().Trade.DeleteReceiveDealer(index);
        NetworkEventDispatcher.GetInstance().ScTradeReceiveCancelAction();
    }

    public void ScTradeReceiveAccept(ISFSObject dt)
    {
        double index = dt.GetDouble("T1");
        UserDataManager.GetInstance().Trade.DeleteReceiveDealer(index);

        int count = dt.GetInt("T2");
        UserDataManager.GetInstance().Trade.UpdateReceiveCount(count);

        int Coin = dt.GetInt("T3");
        // incCoin is taken before UpdateCoin overwrites the total. T4 is optional, defaults to a 0
        // point gain, and is passed only to the dispatcher.
        int incCoin = Coin - UserDataManager.GetInstance().Player.GetCoin();
        UserDataManager.GetInstance().Player.UpdateCoin(Coin);
        int incPoint = 0;

        if (dt.IsNull("T4") == false)
        {
            incPoint = dt.GetInt("T4");
        }

        NetworkEventDispatcher.GetInstance().ScTradeReciveAcceptAction(incCoin, incPoint);
    }

    public void ScTradeSendAccept(ISFSObject dt)
    {
        double index = dt.GetDouble("T1");
        UserDataManager.GetInstance().Trade.DeleteSendDealer(index);

        int count = dt.GetInt("T2");
        UserDataManager.GetInstance().Trade.UpdateSendCount(count);

        int Coin = dt.GetInt("T3");
        int incCoin = Coin - UserDataManager.GetInstance().Player.GetCoin();
        UserDataManager.GetInstance().Player.UpdateCoin(Coin);
        int incPoint = 0;

        if (dt.IsNull("T4") == false)
        {
            incPoint = dt.GetInt("T4");
        }

        NetworkEventDispatcher.GetInstance().ScTradeSendAcceptAction(incCoin, incPoint);
    }

    public void ScTradeReceiveRefuse(ISFSObject dt)
    {
        double index = dt.GetDouble("T1");
        UserDataManager.GetInstance().Trade.DeleteReceiveDealer(index);
        NetworkEventDispatcher.GetInstance().ScTradeReceiveRefuseAction();
    }

    public void ScTradeSendRefuse(ISFSObject dt)
    {
        double index = dt.GetDouble("T1");
        UserDataManager.GetInstance().Trade.DeleteSendDealer(index);
        NetworkEventDispatcher.GetInstance().ScTradeSendRefuseAction();
    }

    /// <summary>
    /// Settles a sent trade like ScTradeSendAccept, but T4 is required and stored as the player's
    /// points, and the coin gain is shown in a popup.
    /// </summary>
    public void ScTradeForceTrade(ISFSObject dt)
    {
        double index = dt.GetDouble("T1");
        UserDataManager.GetInstance().Trade.DeleteSendDealer(index);

        int count = dt.GetInt("T2");
        UserDataManager.GetInstance().Trade.UpdateSendCount(count);

        int Coin = dt.GetInt("T3");
        int incCoin = Coin - UserDataManager.GetInstance().Player.GetCoin();
        UserDataManager.GetInstance().Player.UpdateCoin(Coin);

        int Point = dt.GetInt("T4");
        UserDataManager.GetInstance().Player.UpdatePoint(Point);

        string alramMessage = GameDataManager.GetInstance().GetLang("UI_TASK_MONEY") + ": +" + incCoin;
        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(alramMessage, false);
        NetworkEventDispatcher.GetInstance().ScTradeForceTradeAction();
    }
}
