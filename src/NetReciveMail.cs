using Sfs2X.Entities.Data;

/// <summary>
/// Mail replies. A mail travels as one object with the keys M1 to M17 (see ConvertMail); the
/// reply-level keys also start with M, as in the requests. Mailbox types are the ones the tabs
/// send: 0 system mail, 1 user mail, 2 sent mail.
/// </summary>
public class NetReciveMail : NetReciveBase
{
	public NetReciveMail()
	{
	}

	/// <summary>
	/// One page of received mail. M1 is the mailbox the page belongs to (0 system, 1 user), M2 the
	/// total number of mails in that box (the tabs turn it into a page count at four a page), M3
	/// the page's mails. Pages are appended; a mail already held is kept as it is.
	/// </summary>
	public void ScReceiveMailList(ISFSObject dt)
	{
		int mailType = dt.GetInt("M1");
		int totalCount = dt.GetInt("M2");
		ISFSArray mailArray = dt.GetSFSArray("M3");

		if (mailType == 0)
		{
			UserDataManager.GetInstance().Mail.SetMaxReceiveSysCount(totalCount);
		}
		else
		{
			UserDataManager.GetInstance().Mail.SetMaxReceiveCount(totalCount);
		}

		if (mailArray != null)
		{
			for (int i = 0; i < mailArray.Size(); i++)
			{
				VoUdMail mail = ConvertMail(mailArray.GetSFSObject(i));
				if (mailType == 0)
				{
					UserDataManager.GetInstance().Mail.AddReceiveSysMail(mail, false);
				}
				else
				{
					UserDataManager.GetInstance().Mail.AddReceiveMail(mail, false);
				}
			}
		}

		MailEventDispatcher.GetInstance().OnReciveMailListAction();
	}

	/// <summary>
	/// One page of sent mail: M1 is the total number of sent mails, M2 the page's mails.
	/// </summary>
	public void ScSendMailList(ISFSObject dt)
	{
		int totalCount = dt.GetInt("M1");
		UserDataManager.GetInstance().Mail.SetMaxSendCount(totalCount);

		ISFSArray mailArray = dt.GetSFSArray("M2");
		if (mailArray != null)
		{
			for (int i = 0; i < mailArray.Size(); i++)
			{
				UserDataManager.GetInstance().Mail.AddSendMail(ConvertMail(mailArray.GetSFSObject(i)), false);
			}
		}

		MailEventDispatcher.GetInstance().OnSendMailListAction();
	}

	/// <summary>
	/// M1 is the mailbox (0 system, 1 user, 2 sent), M2 the ids of every mail actually deleted, so
	/// a delete-all request (id -1) comes back as the full list of ids. M3 is the number of mails
	/// left in that box. The received tabs ask for page 1 again on the event; the sent tab rebuilds
	/// from the stored list, so the mails must be gone before the event is raised.
	/// </summary>
	public void ScDeleteMail(ISFSObject dt)
	{
		int mailType = dt.GetInt("M1");
		double[] mailIds = dt.GetDoubleArray("M2");
		int remainCount = dt.GetInt("M3");

		if (mailIds != null)
		{
			foreach (double mailId in mailIds)
			{
				if (mailType == 2)
				{
					UserDataManager.GetInstance().Mail.DeleteSendMail(mailId);
				}
				else if (mailType == 1)
				{
					UserDataManager.GetInstance().Mail.DeleteReceiveMail(mailId);
				}
				else
				{
					// DaoUdMail has no delete for system mail; the list it returns is the stored
					// list itself, so the entry is removed from it directly.
					UserDataManager.GetInstance().Mail.GetReceiveSysMailList().RemoveAll(delegate (VoUdMail m) { return m.OwnerMailID == mailId; });
				}
			}
		}

		if (mailType == 2)
		{
			UserDataManager.GetInstance().Mail.SetMaxSendCount(remainCount);
		}
		else if (mailType == 1)
		{
			UserDataManager.GetInstance().Mail.SetMaxReceiveCount(remainCount);
		}
		else
		{
			UserDataManager.GetInstance().Mail.SetMaxReceiveSysCount(remainCount);
		}

		MailEventDispatcher.GetInstance().OnDeleteMailAction();
	}

