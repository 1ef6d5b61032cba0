using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

// The PLAYER_INFO reply of entering a server (notes/protocol.md §2, §9), as the game server stand-in builds it for a new character,
// handed to the client's reply handler the way NetWorkManager does: an EXTENSION_RESPONSE event with the reply's cmd and params.
[Collection("Engine")]
public class PlayerInfoTests
{
    [Fact]
    public void PlayerInfoFillsThePlayerAndHeroes()
    {
        Download.StartLevel();
        long now = GameServer.PlayerState.Now();
        var state = GameServer.PlayerState.FromSeed(1001, "Marcus", now);
        var reply = SFSObject.NewFromBinaryData(state.PlayerInfo(now).ToBinary());   // through the wire codec, as it arrives
        var popups = new List<string>();   // the handler shows any exception it catches in a message popup
        PopupEventDispatcher.OpenMsgPopupEventDelegate onPopup = (type, msg, title, ok) => popups.Add(msg);
        PopupEventDispatcher.GetInstance().OpenMsgPopupEvent += onPopup;
        try
        {
            SMReceiveManager.GetInstance().OnExtensionResponse(new SFSEvent(SFSEvent.EXTENSION_RESPONSE,
                new Hashtable { ["cmd"] = "PLAYER_INFO", ["params"] = reply }));
        }
        finally
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupEvent -= onPopup;
            EngineHost.Reset();   // drops the "city" level the handler asked for, before any frame builds it
        }

        Assert.Empty(popups);
        var ud = UserDataManager.GetInstance();
        Assert.Equal("Marcus", ud.Player.GetNickName());
        Assert.Equal(1001, ud.Player.GetOwnerPlayerID());
        Assert.Equal(state.Buildings[0], ud.Player.GetLevel());
        Assert.Equal(state.Coin, ud.Player.GetCoin());
        Assert.Equal(state.Food, ud.Player.GetFood());
        Assert.Equal(state.Heroes.Count, ud.Hero.GetAllHero().Count);
        var hero = ud.Hero.GetHero(state.Heroes[0].OwnerHeroID);
        Assert.Equal(state.Heroes[0].EHeroID, hero.EHeroID);
        Assert.Equal(state.Heroes[0].Level, hero.Level);
        Assert.NotNull(ud.City.GetCity(state.ECityID));   // the handler's last step before Application.LoadLevel("city")
    }

}
