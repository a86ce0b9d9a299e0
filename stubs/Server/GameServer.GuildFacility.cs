// Stand-in for the game server's guild facility packet: members donate guild material to the altar, clinic, gym and canteen.
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// The client's Type_GuildFacility.
		enum Facility
		{
			Error, Altar, Clinic, Gym, Canteen,
		}

		// GuildUtil.GetGuildFacilitiesStuffPerLevel: the level whose material range holds the facility's material, else the last level; 0 without a guild.
		int FacilityLevel(Guild guild, Facility facility)
		{
			if (guild == null)
			{
				return 0;
			}
			int stuff = guild.FacilityStuff[(int)facility];
			int level = 1;
			foreach (JObject row in _data.Rows("GuildFacilitiesStuffPerLevel"))
			{
				level = (int)row["lv"];
				if ((int)row["min_stuff"] <= stuff && stuff <= (int)row["max_stuff"])
				{
					break;
				}
			}
			return level;
		}

		// 2214 {Facility, DonationStuff}: the player's guild material goes to a facility -> what the player has left and each facility's material.
		object GuildFacilityUpgrade(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			int facility = body.Value<int>("Facility");
			int amount = body.Value<int>("DonationStuff");
			if (guild == null)
			{
				return new { Result = Result.NotGuildJoin };
			}
			if (facility < (int)Facility.Altar || facility > (int)Facility.Canteen || amount <= 0)
			{
				return new { Result = Result.InputData };
			}
			if (account.GuildStuff < amount)
			{
				return new { Result = Result.NotEnoughGuildStuff };
			}
			account.GuildStuff -= amount;
			guild.FacilityStuff[facility] += amount;
			return new
			{
				Result = Result.Succeed,
				UserGuildStuff = account.GuildStuff,
				AltarStuff = guild.FacilityStuff[(int)Facility.Altar],
				ClinicStuff = guild.FacilityStuff[(int)Facility.Clinic],
				GymStuff = guild.FacilityStuff[(int)Facility.Gym],
				CanteenStuff = guild.FacilityStuff[(int)Facility.Canteen],
			};
		}
	}
}
