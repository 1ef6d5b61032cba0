/*
 * Holds a private list of VoUdBattleReplay records, created empty by the constructor.
 */
using UnityEngine;

namespace Model.UserData.Dao
{
	public class DaoUdBattleReplay : DaoUdBase {
		
		System.Collections.Generic.List<VoUdBattleReplay> _listreplay;
		
		public DaoUdBattleReplay() {
			_listreplay = new System.Collections.Generic.List<VoUdBattleReplay>();
		}
	}
}
