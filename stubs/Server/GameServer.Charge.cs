// Stand-in for the game server's side of the billing service: a paid product's gems, pushed as RecvMsg 110 Charge or 111 ChargeMonthlyCard.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// The product the client shows as the monthly card (GemStoreScene.PointCardID), good for 30 days.
		const string MonthlyCard = "11463";
		const int MonthlyCardDays = 30;
		const int ChargeMsg = 110;
		const int ChargeMonthlyCardMsg = 111;

		ulong _chargeLogId;

		// The billing service's word that userId paid for productId: the CashShopItem row's gems are added.
		public void Charge(string userId, string productId)
		{
			lock (Sync)
			{
				int id;
				Account account = int.TryParse(userId, out id) ? AccountById(id) : null;
				JObject item = _data.Rows("CashShopItem").Cast<JObject>().FirstOrDefault(row => (string)row["item_id"] == productId);
				if (account == null || item == null)
				{
					return;
				}
				account.Diamond += (int)item["item_count"];
				object message;
				if (productId == MonthlyCard)
				{
					DateTime now = DateTime.UtcNow;
					account.ExpireMc = (account.ExpireMc > now ? account.ExpireMc : now).AddDays(MonthlyCardDays);
					message = Message(ChargeMonthlyCardMsg, ++_chargeLogId, new { UserDiamond = account.Diamond, LastMc = Time(account.LastMc), ExpireMc = Time(account.ExpireMc) });
				}
				else
				{
					account.BuyCount++;
					message = Message(ChargeMsg, ++_chargeLogId, new { UserDiamond = account.Diamond });
				}
				Push(session => session.Account == account, message);
			}
		}
	}
}
