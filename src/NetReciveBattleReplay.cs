/*
 * Handles battle replay messages. ScBattleReplayList turns the List array into
 * VoUdBattleReplayInfo entries and passes them to ScBattleReplayListAction without storing them.
 * ScBattleReplayInfo loads one replay's army, seed, battle data and result into the managers, then
 * sets ScreenChange to 4.
 */
using System.Collections.Generic;
using Model.GameData.vo;
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetReciveBattleReplay : NetReciveBase
{

  public void ScBattleReplayList(ISFSObject dt)
	{
		ISFSArray replayArray = dt.GetSFSArray("List");
		List<VoUdBattleReplayInfo> list = new List<VoUdBattleReplayInfo>();
		for (int i = 0; i < replayArray.Size(); i++)
		{
			VoUdBattleReplayInfo voUdBattleReplayInfo = new VoUdBattleReplayInfo();
			ISFSObject replayObject = replayArray.GetSFSObject(i);
			// Keys R1 to R4 are the replay id, nickname, player level and battle army id.
			double replayId = replayObject.GetDouble("R1");
			string nickname = replayObject.GetUtfString("R2");
			int playerLevel = replayObject.GetInt("R3");
			int battleArmyId = replayObject.GetInt("R4");
			voUdBattleReplayInfo.Ownerbattlereplayid = replayId;
			voUdBattleReplayInfo.Nickname = nickname;
			voUdBattleReplayInfo.Playerlevel = playerLevel;
			voUdBattleReplayInfo.Ebattlearmyid = battleArmyId;
			list.Add(voUdBattleReplayInfo);
			Debug.Log(string.Concat(new object[]
			{
				"Replay ID: ",
				replayId,
				" EID: ",
				battleArmyId,
				" Nickname: ",
				voUdBattleReplayInfo.Nickname
			}));
		}
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScBattleReplayListAction(list);
	}

	public void ScBattleReplayInfo(ISFSObject dt)
	{
		int battleArmyId = dt.GetInt("R2");
		int randomSeed = dt.GetInt("R3");
		// NPC data is built from the army id in R2 and flagged with IsBattleReport. The seed from
		// R3 is stored before ScreenChange is set.
		BattleNpcData battleNpcData = new BattleNpcData(battleArmyId, null);
		battleNpcData.IsBattleReport = true;
		GameDataManager.GetInstance().RandomSeed = randomSeed;
		UserDataManager.GetInstance().Player.SetPlayBattleEArmyData(battleNpcData);
		// The whole message goes to AddBattleInfo, and R4 to R6 supply the win flag and the
		// attacker and defender HP.
		UserDataManager.GetInstance().BattleInfo.BattleUserData = SMReceiveManager.GetInstance().AddBattleInfo(dt);
		UserDataManager.GetInstance().ResourceBattleIsWin = dt.GetInt("R4");
		UserDataManager.GetInstance().ResourceBattleAttHp = dt.GetInt("R5");
		UserDataManager.GetInstance().ResourceBattleDefHp = dt.GetInt("R6");
		GameDataManager.GetInstance().ScreenChange = 4;
	}
}
