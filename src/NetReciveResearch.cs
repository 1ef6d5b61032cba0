/*
 * Applies research data from the server. The upgrade handler stores the new level, upgrade count,
 * exploit and waiting time. It then adds the research's stat bonus to every hero and raises the
 * upgrade event. For the research type ID 3 it also sets the level of the linked battle formation.
 * The info handler loads levels for research IDs 1 to 22 and the count from R23. It then marks
 * research data as loaded and raises the info event only when asked.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using Sfs2X.Entities.Data;
using UnityEngine;
using System.Collections.Generic;
using Util;


public class NetReciveResearch : NetReciveBase
{

	public NetReciveResearch()
	{

	}

	// 연구 업그레이드.
	public void ScResearchUpgrade(ISFSObject dt)
	{
		int typeidx = dt.GetInt("R1");
		int level = dt.GetInt("R2");
		int count = dt.GetInt("R3");
		int exploit = dt.GetInt("R4");

		ISFSObject dtWaittingTime = dt.GetSFSObject("R5");

		UserDataManager.GetInstance().Research.SetResearchLevel(typeidx, level);
		UserDataManager.GetInstance().Research.SetUpgradeCount(count);
		UserDataManager.GetInstance().Player.UpdateExploit(exploit);

		SMReceiveManager.GetInstance().AddWaittingTime(dtWaittingTime);

		// The stat change runs after the level is stored and before the event, so listeners see
		// the updated heroes.
		ResearchLevelUpStatChange(typeidx);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScResearchUpgradeAction();
		VoGdResearch research = GameDataManager.GetInstance().GetResearchData(typeidx);
		if(research == null) return;
		// Only research with type ID 3 goes on to the battle formation step. It stops at the first
		// lookup that returns null, and the formation gets the same level as the research.
		if(research.EResearchTypeID != 3) return;
		VoGdBattleFormaion battleFormationData = GameDataManager.GetInstance().GetBattleFormationDataByEResearchID(research.idx);
		if(battleFormationData == null) return;
		VoUdBattleFormation battleFormationVO = UserDataManager.GetInstance().BattleFormation.GetBattleFormationToEBattleFormationID(battleFormationData.idx);
		if(battleFormationVO == null) return;
		battleFormationVO.SetLevel(level);
	}

	/// <summary>
	/// Only research of type ID 1 changes heroes. Each matching idx adds its matching stat amount
	/// to every hero. For example, NormalAttack 5 raises each hero's NormalAttack by 5 on every
	/// call. The idx values 2 and 8 change nothing.
	/// </summary>
	private void ResearchLevelUpStatChange(int eresearchid)
	{
		VoGdResearch edtResearch = GameDataManager.GetInstance().GetResearchData(eresearchid);

		List<VoUdHero> herolist = UserDataManager.GetInstance().Hero.GetAllHero();

		if(edtResearch.EResearchTypeID == 1)
		{
			if(edtResearch.idx == 1 && herolist != null)
			{
				foreach(VoUdHero vo in herolist)
					vo.NormalAttack += edtResearch.NormalAttack;
			}
			else if(edtResearch.idx == 2)
			{
			}
			else if(edtResearch.idx == 3 && herolist != null)
			{
				foreach(VoUdHero vo in herolist)
					vo.SkillAttack += edtResearch.SkillAttack;
			}
			else if(edtResearch.idx == 4 && herolist != null)
			{
				foreach(VoUdHero vo in herolist)
					vo.NormalDefence += edtResearch.NormalDefence;
			}
			else if(edtResearch.idx == 5 && herolist != null)
			{
				foreach(VoUdHero vo in herolist)
					vo.SkillDefence += edtResearch.SkillDefence;
			}
			else if(edtResearch.idx == 6 && herolist != null)
			{
				foreach(VoUdHero vo in herolist)
					vo.MagicAttack += edtResearch.MagicAttack;
			}
			else if(edtResearch.idx == 7 && herolist != null)
			{
				foreach(VoUdHero vo in herolist)
					vo.MagicDefence += edtResearch.MagicDefence;
			}
			else if(edtResearch.idx == 8)
			{
				
			}
		}
	}


	// 연구 정보.
	public void ScResearchInfo(ISFSObject isfsobj, bool receiveaction)
	{
		// A null object returns early and leaves isResearchLoadComp unchanged.
		if(isfsobj == null) return;

		// Reads keys R1 to R22 as the levels of research IDs 1 to 22. R23 holds the upgrade count.
		for(int i = 1; i < 23; i++)
		{
			int level = isfsobj.GetInt("R" + i);
			UserDataManager.GetInstance().Research.SetResearchLevel(i, level);
		}

		UserDataManager.GetInstance().Research.SetUpgradeCount(isfsobj.GetInt("R23"));

		GameDataManager.GetInstance().isResearchLoadComp = true;
		// The load flag is set in every case, but the event is raised only when receiveaction is
		// true.
		if(receiveaction)
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScResearchInfoAction();
		}
	}
}
