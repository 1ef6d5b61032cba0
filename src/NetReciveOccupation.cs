using Model.UserData.vo;
using Sfs2X.Entities.Data;

/// <summary>
/// Fief (occupation) replies and pushes. The player's own fief is kept in
/// UserDataManager.Occupation; the occupation tab redraws from it on ScOccupation and on the
/// protect events. Keys start with O, as in the requests.
/// </summary>
public class NetReciveOccupation : NetReciveBase
{
	public NetReciveOccupation()
	{
	}

	/// <summary>
	/// O1 is the player's whole fief (see ConvertOccupation). It replaces the stored one outright,
	/// so the protect target comes along too.
	/// </summary>
	public void ScOccupationInfo(ISFSObject dt)
	{
		VoUdOccupation occupation = ConvertOccupation(dt.GetSFSObject("O1"));
		UserDataManager.GetInstance().Occupation.AddPlayerOccupation(occupation);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScOccupationAction();
	}

	/// <summary>
	/// Reply to freeing a vassal: O1 is the freed vassal's player id. The tab asks for the fief
	/// again on the event.
	/// </summary>
	public void ScOccupationLiberation(ISFSObject dt)
	{
		UserDataManager.GetInstance().Occupation.DeleteLiegePlayer(dt.GetDouble("O1"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScOccupationLiberationAction();
	}

	/// <summary>
	/// Push to a vassal whose lord set it free: O1 is the former lord's player id.
	/// </summary>
	public void ScOccupationRelease(ISFSObject dt)
	{
		UserDataManager.GetInstance().Occupation.DeleteLordPlayer(dt.GetDouble("O1"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScOccupationAction();
	}

	/// <summary>
	/// Push when the player's fief changed on the server: O1 is the whole fief, stored as in
	/// ScOccupationInfo.
	/// </summary>
	public void ScOccupationOccupiedUp(ISFSObject dt)
	{
		VoUdOccupation occupation = ConvertOccupation(dt.GetSFSObject("O1"));
		UserDataManager.GetInstance().Occupation.AddPlayerOccupation(occupation);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScOccupationAction();
	}

	/// <summary>
	/// Push when another player took this player as vassal from the old lord: O1 is the new lord
	/// (the O1 to O8 keys of ConvertOccupationPlayer), which replaces the old one.
	/// </summary>
	public void ScOccupationChangeLord(ISFSObject dt)
	{
		VoUdOccupationPlayer lord = ConvertOccupationPlayer(dt.GetSFSObject("O1"));
		UserDataManager.GetInstance().Occupation.GetPlayerOccupation().AddLordPlayer(lord);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScOccupationAction();
	}

	/// <summary>
	/// Push when a vassal was taken by another player: O1 is the lost vassal's player id.
	/// </summary>
	public void ScOccupationLiegeLost(ISFSObject dt)
	{
		UserDataManager.GetInstance().Occupation.DeleteLiegePlayer(dt.GetDouble("O1"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScOccupationAction();
	}

	/// <summary>
	/// Push when the player's fief was attacked and held. O1, when present, is the soldier update
	/// for SMReceiveManager.UpdateHpInfo (HP1, HP2).
	/// </summary>
	public void ScOccupatioDefence(ISFSObject dt)
	{
		if (!dt.IsNull("O1"))
		{
			SMReceiveManager.GetInstance().UpdateHpInfo(dt.GetSFSObject("O1"));
		}
	}

	/// <summary>
	/// Push when the player's lord was attacked and held; O1 as in ScOccupatioDefence.
	/// </summary>
	public void ScOccupatioLordDefence(ISFSObject dt)
	{
		if (!dt.IsNull("O1"))
		{
			SMReceiveManager.GetInstance().UpdateHpInfo(dt.GetSFSObject("O1"));
		}
	}

	/// <summary>
	/// Push when one of the player's vassals was attacked and held; O1 as in ScOccupatioDefence.
	/// </summary>
	public void ScOccupationLiegeDefence(ISFSObject dt)
	{
		if (!dt.IsNull("O1"))
		{
			SMReceiveManager.GetInstance().UpdateHpInfo(dt.GetSFSObject("O1"));
		}
	}

	/// <summary>
	/// Push when a vassal paid tribute: O1 is the whole fief with the vassals' new tribute totals
	/// and times, O2 the player's coin after receiving it.
	/// </summary>
	public void ScOccupationBribes(ISFSObject dt)
	{
		VoUdOccupation occupation = ConvertOccupation(dt.GetSFSObject("O1"));
		UserDataManager.GetInstance().Occupation.AddPlayerOccupation(occupation);
		UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("O2"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScOccupationAction();
	}

	/// <summary>
	/// O1 is the vassal now under protection.
	/// </summary>
	public void ScOccupationSelectProtect(ISFSObject dt)
	{
		UserDataManager.GetInstance().Occupation.GetPlayerOccupation().SetProtectPlayerID(dt.GetDouble("O1"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScOccupationSelectProtectAction();
	}

	/// <summary>
	/// O1 is the protect target after the release, the id of no player (0).
	/// </summary>
	public void ScOccupationReleaseProtect(ISFSObject dt)
	{
		UserDataManager.GetInstance().Occupation.GetPlayerOccupation().SetProtectPlayerID(dt.GetDouble("O1"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScOccupationReleaseProtectAction();
	}

	/// <summary>
	/// A player's whole fief: O1 owner player id, O2 nickname, O3 level, O4 message, O5 guild mark,
	/// O6 country type, O7 suspension time, O8 hostility id, O9 page index, O10 map position id,
	/// O11 protected vassal's player id, O12 the lord (absent or null when there is none), O13 the
	/// vassals. Lord and vassals use the keys of ConvertOccupationPlayer.
	/// </summary>
	public VoUdOccupation ConvertOccupation(ISFSObject dt)
	{
		VoUdOccupation occupation = new VoUdOccupation();
		occupation.OwnerPlayerID = dt.GetDouble("O1");
		occupation.NickName = dt.GetUtfString("O2");
		occupation.Level = dt.GetInt("O3");
		occupation.Message = dt.GetUtfString("O4");
		occupation.EGuildMarkID = dt.GetInt("O5");
		occupation.ECountryTypeID = dt.GetInt("O6");
		occupation.SuspensionTime = dt.GetInt("O7");
		occupation.EHostilityID = dt.GetInt("O8");
		occupation.PageIndex = dt.GetInt("O9");
		occupation.EObjectPositionID = dt.GetInt("O10");
		occupation.SetProtectPlayerID(dt.GetDouble("O11"));

		if (!dt.IsNull("O12"))
		{
			occupation.AddLordPlayer(ConvertOccupationPlayer(dt.GetSFSObject("O12")));
		}

		ISFSArray liegeArray = dt.GetSFSArray("O13");
		if (liegeArray != null)
		{
			for (int i = 0; i < liegeArray.Size(); i++)
			{
				occupation.AddLiegePlayer(ConvertOccupationPlayer(liegeArray.GetSFSObject(i)));
			}
		}

		return occupation;
	}

	/// <summary>
	/// A lord or vassal: O1 player id, O2 nickname, O3 level, O4 player title id, O5 guild name,
	/// O6 city id, O7 tribute paid in total, O8 time of the last tribute in Java milliseconds.
	/// </summary>
	private VoUdOccupationPlayer ConvertOccupationPlayer(ISFSObject dt)
	{
		VoUdOccupationPlayer player = new VoUdOccupationPlayer();
		player.OwnerPlayerID = dt.GetDouble("O1");
		player.NickName = dt.GetUtfString("O2");
		player.Level = dt.GetInt("O3");
		player.EPlayerTitleID = dt.GetInt("O4");
		player.GuildName = dt.GetUtfString("O5");
		player.ECityID = dt.GetInt("O6");
		player.Coin = dt.GetInt("O7");
		player.LastReceiveTime = dt.GetDouble("O8");
		return player;
	}
}
