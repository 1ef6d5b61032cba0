using Sfs2X.Entities.Data;
using Model.UserData.vo;
using Model.GameData.vo;

/// <summary>
/// Handles the hero replies (HERO_*): the owned and waiting heroes, training, experience,
/// recruiting and dismissing, rebirth, stat rerolls and awakening. Every reply that changes a hero
/// carries the whole hero under H1 in the layout GetConvertHero reads, and the hero is stored in
/// place through DaoUdHero, so screens holding that hero object see the new values. Resource
/// totals that come with a reply (coin, point, exploit...) are the player's new totals, not
/// amounts to add.
/// </summary>
public class NetReciveHero : NetReciveBase
{
	public NetReciveHero()
	{
	}

	/// <summary>
	/// One hero: H1 (double) OwnerHeroID, then ints H2 EHeroID, H3 Level, H4 Exp, H5 SoldierCount,
	/// H6 LeaderShip, H7 Brave, H8 Intellect, H9 ESoldierTitleID, H10 RebirthCount, H11
	/// ETrainingTypeID, H12 ETrainingTimeID, H13 RemainTime (seconds), H14 IsRecruit, H15
	/// NewLeaderShip, H16 NewBrave, H17 NewIntellect, H18 RebirthValue, H19 NormalAttack, H20
	/// NormalDefence, H21 SkillAttack, H22 SkillDefence, H23 MagicAttack, H24 MagicDefence, doubles
	/// H25 CounterAttack, H26 Resist, H27 Critical, H28 Evasion, and ints H29 to H31 the A, B and C
	/// awakening items already fed to the hero. A missing key reads as 0. A null object gives null,
	/// which SMReceiveManager.AddNewHero treats as "no hero".
	/// </summary>
	public VoUdHero GetConvertHero(ISFSObject dt)
	{
		if (dt == null)
		{
			return null;
		}

		VoUdHero hero = new VoUdHero();
		hero.OwnerHeroID = dt.GetDouble("H1");
		hero.EHeroID = dt.GetInt("H2");
		hero.Level = dt.GetInt("H3");
		hero.Exp = dt.GetInt("H4");
		hero.SoldierCount = dt.GetInt("H5");
		hero.LeaderShip = dt.GetInt("H6");
		hero.Brave = dt.GetInt("H7");
		hero.Intellect = dt.GetInt("H8");
		hero.ESoldierTitleID = dt.GetInt("H9");
		hero.RebirthCount = dt.GetInt("H10");
		hero.ETrainingTypeID = dt.GetInt("H11");
		hero.ETrainingTimeID = dt.GetInt("H12");
		hero.RemainTime = dt.GetInt("H13");
		hero.IsRecruit = dt.GetInt("H14");
		hero.NewLeaderShip = dt.GetInt("H15");
		hero.NewBrave = dt.GetInt("H16");
		hero.NewIntellect = dt.GetInt("H17");
		hero.RebirthValue = dt.GetInt("H18");
		hero.NormalAttack = dt.GetInt("H19");
		hero.NormalDefence = dt.GetInt("H20");
		hero.SkillAttack = dt.GetInt("H21");
		hero.SkillDefence = dt.GetInt("H22");
		hero.MagicAttack = dt.GetInt("H23");
		hero.MagicDefence = dt.GetInt("H24");
		hero.CounterAttack = dt.GetDouble("H25");
		hero.Resist = dt.GetDouble("H26");
		hero.Critical = dt.GetDouble("H27");
		hero.Evasion = dt.GetDouble("H28");
		hero.AAwakeningItem = dt.GetInt("H29");
		hero.BAwakeningItem = dt.GetInt("H30");
		hero.CAwakeningItem = dt.GetInt("H31");
		return hero;
	}

	/// <summary>
	/// HERO_LIST (a page of waiting heroes): H1 the total number of waiting heroes on the server,
	/// which the recruit tab compares with what it holds to decide whether to page on, and H2 the
	/// heroes of this page. Heroes already held are updated in place, new ones are appended.
	/// </summary>
	public void ScHeroList(ISFSObject dt)
	{
		UserDataManager.GetInstance().Hero.WaittingHeroCnt = dt.GetInt("H1");

		ISFSArray heroes = dt.GetSFSArray("H2");
		if (heroes != null)
		{
			for (int i = 0; i < heroes.Size(); i++)
			{
				UserDataManager.GetInstance().Hero.SetHero(GetConvertHero(heroes.GetSFSObject(i)), false);
			}
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroListAction();
	}

	/// <summary>
	/// HERO_START: H1 the hero now in training, H2 the coin total and H3 the point total (each
	/// only when sent; the time chosen costs one or the other).
	/// </summary>
	public void ScHeroTrainingStart(ISFSObject dt)
	{
		StoreHero(dt);

		if (!dt.IsNull("H2"))
		{
			UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("H2"));
		}
		if (!dt.IsNull("H3"))
		{
			UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("H3"));
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroTrainingStartAction();
	}