	/// <summary>
	/// M1 is the id of the mail just read. SetIsRead covers user mail only, so a system mail with
	/// that id is marked on its stored entry.
	/// </summary>
	public void ScMailRead(ISFSObject dt)
	{
		double mailId = dt.GetDouble("M1");
		UserDataManager.GetInstance().Mail.SetIsRead(mailId, 1);

		foreach (VoUdMail mail in UserDataManager.GetInstance().Mail.GetReceiveSysMailList())
		{
			if (mail.OwnerMailID == mailId)
			{
				mail.IsRead = 1;
			}
		}

		MailEventDispatcher.GetInstance().OnReadMailAction();
	}

	/// <summary>
	/// M1 is the mail just sent, stored at the top of the sent list (the sent tab rebuilds from it
	/// without asking again); M2 is the new number of sent mails.
	/// </summary>
	public void ScSendMail(ISFSObject dt)
	{
		ISFSObject mailObject = dt.GetSFSObject("M1");
		if (mailObject != null)
		{
			UserDataManager.GetInstance().Mail.AddSendMail(ConvertMail(mailObject), true);
		}

		UserDataManager.GetInstance().Mail.SetMaxSendCount(dt.GetInt("M2"));

		MailEventDispatcher.GetInstance().OnSendMailAction();
	}

	/// <summary>
	/// Battle replay attached to a mail. M1 and M2 are the two sides' battle data (the S1.. keys
	/// read by SMReceiveManager.AddBattleInfo), M3 the result, M4 and M5 the attacker's and
	/// defender's remaining HP, M6 the battle's random seed. The replay runs on screen 4 with the
	/// MailReplay flag set; the large popup is closed first and the battle screen reopens it when
	/// the replay ends.
	/// </summary>
	public void ScReplayBattle(ISFSObject dt)
	{
		UserDataManager.GetInstance().BattleInfo.BattleUserData = SMReceiveManager.GetInstance().AddBattleInfo(dt.GetSFSObject("M1"));
		UserDataManager.GetInstance().BattleInfo.BattleEnemyData = SMReceiveManager.GetInstance().AddBattleInfo(dt.GetSFSObject("M2"));

		UserDataManager.GetInstance().ResourceBattleIsWin = dt.GetInt("M3");
		UserDataManager.GetInstance().ResourceBattleAttHp = dt.GetInt("M4");
		UserDataManager.GetInstance().ResourceBattleDefHp = dt.GetInt("M5");
		// The seed must be in place before the battle screen opens.
		GameDataManager.GetInstance().RandomSeed = dt.GetInt("M6");

		MailEventDispatcher.GetInstance().OnReplayMailAction(false);

		GameDataManager.GetInstance().MailReplay = true;
		GameDataManager.GetInstance().ScreenChange = 4;
	}

	/// <summary>
	/// M1 mail id, M2 owner, M3 sender (player ids), M4 title, M5 contents, M6 receiver's and M7
	/// sender's nickname, M8 mail event type (-1 for a player's mail), M9 to M13 Value1 to Value5,
	/// M14 the attached battle replay id (-1 for none), M15 the receive time in Java milliseconds,
	/// M16 read flag (1 read), M17 user-mail flag.
	/// </summary>
	private VoUdMail ConvertMail(ISFSObject obj)
	{
		VoUdMail mail = new VoUdMail();
		mail.OwnerMailID = obj.GetDouble("M1");
		mail.OwnerPlayerID = obj.GetDouble("M2");
		mail.SenderPlayerID = obj.GetDouble("M3");
		mail.Title = obj.GetUtfString("M4");
		mail.Contents = obj.GetUtfString("M5");
		mail.ReceiverNickName = obj.GetUtfString("M6");
		mail.SenderNickName = obj.GetUtfString("M7");
		mail.EMailEventTypeID = obj.GetInt("M8");
		mail.Value1 = obj.GetUtfString("M9");
		mail.Value2 = obj.GetUtfString("M10");
		mail.Value3 = obj.GetUtfString("M11");
		mail.Value4 = obj.GetUtfString("M12");
		mail.Value5 = obj.GetUtfString("M13");
		mail.OwnerMailReplayID = obj.GetDouble("M14");
		mail.ReceiveTime = obj.GetDouble("M15");
		mail.IsRead = obj.GetInt("M16");
		mail.IsUserMail = obj.GetInt("M17");
		return mail;
	}
}
