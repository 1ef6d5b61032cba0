/*
 * Handles three server messages about promotion, pay and donation. Each handler reads its numbered
 * "Pm" fields from the ISFSObject and writes them into the shared player data from
 * UserDataManager. It then raises the matching network event so listeners can refresh. The pay and
 * donation handlers also open an alarm popup whose text joins a localized label with a value from
 * the game-data tables.
 */
using Model.GameData.vo;
using Sfs2X.Entities.Data;
using UnityEngine;


public class NetRecivePromotion : NetReciveBase
{

	public NetRecivePromotion()
	{

	}

	public void ScPromotionInfo(ISFSObject dt)
	{
		// Pm1 is a flag and Pm2 a time value, and both go into one UpdatePromotion call. The event
		// below is raised only after the player data holds them, so listeners read the new values.
		bool chk = dt.GetBool("Pm1");
		int promotiontime = dt.GetInt("Pm2");

		UserDataManager.GetInstance().Player.UpdatePromotion(chk, promotiontime);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScPromotioinInfoAction();
	}


	public void ScReceivePay(ISFSObject dt)
	{
		int coin = dt.GetInt("Pm1");

		UserDataManager.GetInstance().Player.UpdateCoin(coin);
		// The receive-pay state is cleared right after the coin update and before the event is
		// raised.
		UserDataManager.GetInstance().Player.UpdateReceivePayState(false);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScReceivePayAction();

		// The popup amount comes from the title table entry for the player's current title ID, not
		// from the coin value received above.
		VoGdPlayerTitle eplayertitle = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID());
		string msg = GameDataManager.GetInstance().GetLang("UI_TASK_MONEY") + ":" + eplayertitle.Pay;
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msg, false);
	}

	public void ScDonation(ISFSObject dt)
	{
		// Pm1 is stored as the donation remaining time, Pm2 as exploit and Pm3 as fame.
		int remaintimemin = dt.GetInt("Pm1");
		int exploit = dt.GetInt("Pm2");
		int fame = dt.GetInt("Pm3");

		UserDataManager.GetInstance().Player.UpdateDonationRemainTime(remaintimemin);
		UserDataManager.GetInstance().Player.UpdateExploit(exploit);
		UserDataManager.GetInstance().Player.UpdateFame(fame);

		Model.GameData.vo.VoGdTrainingNeedResource traininfo = GameDataManager.GetInstance().GetTrainingNeedRes(UserDataManager.GetInstance().Player.GetLevel());

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScDonationAction();
		// The figure shown is the level's DonationExploit divided by 10 in integer arithmetic, so
		// 125 shows as 12.
		string msg = GameDataManager.GetInstance().GetLang("UI_TASK_PRESTIGE") + ":" + traininfo.DonationExploit / 10;
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msg, false);
	}
}
