// Stand-in for the game server's player profile packets: the profile, search, comment, favourites and block list (1101, 2100-2103, 2106, 2107) and private messages (2104, 2105, 2108).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// The lists' cap, as the client's PlayerProfilePlayerList shows it.
		const int MaxPlayerList = 100;

		int _nextMessageId = 1;

		// The client's PacketGetPersonalInfo.PersonalInfo.
		object PersonalInfo(Account account)
		{
			Guild guild = GuildOf(account);
			return new
			{
				account.UserId,
				account.Name,
				account.Level,
				account.ChatId,
				GuildId = guild == null ? 0u : guild.GuildId,
				GuildName = guild == null ? string.Empty : guild.Name,
				account.LeaderCard,
				account.Comment,
				LastLogin = Unix(account.LastLogin),
			};
		}

		// 2101 {TargetUserId} -> PersonalInfo.
		object GetPersonalInfo(Account account, JObject body)
		{
			Account target = AccountById(body.Value<int>("TargetUserId"));
			if (target == null)
			{
				return new { Result = Result.NoUser };
			}
			return new { Result = Result.Succeed, PersonalInfo = PersonalInfo(target) };
		}

		// 2100 {TargetName} -> the player of that name, or none.
		object UserSearch(Account account, JObject body)
		{
			string name = body.Value<string>("TargetName") ?? string.Empty;
			Account target = Accounts.Values.FirstOrDefault(a => a.Name == name);
			return new { Result = Result.Succeed, PersonalInfo = target == null ? null : PersonalInfo(target) };
		}

		// 1101 {Comment}: the profile's comment, up to 100 characters.
		object SetUserComment(Account account, JObject body)
		{
			string comment = body.Value<string>("Comment") ?? string.Empty;
			if (comment.Length > 100)
			{
				return new { Result = Result.InputData };
			}
			account.Comment = comment;
			return new { Result = Result.Succeed };
		}

		// 2102 -> the favourites' user ids.
		object GetFavoriteUserList(Account account, JObject body)
		{
			return new { Result = Result.Succeed, FavoriteUserList = account.FavoriteList };
		}

		// 2106 {TargetUserId, Add} -> FavoriteUserCount; 2107 {TargetUserId, Add} -> BlockUserCount.
		object SetFavoriteUser(Account account, JObject body)
		{
			int result = SetListed(account, account.FavoriteList, body);
			return result != Result.Succeed ? (object)new { Result = result } : new { Result = result, FavoriteUserCount = account.FavoriteList.Count };
		}

		object SetBlockUser(Account account, JObject body)
		{
			int result = SetListed(account, account.BlockList, body);
			return result != Result.Succeed ? (object)new { Result = result } : new { Result = result, BlockUserCount = account.BlockList.Count };
		}

		// Another existing player is added once, up to the cap, or removed.
		int SetListed(Account account, List<int> list, JObject body)
		{
			int target = body.Value<int>("TargetUserId");
			if (AccountById(target) == null)
			{
				return Result.NoUser;
			}
			if (!body.Value<bool>("Add"))
			{
				return list.Remove(target) ? Result.Succeed : Result.InputData;
			}
			if (target == account.UserId || list.Contains(target) || list.Count >= MaxPlayerList)
			{
				return Result.InputData;
			}
			list.Add(target);
			return Result.Succeed;
		}

		// The messages between the player and another, or those sent to the player when the other is the player.
		IEnumerable<UserMessage> Thread(Account account, int other)
		{
			return account.Messages.Where(m => other == account.UserId ? m.ToUserId == account.UserId
				: (m.FromUserId == other && m.ToUserId == account.UserId) || (m.FromUserId == account.UserId && m.ToUserId == other));
		}

		// 2104 {TargetUserId, LastMsgId}: a page of the thread's message ids after the last one.
		object GetUserMessageList(Account account, JObject body)
		{
			ulong last = body.Value<ulong>("LastMsgId");
			List<ulong> ids = Thread(account, body.Value<int>("TargetUserId")).Select(m => (ulong)m.MessageId).Where(id => id > last).OrderBy(id => id).Take(CountPerPage).ToList();
			return new { Result = Result.Succeed, UserMessageList = ids, CountPerPage };
		}

		// 2105 {MsgId, TargetUserId} -> the message with its sender.
		object GetUserMessageInfo(Account account, JObject body)
		{
			UserMessage message = Thread(account, body.Value<int>("TargetUserId")).FirstOrDefault(m => (ulong)m.MessageId == body.Value<ulong>("MsgId"));
			if (message == null)
			{
				return new { Result = Result.NoData };
			}
			Account sender = AccountById(message.FromUserId);
			return new
			{
				Result = Result.Succeed,
				UserMessageInfo = new { MsgId = message.MessageId, sender.UserId, sender.Name, sender.LeaderCard, Message = message.Text, Created = Unix(message.Created) },
			};
		}

		// 2108 {TargetUserId, Message}: to another player who has not blocked the sender.
		object SendUserMessage(Account account, JObject body)
		{
			Account target = AccountById(body.Value<int>("TargetUserId"));
			string text = body.Value<string>("Message") ?? string.Empty;
			if (target == null)
			{
				return new { Result = Result.NoUser };
			}
			if (target == account || text.Length == 0)
			{
				return new { Result = Result.InputData };
			}
			if (target.BlockList.Contains(account.UserId))
			{
				return new { Result = Result.BlockedUser };
			}
			UserMessage message = new UserMessage { MessageId = _nextMessageId++, FromUserId = account.UserId, ToUserId = target.UserId, Text = text, Created = DateTime.UtcNow };
			account.Messages.Add(message);
			target.Messages.Add(message);
			return new { Result = Result.Succeed };
		}
	}
}