	/// <summary>
	/// HERO_END (training stopped by the player): H1 the hero out of training, H2 the point total
	/// when sent.
	/// </summary>
	public void ScHeroTrainingEnd(ISFSObject dt)
	{
		StoreHero(dt);

		if (!dt.IsNull("H2"))
		{
			UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("H2"));
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroTrainingEndAction();
	}

	/// <summary>
	/// HERO_TYPE (training mode changed): H1 the hero with its new ETrainingTypeID, H2 the point
	/// total when sent.
	/// </summary>
	public void ScTrainingTypeChange(ISFSObject dt)
	{
		StoreHero(dt);

		if (!dt.IsNull("H2"))
		{
			UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("H2"));
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroTrainingTypeAction();
	}

	/// <summary>
	/// HERO_ADDEXPLOIT (experience bought with exploit or an experience book): H1 the hero, H2 the
	/// exploit total and H3 the experience-book count when sent, and H4 the experience-boost
	/// waiting time (the W1..W4 object of a waiting time) when the boost starts a cool-down.
	/// </summary>
	public void ScExploitAddExp(ISFSObject dt)
	{
		StoreHero(dt);

		if (!dt.IsNull("H2"))
		{
			UserDataManager.GetInstance().Player.UpdateExploit(dt.GetInt("H2"));
		}
		if (!dt.IsNull("H3"))
		{
			UserDataManager.GetInstance().Player.UpdateExpBook(dt.GetInt("H3"));
		}
		if (!dt.IsNull("H4"))
		{
			SMReceiveManager.GetInstance().AddWaittingTime(dt.GetSFSObject("H4"));
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroAddExpAction();
	}

	/// <summary>
	/// HERO_ADDPOINT (experience bought with points): H1 the hero, H2 the point total when sent.
	/// </summary>
	public void ScPointAddExp(ISFSObject dt)
	{
		StoreHero(dt);

		if (!dt.IsNull("H2"))
		{
			UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("H2"));
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroAddExpAction();
	}

	/// <summary>
	/// HERO_RECRUIT: H1 the hired hero (IsRecruit above 0, so it moves to the active list), H2 the
	/// coin total and H3 the number of waiting heroes left, each when sent.
	/// </summary>
	public void ScHeroRecruit(ISFSObject dt)
	{
		StoreHero(dt);

		if (!dt.IsNull("H2"))
		{
			UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("H2"));
		}
		if (!dt.IsNull("H3"))
		{
			UserDataManager.GetInstance().Hero.WaittingHeroCnt = dt.GetInt("H3");
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroRecruitAction();
	}

	/// <summary>
	/// HERO_FIRE: H1 (double) the dismissed hero's OwnerHeroID. Its items go back to the
	/// inventory, it leaves every formation slot, and it is removed from the owned and the
	/// awakening lists.
	/// </summary>
	public void ScHeroFire(ISFSObject dt)
	{
		double ownerheroid = dt.GetDouble("H1");

		UserDataManager.GetInstance().Item.DisMountItem(ownerheroid);
		UserDataManager.GetInstance().BattleFormation.ReleaseOwnerHero(ownerheroid);

		VoUdHero hero = UserDataManager.GetInstance().Hero.GetHero(ownerheroid);
		if (hero != null)
		{
			UserDataManager.GetInstance().Hero.GetAllHero().Remove(hero);
		}
		UserDataManager.GetInstance().Hero.DeleteAwakeHero(ownerheroid);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroFireAction();
	}

	/// <summary>
	/// HERO_CHECK (answer to the level/training poll): H1 the hero as the server has it. When the
	/// hero was in training before and no longer is, the training-complete notice is sent with its
	/// id as well.
	/// </summary>
	public void ScHeroCheck(ISFSObject dt)
	{
		VoUdHero hero = GetConvertHero(dt.GetSFSObject("H1"));
		if (hero == null)
		{
			return;
		}

		VoUdHero prev = UserDataManager.GetInstance().Hero.GetHero(hero.OwnerHeroID);
		bool wasTraining = prev != null && 0 < prev.ETrainingTimeID;

		UserDataManager.GetInstance().Hero.SetHero(hero, false);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroCheckAction();

		if (wasTraining && hero.ETrainingTimeID <= 0)
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().HeroTrainingComplateAction(hero.OwnerHeroID);
		}
	}

	/// <summary>
	/// HERO_REBIRTH: H1 the reborn hero.
	/// </summary>
	public void ScHeroRebirth(ISFSObject dt)
	{
		StoreHero(dt);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroRebirthAction();
	}

