/// <summary>
/// Holds the player's city records in a list; AddCity merges a record into the stored one with the
/// same ECityID, and GetCity finds a record by id or returns null.
/// </summary>
public class DaoUdCity : Model.UserData.Dao.DaoUdBase {

	public System.Collections.Generic.List<VoUdCity> _listCity;
	public int InvestmentCount;
	public int RemainTime;
	public System.Collections.Generic.List<Model.UserData.vo.VoUdHarbor> _harborList;
	
	public DaoUdCity()
	{
		_listCity = new System.Collections.Generic.List<VoUdCity>();
		_harborList = new System.Collections.Generic.List<Model.UserData.vo.VoUdHarbor>();
	}
	
	public void AddCity(VoUdCity obj)
	{
		foreach( VoUdCity item in _listCity )
		{
			if( item.ECityID == obj.ECityID )
			{
				// The existing record is updated in place through SetCity, so references handed
				// out earlier see the new values.
				item.SetCity(obj);
				return;
			}
		}
		_listCity.Add(obj);
	}
	
	public System.Collections.Generic.List<VoUdCity> GetCityList()
	{
		return _listCity;
	}
	
	public VoUdCity GetCity(int ecityid) {
		foreach(VoUdCity city in _listCity) {
			if(city.ECityID == ecityid) {
				return city;
			}
		}
		return null;
	}
}
