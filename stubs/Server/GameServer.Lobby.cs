// Stand-in for the game server's lobby packets: the monthly card's daily gems, the review reward, and the user-info push.
using System;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// The gem store's Rewards Card: "collect 130 Gems daily for 30 days".
		public const int MonthlyCardDailyGems = 130;
		public const int GoogleReviewGems = 200;

		// 1622 -> the day's gems while the card runs, once a day.
		object ReceiveMonthlyCard(Account account, JObject body)
		{
			DateTime now = DateTime.UtcNow;
			if (account.ExpireMc < now)
			{
				return new { Result = Result.ExpiredTime };
			}
			if (account.LastMc.Date == now.Date)
			{
				return new { Result = Result.AlreadyReceived };
			}
			account.Diamond += MonthlyCardDailyGems;
			account.LastMc = now;
			return new { Result = Result.Succeed, UserDiamond = account.Diamond, LastMc = Time(account.LastMc), ExpireMc = Time(account.ExpireMc) };
		}

		// 1650 -> the review reward, once an account.
		object GetGoogleReviewReward(Account account, JObject body)
		{
			if (account.GoogleReviewed)
			{
				return new { Result = Result.AlreadyReceived };
			}
			account.GoogleReviewed = true;
			account.Diamond += GoogleReviewGems;
			return new { Result = Result.Succeed, UserDiamond = account.Diamond };
		}

		// Pushes RecvMsg UpdateUserInfo (113) with the account's values, as the server does when they change outside a request.
		public void UpdateUserInfo(Account account)
		{
			DateTime now = DateTime.UtcNow;
			UpdateBp(account, now);
			Push(account, Message(113, 0, UserInfo(account, now)));
		}
	}
}
