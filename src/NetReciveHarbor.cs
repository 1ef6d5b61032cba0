using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// Harbor (port) replies: the port popup on the world map (info, transport, conquest, give-up) and
/// the harbor battle (join, waiting room, buffs, start). Keys start with H, as in the requests.
/// </summary>
public class NetReciveHarbor : NetReciveBase
{
	public NetReciveHarbor()
	{
	}

	/// <summary>
	/// H1 harbor id, H2 owning guild id, H3 owner name shown in the popup; H4 and H5 are the
	/// player's daily transports in total and left. The world map opens the port popup on the
	/// event.
	/// </summary>
	public void ScHarborInfo(ISFSObject dt)
	{
		UserDataManager.GetInstance().Harbor.SetPortData(dt.GetInt("H1"), dt.GetDouble("H2"), dt.GetUtfString("H3"));
		UserDataManager.GetInstance().Guild.UpdateHarborTotalCount(dt.GetInt("H4"));
		UserDataManager.GetInstance().Guild.UpdateHarborReciveCount(dt.GetInt("H5"));

		WorldEventDispatcher.GetInstance().OnReceivePortInforAction();
	}

	/// <summary>
	/// Collected goods: H1 food, H2 coin, H3 exploit, H4 fame, H5 gold, each the amount gained, and
	/// H6 the transports left today. The amounts go to the popup in that order.
	/// </summary>
	public void ScHarborTransport(ISFSObject dt)
	{
		int food = dt.GetInt("H1");
		int coin = dt.GetInt("H2");
		int exploit = dt.GetInt("H3");
		int fame = dt.GetInt("H4");
		int gold = dt.GetInt("H5");

		UserDataManager.GetInstance().Player.AddFood(food);
		UserDataManager.GetInstance().Player.AddCoin(coin);
		UserDataManager.GetInstance().Player.AddExploit(exploit);
		UserDataManager.GetInstance().Player.AddFame(fame);
		UserDataManager.GetInstance().Player.AddPoint(gold);
		UserDataManager.GetInstance().Guild.UpdateHarborReciveCount(dt.GetInt("H6"));

		WorldEventDispatcher.GetInstance().OnReceivePortTransPortAction(food, coin, exploit, fame, gold);
	}

	/// <summary>
	/// Reply to a conquest, command HRBOR_CONQUEST as the server spells it: H1 harbor id, H2 owning
	/// guild id, H3 owner name afterwards. The port popup is shown again with them.
	/// </summary>
	public void ScHarborConquest(ISFSObject dt)
	{
		UserDataManager.GetInstance().Harbor.SetPortData(dt.GetInt("H1"), dt.GetDouble("H2"), dt.GetUtfString("H3"));

		WorldEventDispatcher.GetInstance().OnReceivePortInforAction();
	}

	/// <summary>
	/// H1 harbor id, H2 owning guild id, H3 owner name after the guild gave the port up; the popup
	/// closes on the event.
	/// </summary>
	public void ScHarborGiveUp(ISFSObject dt)
	{
		UserDataManager.GetInstance().Harbor.SetPortData(dt.GetInt("H1"), dt.GetDouble("H2"), dt.GetUtfString("H3"));

		WorldEventDispatcher.GetInstance().OnReceivePortGiveUpAction();
	}

	/// <summary>
	/// Push: the harbor battle is open for entry, so the footer's world battle button lights up
	/// (flag 1).
	/// </summary>
	public void ScHarborOpen(ISFSObject dt)
	{
		SetWorldBattleFlag(1);
	}

	/// <summary>
	/// Push: the harbor battle is over, so the world battle button goes back to its idle look
	/// (flag 0).
	/// </summary>
	public void ScHarborClose(ISFSObject dt)
	{
		SetWorldBattleFlag(0);
	}

