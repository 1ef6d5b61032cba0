/// <summary>
/// Sends colosseum requests, including battles, replays, hero stat setup, item slots and battle
/// formations, through NetWorkManager.GetInstance.RequestMessage, each under a "Colosseum."
/// command. Each method creates a new SFSObject, writes its arguments under "C1", "C2" and later
/// keys in parameter order, and sends it right away. Hero, player and replay ids are written with
/// PutDouble, while type, item, slot and stat values are written with PutInt. So a key's type
/// depends on the command. For example, C2 is an int in CsColosseumItemEquip, and in
/// CsColosseumArrangeHero it is a double.
/// </summary>
public class NetSendColosseum : NetSendBase 
{
	public NetSendColosseum()
	{
	}
	
	public void CsColosseumInfo()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// The INFO, BUYCOUNT, INITTIME, HEROINFO and FORMATIONINFO requests all send an empty
		// body, so only the command name tells them apart.
		NetWorkManager.GetInstance.RequestMessage("Colosseum.INFO", sfsObject);
	}
	
	public void CsColosseumBuyCount()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Colosseum.BUYCOUNT", sfsObject);
	}
	
	public void CsColosseumReceiveRequital(int typeid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", typeid);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.REQUITAL", sfsObject);
	}
	
	public void CsColosseumInitTime()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Colosseum.INITTIME", sfsObject);
	}
	
	public void CsColosseumBattle(double ownerplayerid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// The opponent is identified only by a double player id in C1.
		sfsObject.PutDouble("C1", ownerplayerid);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.BATTLE", sfsObject);
	}
	
	public void CsColosseumReplay(double replayid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// The replay id is written as a double under C1, and nothing else is sent.
		sfsObject.PutDouble("C1", replayid);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.REPLAY", sfsObject);
	}
	
	public void CsColosseumBuyItem(int itemid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", itemid);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.BUYITEM", sfsObject);
	}
	
	public void CsColosseumHeroInfo()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Colosseum.HEROINFO", sfsObject);
	}
	
	/// <summary>
	/// The hero id goes in C1 as a double, and the ten stat values go in C2 through C11 as ints.
	/// soldiercount takes C2, leadership C3, and so on through magicdefence in C11. If a parameter
	/// is inserted or reordered, every later key moves with it.
	/// </summary>
	public void CsColosseumSetHeroStat(double heroid, int soldiercount, int leadership, int brave, int intellect, int normalattack, int normaldefence, int skillattack, int skilldefence, int magicattack, int magicdefence)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("C1", heroid);
		sfsObject.PutInt("C2", soldiercount);
		sfsObject.PutInt("C3", leadership);
		sfsObject.PutInt("C4", brave);
		sfsObject.PutInt("C5", intellect);
		sfsObject.PutInt("C6", normalattack);
		sfsObject.PutInt("C7", normaldefence);
		sfsObject.PutInt("C8", skillattack);
		sfsObject.PutInt("C9", skilldefence);
		sfsObject.PutInt("C10", magicattack);
		sfsObject.PutInt("C11", magicdefence);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.SETSTAT", sfsObject);
	}
	
	public void CsColosseumReturnHeroStat(double heroid, int typeid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("C1", heroid);
		// typeid goes in C2, after the double hero id in C1.
		sfsObject.PutInt("C2", typeid);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.RETURNSTAT", sfsObject);
	}
	
	/// <summary>
	/// The item id goes in C2 and the slot index in C3. CsColosseumItemRelease and
	/// CsColosseumOpenSlot send no item id, so their slot index sits in C2.
	/// </summary>
	public void CsColosseumItemEquip(double heorid, int itemid, int idx)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("C1", heorid);
		sfsObject.PutInt("C2", itemid);
		sfsObject.PutInt("C3", idx);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.EQUIP", sfsObject);
	}
	
	public void CsColosseumItemRelease(double heorid, int idx)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("C1", heorid);
		sfsObject.PutInt("C2", idx);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.RELEASE", sfsObject);
	}
	
	public void CsColosseumOpenSlot(double heorid, int idx)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("C1", heorid);
		sfsObject.PutInt("C2", idx);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.OEPNSLOT", sfsObject);
	}
	
	/// <summary>
	/// Sends only the hero id, so no slot index is given; compare CsColosseumOpenSlot, which sends
	/// one.
	/// </summary>
	public void CsColosseumInitSlot(double heorid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("C1", heorid);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.INITSLOT", sfsObject);
	}
	
	/// <summary>
	/// CsColosseumRandom and CsColosseumSetRandomStat build the same single-key body and differ
	/// only in the command name.
	/// </summary>
	public void CsColosseumRandom(double heorid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("C1", heorid);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.RANDOM", sfsObject);
	}
	
	public void CsColosseumSetRandomStat(double heorid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("C1", heorid);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.SETRANDOMSTAT", sfsObject);
	}
	
	public void CsColosseumBattleFormationInfo()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Colosseum.FORMATIONINFO", sfsObject);
	}
	
	public void CsColosseumSelectFormationInfo(int ebattleformationid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// Only the formation id is sent, as an int in C1.
		sfsObject.PutInt("C1", ebattleformationid);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.SELECT", sfsObject);
	}
	
	/// <summary>
	/// The types alternate: an int formation id in C1, a double hero id in C2 and an int position
	/// in C3.
	/// </summary>
	public void CsColosseumArrangeHero(int ebattleformationid, double ownerheroid, int positionindex)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", ebattleformationid);
		sfsObject.PutDouble("C2", ownerheroid);
		sfsObject.PutInt("C3", positionindex);
		NetWorkManager.GetInstance.RequestMessage("Colosseum.ARRANGE", sfsObject);
	}
}
