/// <summary>
/// Sends guild requests, covering listing, creation, join requests, membership, notices, research
/// donations and opinion posts, under "Guild." commands. Each method fills a new SFSObject with its
/// arguments under "G1", "G2" and later keys in parameter order, and passes it to
/// NetWorkManager.GetInstance.RequestMessage. Paging is passed in two ways. Most lists take a page
/// index from the caller as given. The two opinion-changing methods instead turn a 1-based page
/// number into an offset, with a fixed page size of 4.
/// </summary>
public class NetSendGuild : NetSendBase
{
	public NetSendGuild()
	{
	}
	
	public void CsGuildList(int pageindex)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// The page index is sent as given, with no conversion to an offset.
		sfsObject.PutInt("G1", pageindex);
		NetWorkManager.GetInstance.RequestMessage("Guild.LIST", sfsObject);
	}
	
	/// <summary>
	/// Two strings and an int are packed in parameter order: the name in G1, the message in G2 and
	/// the mark id in G3.
	/// </summary>
	public void CsGuildCreate(string name, string message, int eguildmarkid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutUtfString("G1", name);
		sfsObject.PutUtfString("G2", message);
		sfsObject.PutInt("G3", eguildmarkid);
		NetWorkManager.GetInstance.RequestMessage("Guild.CREATE", sfsObject);
	}
	
	public void CsGuildSearch(string name)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutUtfString("G1", name);
		// The search text is sent as a UTF string under G1, exactly as the caller gives it.
		NetWorkManager.GetInstance.RequestMessage("Guild.SEARCH", sfsObject);
	}
	
	public void CsGuildRequest(double ownerguildid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// The target guild is given as a double id under G1.
		sfsObject.PutDouble("G1", ownerguildid);
		NetWorkManager.GetInstance.RequestMessage("Guild.REQUEST", sfsObject);
	}
	
	public void CsGuildSecession()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// Sends an empty body, so the request does not say which guild is being left.
		NetWorkManager.GetInstance.RequestMessage("Guild.SECESSION", sfsObject);
	}

	public void CsGuildMasterTransmission(double ownerguildmemberid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("G1", ownerguildmemberid);
		// The member who takes over is given as a double member id under G1.
		NetWorkManager.GetInstance.RequestMessage("Guild.TRANSMISSION", sfsObject);
	}
	
	public void CsGuildMemeberList(int pageindex)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("G1", pageindex);
		NetWorkManager.GetInstance.RequestMessage("Guild.MEMBERLIST", sfsObject);
	}
	
	public void CsKickGuildMember(double ownerguildmemberid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("G1", ownerguildmemberid);
		NetWorkManager.GetInstance.RequestMessage("Guild.KICK", sfsObject);
	}
	
	public void CsGuildMemeberMessage(string message)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutUtfString("G1", message);
		// The message is sent as a UTF string under G1; CsGuildNoticeChange builds the same body
		// for "Guild.NOTICE".
		NetWorkManager.GetInstance.RequestMessage("Guild.MMESSAGE", sfsObject);
	}
	
	public void CsGuildMemberTitleUpgrade()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Guild.TITLEUPGRADE", sfsObject);
	}

	public void CsGuildMarkUpgrade()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Guild.MARKUPGRADE", sfsObject);
	}
	
	public void CsGuildState()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Guild.STATE", sfsObject);
	}

	public void CsGuildNoticeChange(string message)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutUtfString("G1", message);
		NetWorkManager.GetInstance.RequestMessage("Guild.NOTICE", sfsObject);
	}
	
	public void CsGuildRequestList(int pageindex)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// A page index, not an offset, unlike the opinion methods further down.
		sfsObject.PutInt("G1", pageindex);
		NetWorkManager.GetInstance.RequestMessage("Guild.REQUESTLIST", sfsObject);
	}
	
	public void CsGuildReqeustCancel()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// Sends no request id, while accept and refuse each send one in G1.
		NetWorkManager.GetInstance.RequestMessage("Guild.REQUESTCANCEL", sfsObject);
	}
	
	public void CsGuildReqeustAccept(double ownerguildrequestid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("G1", ownerguildrequestid);
		NetWorkManager.GetInstance.RequestMessage("Guild.REQUESTACCEPT", sfsObject);
	}

	public void CsGuildReqeustRefuse(double ownerguildrequestid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("G1", ownerguildrequestid);
		NetWorkManager.GetInstance.RequestMessage("Guild.REQUESTREFUSE", sfsObject);
	}
	
	public void CsGuildResearchList()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Guild.RESEARCH", sfsObject);
	}
	
	/// <summary>
	/// The research id goes in G1 and the coin amount in G2, both as ints.
	/// </summary>
	public void CsGuildResearchDonation(int researchid, int coin)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("G1", researchid);
		sfsObject.PutInt("G2", coin);
		NetWorkManager.GetInstance.RequestMessage("Guild.DONATION", sfsObject);
	}
	
	public void CsGuildResearchSelect(int researchid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("G1", researchid);
		// Sends only the research id, under G1.
		NetWorkManager.GetInstance.RequestMessage("Guild.SELECT", sfsObject);
	}
	
	public void CsGetGuildNotice()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Guild.GUILDNOTICE", sfsObject);
	}
	
	public void CsNewGuildNotice(string contents)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutUtfString("G1", contents);
		// The notice text goes under G1; compare CsGuildNoticeChange, which uses the
		// "Guild.NOTICE" command instead of "Guild.NEWNOTICE".
		NetWorkManager.GetInstance.RequestMessage("Guild.NEWNOTICE", sfsObject);
	}
	
	public void CsOpinionList(int offset, int limitcount)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// The offset and count are sent exactly as the caller gives them, unlike the two methods
		// below, which compute them.
		sfsObject.PutInt("G1", offset);
		sfsObject.PutInt("G2", limitcount);
		NetWorkManager.GetInstance.RequestMessage("Guild.OPINIONLIST", sfsObject);
	}
	
	public void CsNewGuildOpinion(string title, string contents, int page)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutUtfString("G1", title);
		sfsObject.PutUtfString("G2", contents);
		// Turns the 1-based page into an offset at 4 per page. Page 1 gives 0 and page 3 gives (3
		// - 1) * 4 = 8. Page 0 would give -4, and that value is sent as is, since nothing here
		// checks the range.
		sfsObject.PutInt("G3", (page - 1) * 4);
		// The page size 4 is written as a literal both here and in the offset calculation above,
		// so the two must change together.
		sfsObject.PutInt("G4", 4);
		NetWorkManager.GetInstance.RequestMessage("Guild.NEWOPINION", sfsObject);
	}
	
	public void CsDeleteGuildOpiniondouble(double ownerid, int page)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("G1", ownerid);
		// Follows the same paging rule as CsNewGuildOpinion, shifted one key down because G1 holds
		// the owner id: for page 2 the offset is (2 - 1) * 4 = 4 in G2, with a count of 4 in G3.
		sfsObject.PutInt("G2", (page - 1) * 4);
		sfsObject.PutInt("G3", 4);
		NetWorkManager.GetInstance.RequestMessage("Guild.DELETEOPINION", sfsObject);
	}
}