	/// <summary>
	/// HERO_AWAKENINGLIST: H1 the heroes that can be awakened. The list replaces the stored one.
	/// </summary>
	public void ScAwakeningHeroList(ISFSObject dt)
	{
		UserDataManager.GetInstance().Hero.ClearAwakeHeroList();

		ISFSArray heroes = dt.GetSFSArray("H1");
		if (heroes != null)
		{
			for (int i = 0; i < heroes.Size(); i++)
			{
				UserDataManager.GetInstance().Hero.SetAwakeHero(GetConvertHero(heroes.GetSFSObject(i)));
			}
		}

		GameDataManager.GetInstance().isArousal = true;

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAwakeHeroInfoAction();
	}

	/// <summary>
	/// HERO_AWAKENINGCOUNT (awakening items fed to a hero): H1 the hero with its fed counts
	/// (H29..H31), H2 the player's A, B and C awakening item totals (int[3]) when sent. The hero is
	/// updated wherever it is held, in the owned list, the awakening list or both.
	/// </summary>
	public void ScCAwakeningCount(ISFSObject dt)
	{
		VoUdHero hero = GetConvertHero(dt.GetSFSObject("H1"));
		if (hero != null)
		{
			UpdateHeldHero(hero);
		}

		int[] counts = dt.GetIntArray("H2");
		if (counts != null && counts.Length >= 3)
		{
			UserDataManager.GetInstance().Player.UpdateAwakeningCount(counts[0], counts[1], counts[2]);
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAwakeningAction();
	}

	/// <summary>
	/// HERO_AWAKENING: H1 the awakened hero (same OwnerHeroID, the awakened EHeroID). The hero
	/// stays an awakening candidate only when its new hero row has a further AwakeningEHeroID (the
	/// rule SMReceiveManager.AddNewHero uses); otherwise the tab is told to drop it.
	/// </summary>
	public void ScHeroAwakening(ISFSObject dt)
	{
		VoUdHero hero = GetConvertHero(dt.GetSFSObject("H1"));
		bool delete = true;

		if (hero != null)
		{
			if (UserDataManager.GetInstance().Hero.GetHero(hero.OwnerHeroID) != null)
			{
				UserDataManager.GetInstance().Hero.SetHero(hero, false);
			}

			VoGdHero heroData = GameDataManager.GetInstance().GetHeroData(hero.EHeroID);
			if (heroData != null && heroData.AwakeningEHeroID > 0)
			{
				UserDataManager.GetInstance().Hero.SetAwakeHero(hero);
				delete = false;
			}
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAwakenHeroAction(delete);
	}

	/// <summary>
	/// HERO_FIRSTHERO (tutorial): H1 the hero given, when sent (stored like any new hero), and H2
	/// the player's tutorial index, so the battle map does not ask again.
	/// </summary>
	public void ScFirstHero(ISFSObject dt)
	{
		if (!dt.IsNull("H1"))
		{
			SMReceiveManager.GetInstance().AddNewHero(dt.GetSFSObject("H1"));
		}

		UserDataManager.GetInstance().Player.UpdateTutorialIndex(dt.GetInt("H2"));
	}

	/// <summary>
	/// HERO_RESETSTAT (stat reroll): H1 the hero with the rolled NewLeaderShip/NewBrave/
	/// NewIntellect, H2 the exploit total, H3 the point total and H4 the free rerolls left, each
	/// when sent.
	/// </summary>
	public void ScResetStat(ISFSObject dt)
	{
		StoreHero(dt);

		if (!dt.IsNull("H2"))
		{
			UserDataManager.GetInstance().Player.UpdateExploit(dt.GetInt("H2"));
		}
		if (!dt.IsNull("H3"))
		{
			UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("H3"));
		}
		if (!dt.IsNull("H4"))
		{
			UserDataManager.GetInstance().Player.UpdateFreeResetHeroStat(dt.GetInt("H4"));
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScResetStatAction();
	}

	/// <summary>
	/// HERO_CHANGESTAT (rolled stats kept): H1 the hero with the kept stats.
	/// </summary>
	public void ScChangeStat(ISFSObject dt)
	{
		StoreHero(dt);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScChangeStatAction();
	}

	/// <summary>
	/// Stores the hero under H1 in the owned list (updated in place when already held).
	/// </summary>
	private void StoreHero(ISFSObject dt)
	{
		VoUdHero hero = GetConvertHero(dt.GetSFSObject("H1"));
		UserDataManager.GetInstance().Hero.SetHero(hero, false);
	}

	/// <summary>
	/// Updates a hero in the lists that already hold it, without adding it to either.
	/// </summary>
	private void UpdateHeldHero(VoUdHero hero)
	{
		if (UserDataManager.GetInstance().Hero.GetHero(hero.OwnerHeroID) != null)
		{
			UserDataManager.GetInstance().Hero.SetHero(hero, false);
		}
		if (UserDataManager.GetInstance().Hero.GetAwakeHero(hero.OwnerHeroID) != null)
		{
			UserDataManager.GetInstance().Hero.SetAwakeHero(hero);
		}
	}
}
