using Sfs2X.Entities.Data;

/// <summary>
/// Food market replies. Every reply carries the player's new totals, not the amounts traded, and
/// the trade tab redraws itself from the player data once the matching event is raised.
/// </summary>
public class NetReciveMarket : NetReciveBase
{
	public NetReciveMarket()
	{
	}

	/// <summary>
	/// M1 is yesterday's price and M2 today's; the tab shows a falling arrow only when M2 is below
	/// M1. M3 is the amount already traded today at the day's price.
	/// </summary>
	public void ScMarketInfo(ISFSObject dt)
	{
		double prevPrice = dt.GetDouble("M1");
		double currentPrice = dt.GetDouble("M2");
		UserDataManager.GetInstance().Player.UpdatePrices(prevPrice, currentPrice);

		int tradeValue = dt.GetInt("M3");
		UserDataManager.GetInstance().Player.UpdateTradeValue(tradeValue);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMarketInfoAction();
	}

	/// <summary>
	/// M1 coin and M2 food are the totals after the purchase; M3 is today's traded amount, which
	/// the purchase counts against the daily limit.
	/// </summary>
	public void ScMarketBuy(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("M1"));
		UserDataManager.GetInstance().Player.UpdateFood(dt.GetInt("M2"));
		UserDataManager.GetInstance().Player.UpdateTradeValue(dt.GetInt("M3"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMarketBuyFoodAction();
	}

	/// <summary>
	/// Same keys as ScMarketBuy: M1 coin, M2 food, M3 today's traded amount.
	/// </summary>
	public void ScMarketSell(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("M1"));
		UserDataManager.GetInstance().Player.UpdateFood(dt.GetInt("M2"));
		UserDataManager.GetInstance().Player.UpdateTradeValue(dt.GetInt("M3"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMarketSellFoodAction();
	}

	/// <summary>
	/// Unlimited trades leave the daily traded amount alone. M3 echoes the request's type: 0 is the
	/// unlimited buy and 1 the unlimited sell, and each raises its own event.
	/// </summary>
	public void ScMarketBlack(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("M1"));
		UserDataManager.GetInstance().Player.UpdateFood(dt.GetInt("M2"));

		int typeId = dt.GetInt("M3");
		if (typeId == 1)
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScMarketBlackSellAction();
		}
		else
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScMarketBlackAction();
		}
	}
}
