/// <summary>
/// Event ranking row holding nickname, rank, points and owner id.
/// </summary>
public class VoUdEventPlayer 
{
	public string NickName;
	public int Ranking;
	public int Point;
	public double OwnerID;

	public VoUdEventPlayer() {}
}
