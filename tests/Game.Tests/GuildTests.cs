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

	Account _mate;
	Account _newbie;

	// Boots to the lobby with the player's guild set up on the server: "master" of Knights with Mate and an
	// applicant Newbie, "member" of Boss's Knights, "alone" master of Knights, or none; then opens the guild.
	Account OpenGuild(string role, int level = 1)
	{
		Account account = BootToLobby(setup: me =>
		{
			me.Level = level;
			if (role == null)
			{
				return;
			}
			Guild guild = Server.CreateGuild(role == "member" ? Server.CreateAccount("boss", "Boss") : me, "Knights", 1, "Hello");
			if (role == "alone")
			{
				return;
			}
			_mate = Server.CreateAccount("mate", "Mate");
			Server.Join(guild, _mate);
			if (role == "member")
			{
				Server.Join(guild, me);
			}
			_newbie = Server.CreateAccount("newbie", "Newbie");
			guild.Applicants.Add(_newbie.UserId);
		});
		Run("send SceneRoot/menus Touched_Guild");
		Until(role == null ? NoGuild + "/GuildMain_noGuildPanel" : Main, 10);
		return account;
	}

	Guild GuildOf(Account account)
	{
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
		Guild knights = GuildOf(me);
		Assert.Equal(me.UserId, knights.MasterId);
		Assert.Equal("Be kind", knights.Comment);
		Assert.Equal(1, knights.Policy);
		Assert.Equal(new ulong[] { 901, 902 }, me.GuildMonsters);
		Assert.Empty(dragons.Applicants);
	}

	[Fact]
	public void BelowLevelTwentyTheCreateButtonIsOffAndTheServerRefusesNamesNeedThreeToFifteenCharactersAndASearchMayFindNothing()
	{
		Account me = OpenGuild(null);
		Assert.False(UnityEngine.GameObject.Find(NoGuild + "/GuildMain_noGuildPanel/guildCreateButton").GetComponent<UnityEngine.BoxCollider>().enabled);

		Run("send " + NoGuild + "/GuildMain_noGuildPanel Touched_CreateGuild", "input " + NoGuild + "/GuildCreatePanel/guildName Kn",
			"send " + NoGuild + "/GuildCreatePanel Touched_createButton", "wait 0.5");
		Assert.Contains("Guild name's length is 3~15 only", Run("dump PopupManager"));
		Run("input " + NoGuild + "/GuildCreatePanel/guildName Knights", "send " + NoGuild + "/GuildCreatePanel Touched_createButton", "wait 1");
		Assert.Contains("The guild could not be created.", Run("dump PopupManager"));
		Assert.Equal(0u, me.GuildId);
		Assert.Equal(0, GuildCount());

		Run("send " + NoGuild + "/GuildCreatePanel Touched_BackButton", "send " + NoGuild + "/GuildMain_noGuildPanel Touched_SearchGuild",
			"input " + NoGuild + "/GuildSearchPanel/guildName Dragons", "send " + NoGuild + "/GuildSearchPanel Touched_searchGuildButton", "wait 1");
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
		Run("wait 0.5", "send " + Members + "/Member1 Touched_GiveManagerAuthority", "send " + Members + "/executePopup Touched_OkButton", "wait 1");
		Assert.Equal(_mate.UserId, GuildOf(me).ManagerId);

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
		Run("send " + Main + "/Applicants Touched_ApplicantButton", "wait 0.5");
		Assert.Contains("toastMessageLabel \"Do not have authority\"", Run("dump PopupManager"));
		Assert.False(Sent(2219));

		Run("send " + Main + "/Setting Touched_GuildSetting");
		Until(Setting, 5);
		Run("wait 0.5");
		Assert.DoesNotContain("SetStanceButton", Run("dump " + Setting));
		Run("send " + Setting + " Touched_guildLeaveButton", "send " + Setting + "/LeaveExecutePopup Touched_leaveConfirm", "wait 1");
		Assert.Equal(0u, me.GuildId);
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
		Run("send " + Setting + " Touched_guildBattleDayButton", "send " + Setting + "/BattleDaySettingPopup Touched_CheckBox " + Setting + "/BattleDaySettingPopup/0", "wait 1",
			"send " + Setting + "/BattleDaySettingPopup Touched_CheckBox " + Setting + "/BattleDaySettingPopup/6", "wait 1");
		string screen = Run("dump " + Setting);
		Assert.Contains("guildStance \"Battle\"", screen);
		Assert.Contains("battleAttendDay \"Attend : Sun, Sat\"", screen);
		string popups = Run("dump PopupManager");
		Assert.Contains("The guild stance has been changed.", popups);
		Assert.Contains("The guild settings have been saved.", popups);
		Guild guild = GuildOf(me);
		Assert.Equal(2, guild.Policy);
		Assert.Equal("Strong together", guild.Comment);
		Assert.Equal("Meet at nine", guild.Memo);
		Assert.Equal(65, guild.BattleWeek);

		Run("send " + Setting + " Touched_guildLeaveButton", "send " + Setting + "/LeaveExecutePopup Touched_leaveConfirm", "wait 1");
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
		Assert.True(Sent(2213));
		Assert.Equal(0, GuildCount());
		Assert.Equal(0u, me.GuildId);
		Answer("You have left the guild.");
		Until(NoGuild + "/GuildMain_noGuildPanel", 10);
	}
}
