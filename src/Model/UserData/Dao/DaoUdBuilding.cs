/*
 * Wraps the player's building record and bar record, both created in the constructor, and exposes
 * their fields. Building levels live in a 0-based array addressed by a 1-based building index.
 */
using UnityEngine;

namespace Model.UserData.Dao
{
	public class DaoUdBuilding : DaoUdBase
	{
		private Model.UserData.vo.VoUdBar		_bar;
		private Model.UserData.vo.VoUdBuilding	_building;
		
		
		public DaoUdBuilding()
		{
			_building	= new Model.UserData.vo.VoUdBuilding();
			_bar		= new Model.UserData.vo.VoUdBar();
		}
		
		public Model.UserData.vo.VoUdBuilding Building
		{
			set{ _building = value;}
			get{ return _building;}
		}
		
		public void SetDayBuildingUpgradeCount(int val)
		{
			_building.DayUpgradeCount = val;
		}
		
		public int GetDayBuildingUpgradeCount()
		{
			return _building.DayUpgradeCount;
		}
		
		public void SetBuildingLevel(int index, int level)
		{
			if(Building.ListBuildingLevel == null) {
				return;
			}
			// The index is 1-based, so building 1 is in slot 0. A null level array makes this call
			// do nothing.
			Building.ListBuildingLevel[index-1] = level;
		}
		
		public int GetBuildingLevel(int idx)
		{
			// Returns -1 for an index outside 1 to the building count from game data.
			if(idx < 1 || GameDataManager.GetInstance().GetAllBuildingSize() < idx) 
				return -1;
			
			return Building.ListBuildingLevel[idx-1];
		}
		
		public int GetTrainingBuildingLevel()
		{
			// Sums the levels of buildings 4, 24 and 25, which are in slots 3, 23 and 24.
			return Building.ListBuildingLevel[3] + Building.ListBuildingLevel[23] + Building.ListBuildingLevel[24];
		}
		
		public int GetRefineryBuildingLevel() {
			return Building.ListBuildingLevel[5];
		}
		
		public void SetBarInfo(int[] barary)
		{
			// The array is read as visit count, visit id, refresh count, and it needs at least
			// three elements.
			_bar.VisitCount		= barary[0];
			_bar.EBarVistID		= barary[1];
			_bar.RefreshCount	= barary[2];
		}
		
		public void SetEBarVisitID(int idx)
		{
			_bar.EBarVistID = idx;
		}
		
		public void SetRefreshCount(int count)
		{
			_bar.RefreshCount = count;
		}
		
		public void SetVisitCount(int count)
		{
			_bar.VisitCount = count;
		}
		
		public Model.UserData.vo.VoUdBar GetBarInfo()
		{
			return _bar;
		}
		
	}
}
