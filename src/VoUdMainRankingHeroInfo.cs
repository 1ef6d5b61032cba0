/*
 * A hero summary shown in a ranking entry: the constructor turns the hero and soldier title ids
 * into table rows and stores the level and three stats as given.
 */
using Model.GameData.vo;
using Model.UserData.vo;

public class VoUdMainRankingHeroInfo
{
	public VoGdHero EHero;
	public int level;
	public VoGdSoldierTitle ESoldierTitle;
	public int LeaderShip;
	public int Brave;
	public int Intellect;

	public VoUdMainRankingHeroInfo( int eheroid, int level, int esoldiertitleid, int leadership, int brave, int intellect )
	{
		EHero = GameDataManager.GetInstance().GetHeroData( eheroid );
		this.level = level;
		ESoldierTitle = GameDataManager.GetInstance().GetSolderTitleData( esoldiertitleid );
		LeaderShip = leadership;
		Brave = brave;
		Intellect = intellect;
	}
}
