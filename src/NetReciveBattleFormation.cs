/*
 * Loads and updates battle formations held in UserDataManager.BattleFormation.
 * ScBattleFormationInfo passes each object of the List array to AddBattleFormation.
 * ScFormationArrange and ScFormationSelect change stored formations and each raise their matching
 * network event.
 */
using System.Collections.Generic;
using Model.UserData.vo;
using Sfs2X.Entities.Data;

public class NetReciveBattleFormation : NetReciveBase
{
	/// <summary>
	/// Keys B1 to B5 fill hero slots 0 to 4, so B1 goes to slot 0 and B5 to slot 4. B6 to B9 give
	/// the formation id, type, level and selected flag. A null object adds nothing.
	/// </summary>
	public void AddBattleFormation(ISFSObject dt)
	{
		if (dt == null)
		{
			return;
		}
		VoUdBattleFormation voUdBattleFormation = new VoUdBattleFormation();
		for (int i = 1; i < 6; i++)
		{
			voUdBattleFormation.SetOwnerHeroID(i - 1, dt.GetDouble("B" + i));
		}
		voUdBattleFormation.SetOwnerBattleFormationID(dt.GetDouble("B6"));
		voUdBattleFormation.SetEBattleFormationID(dt.GetInt("B7"));
		voUdBattleFormation.SetLevel(dt.GetInt("B8"));
		voUdBattleFormation.SetIsSelected(dt.GetInt("B9"));
		UserDataManager.GetInstance().BattleFormation.AddBattleFormation(voUdBattleFormation);
	}

	public void ScFormationArrange(ISFSObject dt)
	{
		double formationId = dt.GetDouble("B1");
		double heroId = dt.GetDouble("B2");
		int position = dt.GetInt("B3");
		int oldPosition = dt.GetInt("B4");
		// A hero id of -1 clears the slot by storing 0. When B4 is not -1, the hero's previous
		// slot is cleared as well, which moves the hero. For example, hero 7 moving from position
		// 2 to 4 sets slot 4 to 7 and slot 2 to 0.
		if (heroId == -1.0)
		{
			UserDataManager.GetInstance().BattleFormation.SetOwnerHeroID(formationId, 0.0, position);
		}
		else
		{
			UserDataManager.GetInstance().BattleFormation.SetOwnerHeroID(formationId, heroId, position);
		}
		if (oldPosition != -1)
		{
			UserDataManager.GetInstance().BattleFormation.SetOwnerHeroID(formationId, 0.0, oldPosition);
		}
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFormationArrangeAction();
	}

	public void ScBattleFormationInfo(ISFSObject dt)
	{
		ScBattleFormationInfo(dt.GetSFSArray("List"));
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFormationInfoAction();
	}

	public void ScBattleFormationInfo(ISFSArray isfsary)
	{
		if (isfsary == null)
		{
			return;
		}
		for (int i = 0; i < isfsary.Size(); i++)
		{
			AddBattleFormation(isfsary.GetSFSObject(i));
		}
	}

	public void ScFormationSelect(ISFSObject dt)
	{
		double selectedFormationId = dt.GetDouble("B1");
		List<VoUdBattleFormation> battleFormationList = UserDataManager.GetInstance().BattleFormation.GetBattleFormationList();
		// Only formations whose id equals B1 end up selected; every other formation is set to 0.
		foreach (VoUdBattleFormation formation in battleFormationList)
		{
			if (formation.GetOwnerBattleFormationID() == selectedFormationId)
			{
				formation.SetIsSelected(1);
			}
			else
			{
				formation.SetIsSelected(0);
			}
		}
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFormationSelectAction();
	}
}