	/// <summary>
	/// Reply to joining the harbor battle: H1 the defending (home) side, H2 the attacking (away)
	/// side, H3 the seconds left before the battle, H4 and H5 the player's attack and defence buff.
	/// A side is H1 owning guild id (0 or less: the harbor's NPC army, named by H2 the harbor NPC
	/// id), H3 guild name, H4 guild mark, H5 mark level, H6 guild level, H7 country type, H8 the
	/// members' battle data (the S1.. keys of SMReceiveManager.AddBattleInfo). The waiting room
	/// (screen 18) reads both sides when it opens.
	/// </summary>
	public void ScHarborJoin(ISFSObject dt)
	{
		ISFSObject home = dt.GetSFSObject("H1");
		if (home.GetDouble("H1") <= 0)
		{
			UserDataManager.GetInstance().Harbor.SetHomeTeam(home.GetInt("H2"));
		}
		else
		{
			UserDataManager.GetInstance().Harbor.SetHomeTeam(home.GetDouble("H1"), home.GetUtfString("H3"), home.GetInt("H4"), home.GetInt("H5"), home.GetInt("H6"), ConvertMembers(home.GetSFSArray("H8")), home.GetInt("H7"));
		}

		ISFSObject away = dt.GetSFSObject("H2");
		UserDataManager.GetInstance().Harbor.SetAwayTeam(away.GetDouble("H1"), away.GetUtfString("H3"), away.GetInt("H4"), away.GetInt("H5"), away.GetInt("H6"), ConvertMembers(away.GetSFSArray("H8")), away.GetInt("H7"));

		UserDataManager.GetInstance().Harbor.remaintime = dt.GetInt("H3");
		UserDataManager.GetInstance().Player.AttBuff = dt.GetInt("H4");
		UserDataManager.GetInstance().Player.DefBuff = dt.GetInt("H5");

		GameDataManager.GetInstance().ScreenChange = 18;
	}

