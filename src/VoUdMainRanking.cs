/*
 * One main ranking entry. The constructor stores the player values, resolves the battle army id to
 * its table row and starts an empty hero list; EPlayerTitle and ECity stay null unless set later.
 */
using System.Collections.Generic;

using Model.GameData.vo;
public class VoUdMainRanking
{
	public double 		OwnerPlayerID;
	public int 			ECountryTypeID;
	public string 		NickName;
	public string 		GuildName;
	public int 			Level;
	public int 			Fame;
	public VoGdBattleArmy 	EBattleArmy;
	public int 			Ranking;
	public VoGdPlayerTitle	EPlayerTitle;
	public VoGdCity ECity;
	public List<VoUdMainRankingHeroInfo> ListHero;

	public VoUdMainRanking( double ownerplayerid, int ecountrytypeid, string nickname, string guildname, int level, int fame, int ebattlearmyid, int ranking )
	{
		OwnerPlayerID = ownerplayerid;
		ECountryTypeID = ecountrytypeid;
		NickName = nickname;
		GuildName = guildname;
		Level = level;
		Fame = fame;
		// Holds the looked-up army row, not the id; an id with no row leaves whatever
		// GetBattleArmyData returns for it.
		EBattleArmy = GameDataManager.GetInstance().GetBattleArmyData( ebattlearmyid );
		Ranking = ranking;
		ListHero = new List<VoUdMainRankingHeroInfo>();
	}
}
