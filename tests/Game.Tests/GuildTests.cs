/*
 * Covers the guild screens: applying, creating, member and applicant management, settings,
 * leaving, facility donations, shared pets and the defence team. It also covers the league board
 * with prayers, cheers and attacks. OpenGuild builds the guild on the server inside the boot setup
 * and keeps Mate and Newbie in fields so their accounts can be checked. OpenPets, OpenLeague and
 * Attack layer more server state on top of it. Tests drive the client with sent messages and
 * answer popups with Answer. They compare dumps with guilds and accounts read under Server.Sync. A
 * refusal made by the client itself is told apart from a server refusal by a packet id that never
 * reached the server.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn.Server;
using Xunit;

public class GuildTests : GameSession
{
	const string NoGuild = "SceneRoot/Guild/UIRoot/NewbieGuildContainer(Clone)";
	const string Main = "SceneRoot/Guild/GuildMain/GuildMainPanel";
	const string Members = "SceneRoot/Guild/UIRoot/GuildMember(Clone)";
	const string Applicants = "SceneRoot/Guild/UIRoot/ApplicantsManagement(Clone)";
	const string Setting = "SceneRoot/Guild/UIRoot/GuildSetting(Clone)/settingPanel";
	const string Facility = "SceneRoot/Guild/UIRoot/GuildFacility(Clone)";
	const string Pets = "SceneRoot/Guild/UIRoot/GuildMonsterSettingContainer(Clone)";
	const string Battle = Main + "/BattlePage";

	/// <summary>
	/// Set by OpenGuild only for the master and member roles; alone and none leave them as they
	/// were.
	/// </summary>
	Account _mate;
	Account _newbie;

	// Boots to the lobby with the player's guild set up on the server: "master" of Knights with Mate and an
	// applicant Newbie, "member" of Boss's Knights, "alone" master of Knights, or none; setup then changes
	// the player's account; then opens the guild.
	Account OpenGuild(string role, int level = 1, System.Action<Account> setup = null)
	{
		Account account = BootToLobby(setup: me =>
		{
			me.Level = level;
			if (role != null)
			{
				// For member, a new Boss account is master and the player joins after Mate, so
				// Members runs Boss, Mate, player. For master and alone, the player is master.
				Guild guild = Server.CreateGuild(role == "member" ? Server.CreateAccount("boss", "Boss") : me, "Knights", 1, "Hello");
				if (role != "alone")
				{
					_mate = Server.CreateAccount("mate", "Mate");
					Server.Join(guild, _mate);
					if (role == "member")
					{
						Server.Join(guild, me);
					}
					_newbie = Server.CreateAccount("newbie", "Newbie");
					guild.Applicants.Add(_newbie.UserId);
				}
			}
			if (setup != null)
			{
				setup(me);
			}
		});
		Run("send SceneRoot/menus Touched_Guild");
		Until(role == null ? NoGuild + "/GuildMain_noGuildPanel" : Main, 10);
		return account;
	}

	Guild GuildOf(Account account)
	{
		// GetValueOrDefault gives null when GuildId names no guild, as after leaving or
		// disbanding.
		lock (Server.Sync)
			return Server.Guilds.GetValueOrDefault(account.GuildId);
	}

	bool Sent(int id)
	{
		lock (Server.Sync)
			return Server.Received.Any(p => p.Id == id);
	}

	int GuildCount()
	{
		lock (Server.Sync)
			return Server.Guilds.Count;
	}

	// Answers the popups in the order they came, up to the one showing text.
	void Answer(string text)
	{
		// The top popup is dumped before Yes is pressed, so the popup holding text is answered
		// too. After 10 popups without it the test fails.
		for (int i = 0; i < 10; i++)
		{
			string first = Run("dump PopupManager/CommonPopup(Clone)");
			Run("send PopupManager/CommonPopup(Clone) ClickYes", "wait 0.5");
			if (first.Contains(text))
				return;
		}
		Assert.Fail("no popup \"" + text + "\"");
	}

	[Fact]
	public void WithoutAGuildThePlayerAppliesToARecommendedGuildThenCreatesOne()
	{
		Account me = BootToLobby(setup: account =>
		{
			// Level 20 lets the create button work, and the two pets 901 and 902 end up shared by
			// the new guild.
			account.Level = 20;
			account.Monsters[901] = new OwnedMonster { Serial = 901, Index = 12000002, Size = 3000 };
			account.Monsters[902] = new OwnedMonster { Serial = 902, Index = 12000003, Size = 2000 };
			Server.CreateGuild(Server.CreateAccount("rival", "Rival"), "Dragons", 2, "We fight");
		});
		Run("send SceneRoot/menus Touched_Guild");
		Until(NoGuild + "/GuildMain_noGuildPanel", 10);

		Run("send " + NoGuild + "/GuildMain_noGuildPanel Touched_SearchGuild", "send " + NoGuild + "/GuildSearchPanel Touched_RecommendedGuildButton", "wait 1");
		string list = Run("dump " + NoGuild + "/GuildSearchResultPanel");
		Assert.Contains("guildName \"Dragons\"", list);
		Assert.Contains("guildMastersName \"Master : Rival\"", list);
		Assert.Contains("policy \"Policy : Battle\"", list);
		Run("send " + NoGuild + "/GuildSearchResultPanel/0 Touched_signUpButton", "wait 0.2");
		Answer("Will you join Dragons?");
		Assert.Contains("Your request to join has been sent.", Run("dump PopupManager"));
		Guild dragons;
		lock (Server.Sync)
			dragons = Server.Guilds.Values.Single(g => g.Name == "Dragons");
		// The application is recorded on the server as the player's id in Dragons' Applicants.
		Assert.Equal(new[] { me.UserId }, dragons.Applicants);

		Run("send SceneRoot/menus Touched_Home");
		Until("SceneRoot/Lobby", 10);
		Run("send SceneRoot/menus Touched_Guild");
		Until(NoGuild + "/GuildMain_noGuildPanel", 10);
		Run("send " + NoGuild + "/GuildMain_noGuildPanel Touched_CreateGuild", "input " + NoGuild + "/GuildCreatePanel/guildName Knights",
			"input " + NoGuild + "/GuildCreatePanel/comment Be kind", "send " + NoGuild + "/GuildCreatePanel Touched_createButton");
		Until(Main, 5);
		Run("wait 0.5");
		string screen = Run("dump " + Main);
		Assert.Contains("masterName \"Knights\"", screen);
		Assert.Contains("memberCount \"Member : 1\"", screen);
		// The created guild has the player as master, the typed comment and policy 1, and
		// GuildMonsters holds 901 and 902.
		Guild knights = GuildOf(me);
		Assert.Equal(me.UserId, knights.MasterId);
		Assert.Equal("Be kind", knights.Comment);
		Assert.Equal(1, knights.Policy);
		Assert.Equal(new ulong[] { 901, 902 }, me.GuildMonsters);
		// Creating a guild also withdrew the pending application to Dragons.
		Assert.Empty(dragons.Applicants);
	}

	[Fact]
	public void BelowLevelTwentyTheCreateButtonIsOffAndTheServerRefusesNamesNeedThreeToFifteenCharactersAndASearchMayFindNothing()
	{
		Account me = OpenGuild(null);
		// The disabled collider blocks touches only. Sending Touched_CreateGuild directly still
		// opens the panel, so the server's refusal can be reached.
		Assert.False(UnityEngine.GameObject.Find(NoGuild + "/GuildMain_noGuildPanel/guildCreateButton").GetComponent<UnityEngine.BoxCollider>().enabled);

		Run("send " + NoGuild + "/GuildMain_noGuildPanel Touched_CreateGuild", "input " + NoGuild + "/GuildCreatePanel/guildName Kn",
			"send " + NoGuild + "/GuildCreatePanel Touched_createButton", "wait 0.5");
		// A two-letter name is stopped in the client. Knights is long enough and reaches the
		// server, which refuses a level 1 player, so no guild exists afterwards.
		Assert.Contains("Guild name's length is 3~15 only", Run("dump PopupManager"));
		Run("input " + NoGuild + "/GuildCreatePanel/guildName Knights", "send " + NoGuild + "/GuildCreatePanel Touched_createButton", "wait 1");
		Assert.Contains("The guild could not be created.", Run("dump PopupManager"));
		Assert.Equal(0u, me.GuildId);
		Assert.Equal(0, GuildCount());

		Run("send " + NoGuild + "/GuildCreatePanel Touched_BackButton", "send " + NoGuild + "/GuildMain_noGuildPanel Touched_SearchGuild",
			"input " + NoGuild + "/GuildSearchPanel/guildName Dragons", "send " + NoGuild + "/GuildSearchPanel Touched_searchGuildButton", "wait 1");
		// The search did reach the server as 2218 and came back empty.
		Assert.True(Sent(2218));
		Assert.Contains("toastMessageLabel \"Can't search Guild\"", Run("dump PopupManager"));
	}

	[Fact]
	public void TheMasterSeesTheMembersBanishesOneAndAcceptsAnApplicant()
	{
		Account me = OpenGuild("master");
		string main = Run("dump " + Main);
		Assert.Contains("masterName \"Knights\"", main);
		Assert.Contains("memberCount \"Member : 2\"", main);

		Run("send " + Main + "/Members Touched_MembersButton");
		Until(Members + "/Member1", 5);
		Run("wait 0.5");
		string members = Run("dump " + Members);
		Assert.Contains("Name \"Tester\"", members);
		Assert.Contains("Name \"Mate\"", members);
		// Member0 is the player, the master, with no banish button; Mate at Member1 has one.
		Assert.Contains("banishButton", Run("dump " + Members + "/Member1"));
		Assert.DoesNotContain("banishButton", Run("dump " + Members + "/Member0"));
		Run("send " + Members + "/Member1 Touched_KickButton");
		Assert.Contains("message \"Do you want to expel 'Mate'?\"", Run("dump " + Members + "/executePopup"));
		Run("send " + Members + "/executePopup Touched_OkButton", "wait 1");
		Assert.Contains("Lable \"Mate banished\"", Run("dump PopupManager"));
		Assert.DoesNotContain("Mate", Run("dump " + Members));
		Assert.Equal(0u, _mate.GuildId);
		Assert.Equal(new[] { me.UserId }, GuildOf(me).Members);

		Run("send " + Members + " Touched_BackButton", "wait 0.5", "send " + Main + "/Applicants Touched_ApplicantButton");
		Until(Applicants + "/Applicant0", 5);
		Assert.Contains("applicantName \"Newbie\"", Run("dump " + Applicants));
		// Accepting Newbie empties the applicant list, so the popup reports no applicants, and
		// Newbie follows the player in Members.
		Run("send " + Applicants + "/Applicant0 Touched_confirm", "wait 1");
		Assert.Contains("There are no applicants.", Run("dump PopupManager"));
		Assert.Equal(me.GuildId, _newbie.GuildId);
		Assert.Equal(new[] { me.UserId, _newbie.UserId }, GuildOf(me).Members);
		Assert.Empty(GuildOf(me).Applicants);
	}

	[Fact]
	public void TheMasterAppointsAManagerThenHandsOverTheGuildAndLosesTheMemberButtons()
	{
		Account me = OpenGuild("master");
		Run("send " + Main + "/Members Touched_MembersButton");
		Until(Members + "/Member1", 5);
		// Mate becomes manager first. Handing the master role to that manager then resets
		// ManagerId to 0, and the player, now a plain member, loses the banish buttons.
		Run("wait 0.5", "send " + Members + "/Member1 Touched_GiveManagerAuthority", "send " + Members + "/executePopup Touched_OkButton", "wait 1");
		Assert.Equal(_mate.UserId, GuildOf(me).ManagerId);
		Assert.Contains("Guild manager changed.", Run("dump PopupManager"));

		Run("send " + Members + "/Member1 Touched_GiveMasterAuthority");
		Assert.Contains("'Mate' as the master?", Run("dump " + Members + "/executePopup"));
		Run("send " + Members + "/executePopup Touched_OkButton", "wait 1");
		Assert.Contains("Mate is now the guild master.", Run("dump PopupManager"));
		Assert.Equal(_mate.UserId, GuildOf(me).MasterId);
		Assert.Equal(0, GuildOf(me).ManagerId);
		Assert.DoesNotContain("banishButton", Run("dump " + Members));
	}

	[Fact]
	public void ANormalMemberIsRefusedTheApplicantsSeesNoSettingButtonsAndLeaves()
	{
		Account me = OpenGuild("member");
		// A plain member is stopped by the client: the toast shows and no 2219 is sent.
		Run("send " + Main + "/Applicants Touched_ApplicantButton", "wait 0.5");
		Assert.Contains("toastMessageLabel \"Do not have authority\"", Run("dump PopupManager"));
		Assert.False(Sent(2219));

		Run("send " + Main + "/Setting Touched_GuildSetting");
		Until(Setting, 5);
		Run("wait 0.5");
		Assert.DoesNotContain("SetStanceButton", Run("dump " + Setting));
		Run("send " + Setting + " Touched_guildLeaveButton", "send " + Setting + "/LeaveExecutePopup Touched_leaveConfirm", "wait 1");
		Assert.Equal(0u, me.GuildId);
		// Members is left as Boss then Mate. Answer then dismisses the popups up to the leave
		// notice, after which the no-guild panel shows.
		Assert.Equal(new[] { _mate.UserId }, GuildOf(_mate).Members.Skip(1));
		Answer("You have left the guild.");
		Until(NoGuild + "/GuildMain_noGuildPanel", 10);
	}

	[Fact]
	public void TheMasterChangesTheSettingsAndCannotLeaveWhileOthersRemain()
	{
		Account me = OpenGuild("master");
		Run("send " + Main + "/Setting Touched_GuildSetting");
		Until(Setting, 5);
		Run("wait 0.5");
		Assert.Contains("guildStance \"Casual\"", Run("dump " + Setting));

		Run("send " + Setting + " Touched_stanceChangeButton", "wait 0.5", "send " + Setting + "/guildStancePopup Touched_stanceButton " + Setting + "/guildStancePopup/Battle", "wait 1");
		Run("send " + Setting + " Touched_descriptionChangeButton", "input " + Setting + "/textPopup/userMessage Strong together", "send " + Setting + "/textPopup Touched_Confirm", "wait 1");
		Run("send " + Setting + "/textPopup Touched_Cancel", "wait 0.5", "send " + Setting + " Touched_memoChangeButton", "input " + Setting + "/textPopup/userMessage Meet at nine",
			"send " + Setting + "/textPopup Touched_Confirm", "wait 1");
		// Checkbox 0 is Sun and 6 is Sat, and BattleWeek stores them as bits: 1 << 0 plus 1 << 6
		// is 65.
		Run("send " + Setting + " Touched_guildBattleDayButton", "send " + Setting + "/BattleDaySettingPopup Touched_CheckBox " + Setting + "/BattleDaySettingPopup/0", "wait 1",
			"send " + Setting + "/BattleDaySettingPopup Touched_CheckBox " + Setting + "/BattleDaySettingPopup/6", "wait 1");
		string screen = Run("dump " + Setting);
		Assert.Contains("guildStance \"Battle\"", screen);
		Assert.Contains("battleAttendDay \"Attend : Sun, Sat\"", screen);
		string popups = Run("dump PopupManager");
		Assert.Contains("The guild stance has been changed.", popups);
		Assert.Contains("The guild settings have been saved.", popups);
		Guild guild = GuildOf(me);
		// The Battle stance is stored as policy 2.
		Assert.Equal(2, guild.Policy);
		Assert.Equal("Strong together", guild.Comment);
		Assert.Equal("Meet at nine", guild.Memo);
		Assert.Equal(65, guild.BattleWeek);
		Assert.Equal(1, guild.LeagueId);

		Run("send " + Setting + " Touched_guildLeaveButton", "send " + Setting + "/LeaveExecutePopup Touched_leaveConfirm", "wait 1");
		// The master's leave is stopped in the client while Mate remains: neither 2212 nor 2213 is
		// sent, and GuildId is kept.
		Assert.Contains("The master cannot leave while the guild has other members.", Run("dump PopupManager"));
		Assert.False(Sent(2212) || Sent(2213));
		Assert.Equal(guild.GuildId, me.GuildId);
	}

	[Fact]
	public void TheLastMemberMasterDisbandsTheGuild()
	{
		Account me = OpenGuild("alone");
		Run("send " + Main + "/Setting Touched_GuildSetting");
		Until(Setting, 5);
		Run("send " + Setting + " Touched_guildLeaveButton", "send " + Setting + "/LeaveExecutePopup Touched_leaveConfirm", "wait 1");
		// As the only member the master's leave sends 2213, which removes the guild and clears
		// GuildId.
		Assert.True(Sent(2213));
		Assert.Equal(0, GuildCount());
		Assert.Equal(0u, me.GuildId);
		Answer("You have left the guild.");
		Until(NoGuild + "/GuildMain_noGuildPanel", 10);
	}

	[Fact]
	public void AMemberDonatesMaterialUpToWhatItHoldsAndTheAltarRisesAtItsNextLevel()
	{
		// The player holds 1500 guild material, and the Altar at level 1 needs 999 for the next
		// level.
		Account me = OpenGuild("member", setup: account => account.GuildStuff = 1500);
		Run("send " + Main + "/Facility Touched_FacilityButton");
		Until(Facility, 5);
		Run("wait 0.5");
		string panel = Run("dump " + Facility);
		Assert.Contains("alterLv \"Altar Lv.1\"", panel);
		Assert.Contains("alterBonus \"MP +10\"", panel);
		Assert.Contains("alterNextLv \"NextLevel : 999\"", panel);
		Assert.Contains("clinicBonus \"HP +0.50%\"", panel);
		Assert.Contains("GuildMaterialCount \"1500\"", panel);

		Run("send " + Facility + " Touched_alterDonate", "send " + Facility + "/donatePopup Touched_materialButton " + Facility + "/donatePopup/1000", "wait 0.2");
		// 1000 of the 1500 goes to the Altar, FacilityStuff index 1. 1000 is at least 999, so the
		// Altar reaches level 2 and 500 material is left.
		Answer("Donate 1000 guild material to the Altar?");
		Run("wait 1");
		Assert.Contains("Altar 's level has\n increased to 2.", Run("dump PopupManager"));
		panel = Run("dump " + Facility);
		Assert.Contains("alterLv \"Altar Lv.2\"", panel);
		Assert.Contains("alterBonus \"MP +20\"", panel);
		Assert.Contains("alterNextLv \"NextLevel : 1999\"", panel);
		Assert.Contains("materialCount \"(Material : 500)\"", panel);
		Answer("increased to 2.");
		Assert.Contains("GuildStuffDonateEffect(Clone)", Run("dump " + Facility + "/altarPos"));
		Assert.Equal(500, me.GuildStuff);
		Assert.Equal(new[] { 0, 1000, 0, 0, 0 }, GuildOf(me).FacilityStuff);

		Run("send " + Facility + " Touched_BackButton");
		Until(Main, 5);
		Run("wait 0.5");
		Assert.Contains("altarLv \"Altar : 2\"", Run("dump " + Main));

		Run("send " + Main + "/Facility Touched_FacilityButton");
		Until(Facility, 5);
		// 1000 for the Gym is more than the 500 left, so the client refuses it. 2214 stays at the
		// single Altar donation.
		Run("send " + Facility + " Touched_gymDonate", "send " + Facility + "/donatePopup Touched_materialButton " + Facility + "/donatePopup/1000", "wait 0.2");
		Assert.Contains("Not enough guild material.", Run("dump PopupManager"));
		lock (Server.Sync)
			Assert.Single(Server.Received, p => p.Id == 2214);

		// 500 to the Gym, FacilityStuff index 3, spends all the material; the Gym then shows 499
		// to its next level.
		Run("send " + Facility + "/donatePopup Touched_materialButton " + Facility + "/donatePopup/500", "wait 0.2");
		Answer("Donate 500 guild material to the Gym?");
		Run("wait 1");
		Assert.Contains("You have donated\n 500 to Gym.", Run("dump PopupManager"));
		Assert.Contains("gymNextLv \"NextLevel : 499\"", Run("dump " + Facility));
		Assert.Equal(0, me.GuildStuff);
		Assert.Equal(500, GuildOf(me).FacilityStuff[3]);
	}

	// Opens the pet page of a guild where the player shares Wolf 901 and owns Golem 902, and Mate shares Golem 801.
	Account OpenPets(string role, System.Action<Guild> setup = null)
	{
		Account me = OpenGuild(role, setup: account =>
		{
			account.Monsters[901] = new OwnedMonster { Serial = 901, Index = 12000002, Size = 3000 };
			account.Monsters[902] = new OwnedMonster { Serial = 902, Index = 12000003, Size = 2000 };
			// The 0 in the second GuildMonsters place is an empty share slot that the master fills
			// in the test below.
			account.GuildMonsters = new List<ulong> { 901, 0 };
		});
		// Mate's pet is set after boot because _mate is assigned inside OpenGuild's setup. It is
		// done under Server.Sync because the server may be handling packets.
		lock (Server.Sync)
		{
			_mate.Monsters[801] = new OwnedMonster { Serial = 801, Index = 12000003, Size = 1000 };
			_mate.GuildMonsters = new List<ulong> { 801, 0 };
			if (setup != null)
				setup(Server.Guilds[me.GuildId]);
		}
		Run("send " + Main + "/MonsterSetting Touched_MonsterSettingButton");
		Until(Pets + "/GuildMonsterMainPanel", 5);
		Run("wait 0.5");
		return me;
	}

	[Fact]
	public void TheMasterSharesAnotherPetAndSetsTheDefenceTeam()
	{
		Account me = OpenPets("master");
		string page = Run("dump " + Pets + "/GuildMonsterMainPanel");
		Assert.Contains("_name \"Wolf\"", page);
		Assert.DoesNotContain("Golem", page);

		Run("send " + Pets + "/GuildMonsterMainPanel/1 Touched_EditButton", "wait 0.5");
		string mine = Run("dump " + Pets + "/GuildMyMonsterListPanel");
		// Only unshared pets are candidates, Golem 902 first, so the shared Wolf 901 is absent.
		Assert.Contains("_name \"Golem\"", Run("dump " + Pets + "/GuildMyMonsterListPanel/0"));
		Assert.Contains("_name \"Slime\"", Run("dump " + Pets + "/GuildMyMonsterListPanel/1"));
		Assert.DoesNotContain("Wolf", mine);
		Run("send " + Pets + "/GuildMyMonsterListPanel/0 Touched_Card", "wait 1");
		Assert.Equal(new ulong[] { 901, 902 }, me.GuildMonsters);
		Assert.Contains("size \"- Size : 2000 (Giant)\"", Run("dump " + Pets + "/GuildMonsterMainPanel/1"));

		Run("send " + Pets + "/GuildMonsterMainPanel Touched_EditMonster", "wait 1");
		string change = Pets + "/GuildMonsterChangePanel";
		Assert.Contains("username \"Mate\"", Run("dump " + change + "/1"));
		// Party slot 0 takes Mate's Golem 801 (HP 300) and slot 1 the player's Wolf 901 (HP 900),
		// 1200 together. Defence stores each as {owner user id, serial}, with {0, 0} for empty
		// slots.
		Run("send " + change + "/party/0 OnDrop " + change + "/1", "send " + change + "/party/1 OnDrop " + change + "/2", "wait 0.5");
		Assert.Contains("TotalHp \"1200\"", Run("dump " + change + "/party"));
		Run("send " + change + " Touched_BackButton", "wait 1");
		Assert.Contains("hp \"300\"", Run("dump " + Pets + "/GuildMonsterMainPanel/Defence0"));
		Assert.Contains("hp \"900\"", Run("dump " + Pets + "/GuildMonsterMainPanel/Defence1"));
		Assert.Equal(new[] { new ulong[] { (ulong)_mate.UserId, 801 }, new ulong[] { (ulong)me.UserId, 901 }, new ulong[2], new ulong[2], new ulong[2] }, GuildOf(me).Defence);
	}

	[Fact]
	public void TheCandidatesSortByAttackAndATeamHoldingAPetNoLongerSharedIsRefused()
	{
		Account me = OpenPets("master", guild => guild.Defence[0] = new ulong[] { (ulong)_mate.UserId, 801 });
		Assert.Contains("hp \"300\"", Run("dump " + Pets + "/GuildMonsterMainPanel/Defence0"));
		string change = Pets + "/GuildMonsterChangePanel";
		Run("send " + Pets + "/GuildMonsterMainPanel Touched_EditMonster", "wait 1");
		Assert.Contains("_name \"Golem\"", Run("dump " + change + "/0"));
		Run("send " + change + " OpenSortPopup", "send " + change + "/sortPopup Touched_SortTag " + change + "/sortPopup/2Attack", "wait 0.5");
		Assert.Contains("sortText \"Sort By Attack\"", Run("dump " + change));
		// The attack sort puts the pet with 90 attack before the one with 30.
		Assert.Contains("attack \"90\"", Run("dump " + change + "/0"));
		Assert.Contains("attack \"30\"", Run("dump " + change + "/1"));

		lock (Server.Sync)
			_mate.GuildMonsters = new List<ulong> { 0, 0 };
		Run("send " + change + "/party/1 OnDrop " + change + "/0", "send " + change + " Touched_BackButton", "wait 1");
		Answer("Defence monster changing is failed");
		Run("wait 1");
		Assert.DoesNotContain("Mate", Run("dump " + change));
		Assert.Equal(new ulong[] { (ulong)_mate.UserId, 801 }, GuildOf(me).Defence[0]);
		Assert.Equal(new ulong[2], GuildOf(me).Defence[1]);
	}

	[Fact]
	public void ANormalMemberHasNoDefenceTeamEditButton()
	{
		OpenPets("member");
		Run("wait 0.5");
		// A plain member sees ChangeButtonUp but no editMonsterPartyButton.
		Assert.Contains("ChangeButtonUp", Run("dump " + Pets + "/GuildMonsterMainPanel"));
		Assert.DoesNotContain("editMonsterPartyButton", Run("dump " + Pets + "/GuildMonsterMainPanel"));
	}

	// Opens the guild of a level 20 master whose Knights play in league 1 against Dragons.
	Account OpenLeague(System.Action<Account> setup = null)
	{
		return OpenGuild("master", 20, me =>
		{
			Guild knights = Server.Guilds[me.GuildId];
			// Both guilds join league 1. Knights start at 20 CP and Dragons at 50, which ranks
			// Knights second.
			Server.JoinLeague(knights, 1, 2);
			knights.Cp = 20;
			Guild dragons = Server.CreateGuild(Server.CreateAccount("rival", "Rival"), "Dragons", 2, "We fight");
			Server.JoinLeague(dragons, 1, 2);
			dragons.Cp = 50;
			if (setup != null)
				setup(me);
		});
	}

	[Fact]
	public void TheLeagueBoardShowsAllFiveGuildsTheOwnFirstAndTheMasterPraysAndCheers()
	{
		Account me = OpenLeague(account =>
		{
			foreach (string name in new[] { "Wolves", "Hawks", "Bears" })
				Server.JoinLeague(Server.CreateGuild(Server.CreateAccount(name, name), name, 2, "We fight"), 1, 2);
		});
		Run("wait 0.5");
		// Battle/0 holds the player's guild, rank 2 behind Dragons; the four other guilds follow
		// in slots 1 to 4.
		Assert.Contains("guildNameAndLeague \"Knights(A)\"", Run("dump " + Battle + "/0"));
		Assert.Contains("rankAndCP \"Rank : 2\"", Run("dump " + Battle + "/0"));
		Assert.Contains("cp \"50CP\"", Run("dump " + Battle + "/1"));
		Assert.Contains("guildNameAndLeague \"Dragons(A)\"", Run("dump " + Battle + "/1"));
		Assert.Contains("guildNameAndLeague \"Bears(A)\"", Run("dump " + Battle + "/4"));

		Run("send " + Battle + " Touched_myGuild", "wait 0.5");
		Assert.Contains("prayConsumePoint \"-3GP\"", Run("dump " + Battle + "/popups/supportPopup"));
		// Praying costs 3 GP and adds 5 CP (20 → 25). Cheering then adds 3 (25 → 28), and the
		// player's GuildCp counts the same 5 + 3 = 8.
		Run("send " + Battle + "/popups/supportPopup Touched_Pray", "wait 1.5");
		Assert.Contains("ComboMessageLabel \"1 Combo, Pray x 1 (-10:00)\"", Run("dump " + Battle + "/combo"));
		Assert.Contains("prayAnim(Clone)", Run("dump " + Battle + "/effect"));
		Assert.Contains("cp \"25CP\"", Run("dump " + Battle + "/0"));
		Assert.Contains("BpPoint \"7/300\"", Run("dump " + Main));

		Run("send " + Battle + " Touched_myGuild", "wait 0.5", "send " + Battle + "/popups/supportPopup Touched_Support", "wait 1");
		Assert.Contains("supportAnim(Clone)", Run("dump " + Battle + "/effect"));
		Assert.Contains("cp \"28CP\"", Run("dump " + Battle + "/0"));
		Guild knights = GuildOf(me);
		Assert.Equal(5, me.Gp);
		Assert.Equal(8, me.GuildCp);
		Assert.Equal(28, knights.Cp);
		Assert.Equal(1, knights.PrayerCount);
		Assert.Equal(1, knights.CheerCount);
		Assert.Equal("Tester", knights.LastComboUserName);
	}

	[Fact]
	public void WithTooLittleGpPrayingIsOffAndTheServerRefusesIt()
	{
		// 2 GP is below the 3 a prayer costs, so the pray collider is off while the cheer's stays
		// on. Sending Touched_Pray anyway reaches the server, which answers Error_NotEnough_Gp and
		// changes nothing.
		Account me = OpenLeague(account => account.Gp = 2);
		Run("send " + Battle + " Touched_myGuild", "wait 0.5");
		Assert.False(UnityEngine.GameObject.Find(Battle + "/popups/supportPopup/buttons/pray").GetComponent<UnityEngine.BoxCollider>().enabled);
		Assert.True(UnityEngine.GameObject.Find(Battle + "/popups/supportPopup/buttons/support").GetComponent<UnityEngine.BoxCollider>().enabled);

		Run("send " + Battle + "/popups/supportPopup Touched_Pray", "wait 1");
		Assert.Contains("Error_NotEnough_Gp(20_2304)", Run("dump PopupManager"));
		Assert.Equal(2, me.Gp);
		Assert.Equal(0, GuildOf(me).PrayerCount);
	}

	const string Select = "SceneRoot/Guild/UIRoot/CharacterSelectPopup_guildBattle(Clone)";
	const string Stage = "SceneRoot/Stage/MessageRoot";
	const string Result = Stage + "/UI/Result/ClearPopup_guildWar(Clone)";

	// Opens the league with a party of five and Dragons defended by Rival's pet (a wolf, or an ogre no hero outlives), and
	// attacks Dragons on Normal, with goblins.
	Account Attack(int defence)
	{
		Account me = OpenLeague(account =>
		{
			// Exp 190 plus the 10 a win pays gives the 200 asserted after the attack.
			account.Exp = 190;
			for (int card = 11000004; card <= 11000005; card++)
				account.Cards[card] = new OwnedCard { Index = card };
			account.PartyList[0] = new List<int> { 11000001, 11000002, 11000003, 11000004, 11000005 };
			Guild dragons = Server.Guilds.Values.Single(g => g.Name == "Dragons");
			// Rival's pet 701, of the index the test passes, is shared and set as Dragons' only
			// defender.
			Account rival = Server.AccountById(dragons.MasterId);
			rival.Monsters[701] = new OwnedMonster { Serial = 701, Index = defence, Size = 1000 };
			rival.GuildMonsters = new List<ulong> { 701, 0 };
			dragons.Defence[0] = new ulong[] { (ulong)rival.UserId, 701 };
		});
		Until(Battle + "/1", 5);
		// Dragons sit at Battle/1, and the attack popup shows the 5 GP cost.
		Run("send " + Battle + " Touched_enemyGuild " + Battle + "/1", "wait 0.5");
		Assert.Contains("attackConsumePoint \"-5GP\"", Run("dump " + Battle + "/popups/attackPopup"));
		Run("send " + Battle + "/popups/attackPopup Touched_attack");
		Until(Select, 5);
		Run("wait 0.5", "send " + Select + " NormalButtonTouched", "send " + Select + " goStage");
		return me;
	}

	[Fact]
	public void TheMasterAttacksAGuildOfTheLeagueAndWins()
	{
		Account me = Attack(12000002);
		long gold;
		lock (Server.Sync)
			gold = me.Gold;
		// The battle is waited on until the defending pet appears; then the five party heroes are
		// tapped in.
		Until(Stage + "/Characters/DefenceMonster_0", 20);
		for (int slot = 0; slot < 5; slot++)
			Run("send " + Stage + "/UI/CardSlots/Slot" + slot + " ClickCard");
		Until(Result + "/ClearPopup", 30);
		string popup = Run("dump " + Result);
		Assert.Contains("count \"600\"", popup);
		Assert.Contains("expLabel \"10\"", popup);
		Assert.Contains("Percent0 \"100%\"", popup);
		Assert.Contains("cp \"10\"", popup);
		Guild knights = GuildOf(me);
		lock (Server.Sync)
		{
			// Of the ids 2300 to 2302, only 2300 and then 2301 were sent: the start and the won
			// report, with no loss report.
			Assert.Equal(new[] { 2300, 2301 }, Server.Received.Select(p => p.Id).Where(id => id >= 2300 && id <= 2302));
			Assert.Equal(gold + 600, me.Gold);
			Assert.Equal(200, me.Exp);
			Assert.Equal(5, me.Gp);
			// The win adds 10 CP (20 → 30), 600 gold and 10 exp, and AttackTarget is cleared.
			Assert.Equal(30, knights.Cp);
			Assert.Equal(2, knights.LastAttackGuildId);
			Assert.Equal(0u, me.AttackTarget);
		}

		Run("send " + Result + "/ClearPopup Complete", "send " + Result + "/ClearPopup LoadAnotherScene");
		Until(Battle + "/0", 10);
		Assert.Contains("cp \"30CP\"", Run("dump " + Battle + "/0"));
	}

	// The Player lets heroes be tapped in while the wave banner still shows; they join the fight when the wave starts.
	[Fact]
	public void HeroesTappedInBeforeTheWaveStartsWinTheAttack()
	{
		Attack(12000002);
		Until(Stage + "/UI/WaveDirection/WaveStart", 20);
		for (int slot = 0; slot < 5; slot++)
			Run("send " + Stage + "/UI/CardSlots/Slot" + slot + " ClickCard");
		Until(Result + "/ClearPopup", 30);
		lock (Server.Sync)
			Assert.Contains(Server.Received, p => p.Id == 2301);
	}

	[Fact]
	public void ALostAttackIsReportedWhenTheFailPopupIsLeft()
	{
		Account me = Attack(12000102);
		long gold;
		lock (Server.Sync)
			gold = me.Gold;
		// The ogre outlasts the heroes, so the fail popup appears. Its 2302 is not sent until the
		// popup is left.
		Until(Result + "/FailedPopup", 40);
		Assert.Contains("count \"600\"", Run("dump " + Result + "/FailedPopup"));
		Assert.False(Sent(2302));
		Run("send " + Result + "/FailedPopup Complete", "send " + Result + "/FailedPopup LoadAnotherScene");
		Until(Battle + "/0", 10);
		lock (Server.Sync)
		{
			Assert.Contains(Server.Received, p => p.Id == 2302);
			Assert.False(Server.Received.Any(p => p.Id == 2301));
			// The lost attack still pays 600 gold but leaves Knights at 20 CP.
			Assert.Equal(gold + 600, me.Gold);
			Assert.Equal(20, GuildOf(me).Cp);
			Assert.Equal(0u, me.AttackTarget);
		}
	}
}
