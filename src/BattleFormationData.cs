/*
 * Finds the user's battle formation flagged as selected and loads the matching game formation
 * definition, all in the constructor.
 */
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;

public class BattleFormationData     
{
 
    private List< VoUdBattleFormation > _userBfList = null;
	public VoUdBattleFormation SelectBattleFormationData ;

	public VoGdBattleFormaion GameBattleFormation;
	public BattleFormationData()
    {
		_userBfList = UserDataManager.GetInstance().BattleFormation.GetBattleFormationList();
		// There is no break, so if several entries are flagged 1 the last one wins; the lookup
		// below expects at least one flagged entry.
		foreach(VoUdBattleFormation bf in _userBfList)
        {
			if(bf.GetIsSelected() == 1)
            {
				SelectBattleFormationData = bf;
            }
        }
		GameBattleFormation = GameDataManager.GetInstance().GetBattleFormationData( SelectBattleFormationData.GetEBattleFormationID() );
    }
   
}