	/// <summary>
	/// Push: a player entered the waiting room. H1 is that player's guild id, which picks the side,
	/// H2 the player's battle data.
	/// </summary>
	public void ScHarborEnter(ISFSObject dt)
	{
		Model.UserData.Dao.DaoUdHarbor harbor = UserDataManager.GetInstance().Harbor;
		if (harbor.GetHomeTeam() == null || harbor.GetAwayTeam() == null)
		{
			return;
		}

		double ownerGuildId = dt.GetDouble("H1");
		BattleUserData user = SMReceiveManager.GetInstance().AddBattleInfo(dt.GetSFSObject("H2"));
		if (harbor.IsHomeTeam(ownerGuildId))
		{
			harbor.AddHomeTeamUser(user);
		}
		else if (harbor.IsAwayTeam(ownerGuildId))
		{
			harbor.AddAwayTeamUser(user);
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHarborEnterAction();
	}

	/// <summary>
	/// Reply to leaving the waiting room: the battle data is dropped and the screen the player came
	/// from comes back.
	/// </summary>
	public void ScHarborExit(ISFSObject dt)
	{
		UserDataManager.GetInstance().Harbor.DeleteHarborBattleData();

		GameDataManager.GetInstance().ScreenChange = GameDataManager.GetInstance().OldScreenIndex;
	}

	/// <summary>
	/// Push: a player left the waiting room. H1 is that player's id; whichever side lists it drops
	/// it.
	/// </summary>
	public void ScHarborLeave(ISFSObject dt)
	{
		Model.UserData.Dao.DaoUdHarbor harbor = UserDataManager.GetInstance().Harbor;
		double ownerPlayerId = dt.GetDouble("H1");

		if (harbor.GetHomeTeam() != null)
		{
			harbor.DeleteHomeBattleUserData(ownerPlayerId);
		}
		if (harbor.GetAwayTeam() != null)
		{
			harbor.DeleteAwayBattleUserData(ownerPlayerId);
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHarborLeaveAction();
	}

	/// <summary>
	/// Reply to buying a buff: H1 true when it was bought. Then H2 and H3 are the player's attack
	/// and defence buff, H4 points and H5 exploit after paying. A refusal carries only H1; the
	/// waiting room shows a message for it.
	/// </summary>
	public void ScHarborBuff(ISFSObject dt)
	{
		bool isSuccess = dt.GetBool("H1");

		if (isSuccess)
		{
			int attBuff = dt.GetInt("H2");
			int defBuff = dt.GetInt("H3");
			UserDataManager.GetInstance().Player.AttBuff = attBuff;
			UserDataManager.GetInstance().Player.DefBuff = defBuff;
			UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("H4"));
			UserDataManager.GetInstance().Player.UpdateExploit(dt.GetInt("H5"));

			UpdateBuff(UserDataManager.GetInstance().Player.GetOwnerPlayerID(), attBuff, defBuff);
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHarborBuffAction(isSuccess);
	}

	/// <summary>
	/// Push: a player in the waiting room bought a buff. H1 player id, H2 attack and H3 defence
	/// buff.
	/// </summary>
	public void ScHarborBuffUpdate(ISFSObject dt)
	{
		UpdateBuff(dt.GetDouble("H1"), dt.GetInt("H2"), dt.GetInt("H3"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHarborBuffUpdateAction();
	}

	/// <summary>
	/// Push to the players in the waiting room when the battle is fought: H1 the result (1 win, 2
	/// loss, 3 draw), H2 the random seed, H3 the battle log lines (No|attacker|defender|result|wins,
	/// see VoBattLog). The battle screen (19) plays it on the two sides already stored.
	/// </summary>
	public void ScHarborStart(ISFSObject dt)
	{
		UserDataManager.GetInstance().HarborBattleWin = dt.GetInt("H1");
		GameDataManager.GetInstance().RandomSeed = dt.GetInt("H2");

		UserDataManager.GetInstance().BattleLog = new List<VoBattLog>();
		string[] logs = dt.GetUtfStringArray("H3");
		if (logs != null)
		{
			foreach (string s in logs)
			{
				VoBattLog log = new VoBattLog();
				log.SetData(s);
				UserDataManager.GetInstance().BattleLog.Add(log);
			}
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHarborBattleStartAction();

		Model.UserData.Dao.DaoUdHarbor harbor = UserDataManager.GetInstance().Harbor;
		if (harbor.GetHomeTeam() != null && harbor.GetAwayTeam() != null)
		{
			GameDataManager.GetInstance().ScreenChange = 19;
		}
	}

	/// <summary>
	/// Push with the countdown to the battle: H1 seconds.
	/// </summary>
	public void ScHarborStartTime(ISFSObject dt)
	{
		UserDataManager.GetInstance().Harbor.remaintime = dt.GetInt("H1");
	}

	/// <summary>
	/// Reply to the waiting room's once-a-minute request: H1 seconds left before the battle.
	/// </summary>
	public void ScHarborRemainTime(ISFSObject dt)
	{
		UserDataManager.GetInstance().Harbor.remaintime = dt.GetInt("H1");
	}

	/// <summary>
	/// Same flag and button as the login state's world flag; the city controller only exists in
	/// the city level.
	/// </summary>
	private void SetWorldBattleFlag(int flag)
	{
		UserDataManager.GetInstance().Player._worldFlg = flag;

		GameObject controller = GameObject.Find("VMController");
		if (controller != null)
		{
			controller.GetComponent<VMController>().eventChk("world", flag);
		}
	}

	private List<BattleUserData> ConvertMembers(ISFSArray members)
	{
		List<BattleUserData> list = new List<BattleUserData>();
		if (members != null)
		{
			for (int i = 0; i < members.Size(); i++)
			{
				list.Add(SMReceiveManager.GetInstance().AddBattleInfo(members.GetSFSObject(i)));
			}
		}
		return list;
	}

	/// <summary>
	/// Only the side that lists the player changes.
	/// </summary>
	private void UpdateBuff(double ownerPlayerId, int attBuff, int defBuff)
	{
		Model.UserData.Dao.DaoUdHarbor harbor = UserDataManager.GetInstance().Harbor;
		if (harbor.GetHomeTeam() != null)
		{
			harbor.UpdateHomeBuff(ownerPlayerId, attBuff, defBuff);
		}
		if (harbor.GetAwayTeam() != null)
		{
			harbor.UpdateAwayBuff(ownerPlayerId, attBuff, defBuff);
		}
	}
}
