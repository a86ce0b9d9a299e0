/*
 * Drives the hero album, pet album and story replay scenes through the client, then checks both
 * the screen dumps and the server-side account. Each test boots to the lobby and changes the
 * account under Server.Sync before the scene opens, so the scene's first load already sees the
 * change. It then opens the scene with Open and alternates Run commands with polling helpers. A
 * CardBook value is read as a pair: stored level, then stored awakening count, with {0, 0} meaning
 * the hero is known but no copy is kept. Storing or restoring cost one AlbumGoldPerClass for Brina
 * and five for the class 5 Seraph.
 */
using System.Linq;
using StandIn.Server;
using UnityEngine;
using Xunit;

public class AlbumTests : GameSession
{
	const string HeroPage = "SceneRoot/HeroAlbum/albumPanel/scrollViewObj/Grid/pageContainer(Clone)/page(Clone)";
	const string HeroDetail = "SceneRoot/HeroAlbum/HeroAlbumDetailView";
	const string PetPage = "SceneRoot/PetAlbum/albumPanel/scrollViewObj/Grid/petPageContainer(Clone)/petPage(Clone)";

	// The bottom menu's album buttons load these scenes.
	void Open(string scene)
	{
		Singleton<SceneManager>.Instance.LoadScene(scene);
		Until("SceneRoot/" + scene, 10);
	}

	/// <summary>
	/// Counts the packets of one id that reached the game server. It is read under Server.Sync
	/// because Received is appended to while a packet is handled under that same lock.
	/// </summary>
	int Sent(int id)
	{
		lock (Server.Sync)
			return Server.Received.Count(packet => packet.Id == id);
	}

	[Fact]
	public void TheHeroAlbumShowsTheCardBookAndStoresAndRestoresAHero()
	{
		Account account = BootToLobby();
		// Together with the heroes the boot account already knows, these two entries make the 5/12
		// asserted below. 11000004 is known with nothing stored; 11000005 is stored at level 5
		// with 2 awakenings.
		lock (Server.Sync)
		{
			account.CardBook[11000004] = new[] { 0, 0 };
			account.CardBook[11000005] = new[] { 5, 2 };
		}
		long gold = account.Gold;
		Open("HeroAlbum");
		UntilShown("SceneRoot/HeroAlbum/albumPanel/CardCount", "5/12", 10);
		UntilShown(HeroPage + "/5", "cardName", 5);
		string page = Run("dump " + HeroPage);
		foreach (string name in new[] { "Alden", "Brina", "Corin", "Dara", "Eron" })
			Assert.Contains("cardName \"" + name + "\"", page);
		// Slot 6 holds no albumCard, so with five known heroes the page gives a card to those five
		// only.
		Assert.DoesNotContain("albumCard", Run("dump " + HeroPage + "/6"));

		Run("click SceneRoot/HeroAlbum/albumPanel/SortButton", "click SceneRoot/HeroAlbum/albumPanel/SortPopup/Grade");
		Assert.Contains("SortText \"Grade\"", Run("dump SceneRoot/HeroAlbum/albumPanel"));
		// Polls every 0.2 for up to 5 until slot 1 shows a class 2 hero. Dara and Eron are both
		// accepted, since either is a valid first place under the grade sort.
		for (float waited = 0; !System.Text.RegularExpressions.Regex.IsMatch(Run("dump " + HeroPage + "/1"), "cardName \"(Dara|Eron)\""); waited += 0.2f)
		{
			Assert.True(waited < 5, "the class sort does not put a class 2 hero first");
			Run("wait 0.2");
		}

		// The number sort orders by index, which puts 11000002 Brina in slot 2.
		Run("click SceneRoot/HeroAlbum/albumPanel/SortButton", "click SceneRoot/HeroAlbum/albumPanel/SortPopup/Number");
		UntilShown(HeroPage + "/2", "cardName \"Brina\"", 5);
		Run("click " + HeroPage + "/2/albumCard(Clone)");
		Until(HeroDetail, 5);
		string detail = Run("dump " + HeroDetail);
		Assert.Contains("Weapon \"Bow\"", detail);
		Assert.Contains("Level \"1\"", detail);
		// storedLevel shows "-" while Brina has no stored copy.
		Assert.Contains("storedLevel \"-\"", detail);

		// Storing removes Brina from Cards and records her level 1 and 0 awakenings in CardBook as
		// {1, 0}. It charges one AlbumGoldPerClass.
		Run("click " + HeroDetail + "/reserveButton");
		UntilShown("PopupManager", "The hero is kept in the album.", 5);
		Assert.Contains("storedLevel \"1\"", Run("dump " + HeroDetail));
		lock (Server.Sync)
		{
			Assert.False(account.Cards.ContainsKey(11000002));
			Assert.Equal(new[] { 1, 0 }, account.CardBook[11000002]);
			Assert.Equal(gold - GameServer.AlbumGoldPerClass, account.Gold);
		}

		// Restoring puts her back in Cards and resets her pair to {0, 0}. It charges another
		// AlbumGoldPerClass, so the total spent is two.
		Run("click " + HeroDetail + "/activeButton");
		UntilShown("PopupManager", "The hero is active again.", 5);
		Assert.Contains("Level \"1\"", Run("dump " + HeroDetail));
		lock (Server.Sync)
		{
			Assert.True(account.Cards.ContainsKey(11000002));
			Assert.Equal(new[] { 0, 0 }, account.CardBook[11000002]);
			Assert.Equal(gold - 2 * GameServer.AlbumGoldPerClass, account.Gold);
		}
		// The client's own copy of the gold must agree with the server once the restore reply has
		// been handled.
		Assert.Equal(gold - 2 * GameServer.AlbumGoldPerClass, Singleton<UserManager>.Instance.UserData.Gold);
	}

	[Fact]
	public void StoringAsksBeforeCappingTheAwakeningsAndNeedsTheGold()
	{
		// An account holding Seraph (class 5) at 5 awakenings with a copy stored at 5.
		Account account = BootToLobby(setup: a =>
		{
			a.Cards[11000007] = new OwnedCard { Index = 11000007, Level = 10, UltimateCount = 5 };
			a.CardBook[11000007] = new[] { 10, 5 };
		});
		Open("HeroAlbum");
		// Seraph added to the heroes known at boot gives 4/12.
		UntilShown("SceneRoot/HeroAlbum/albumPanel/CardCount", "4/12", 10);
		// The grade sort puts the class 5 Seraph in slot 1, which is the card clicked next.
		Run("click SceneRoot/HeroAlbum/albumPanel/SortButton", "click SceneRoot/HeroAlbum/albumPanel/SortPopup/Grade");
		UntilShown(HeroPage + "/1", "cardName \"Seraph\"", 5);
		Run("click " + HeroPage + "/1/albumCard(Clone)");
		Until(HeroDetail, 5);

		// 5 held + 5 stored + 1 is over 10: the code asks first, and No stores nothing.
		Run("click " + HeroDetail + "/reserveButton");
		UntilShown("PopupManager", "If this awakening of the Hero exceed 10 Active awakening is forced to adjust to 10.", 5);
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 0.5");
		Assert.Equal(0, Sent(1304));

		// This is one gold short of the 5 × AlbumGoldPerClass a class 5 hero costs. After Yes the
		// server answers Error_NotEnough_Gold and Seraph stays in Cards.
		lock (Server.Sync)
			account.Gold = 5 * GameServer.AlbumGoldPerClass - 1;
		Run("click " + HeroDetail + "/reserveButton");
		UntilShown("PopupManager", "If this awakening", 5);
		Run("send PopupManager/CommonPopup(Clone) ClickYes", "wait 0.5");
		UntilShown("PopupManager", "Error_NotEnough_Gold", 5);
		Run("send PopupManager/CommonPopup(Clone) ClickYes", "wait 0.5");
		lock (Server.Sync)
		{
			Assert.True(account.Cards.ContainsKey(11000007));
			// Exactly the cost, so the successful store below leaves the account at 0 gold.
			account.Gold = 5 * GameServer.AlbumGoldPerClass;
		}

		Run("click " + HeroDetail + "/reserveButton");
		UntilShown("PopupManager", "If this awakening", 5);
		Run("send PopupManager/CommonPopup(Clone) ClickYes");
		UntilShown("PopupManager", "The hero is kept in the album.", 5);
		lock (Server.Sync)
		{
			Assert.False(account.Cards.ContainsKey(11000007));
			Assert.Equal(new[] { 10, 5 }, account.CardBook[11000007]);
			Assert.Equal(0, account.Gold);
		}
	}

	[Fact]
	public void ThePetAlbumShowsTheFoundPetsAndAPetsStatsAndSkill()
	{
		Account account = BootToLobby();
		// Golem 12000003 joins the pet already found at boot, giving 2 of the 3 pets.
		lock (Server.Sync)
			account.MonsterBook.Add(12000003);
		Open("PetAlbum");
		UntilShown("SceneRoot/PetAlbum/albumPanel/countText", "2/3", 10);
		UntilShown(PetPage + "/3", "cardName", 5);
		string page = Run("dump " + PetPage);
		Assert.Contains("cardName \"Slime\"", page);
		Assert.Contains("cardName \"Golem\"", page);
		// Slot 2, the place of the unfound Wolf 12000002, has no card, so slots follow pet index
		// and unfound pets leave a gap.
		Assert.DoesNotContain("petAlbumCard", Run("dump " + PetPage + "/2"));

		Run("click " + PetPage + "/3/petAlbumCard(Clone)");
		Until("SceneRoot/PetAlbum/PetAlbumDetailView", 5);
		string detail = Run("dump SceneRoot/PetAlbum/PetAlbumDetailView");
		Assert.Contains("Attribute \"Light\"", detail);
		Assert.Contains("summonMp \"40\"", detail);
		Assert.Contains("HP \"300\"", detail);
		Assert.Contains("skillName \"Stone Wall\"", detail);
		// The detail must list exactly three Grade rows. The count splits the dump into lines and
		// trims the indentation before matching.
		Assert.Equal(3, Run("dump SceneRoot/PetAlbum/PetAlbumDetailView").Split('\n').Count(line => line.Trim().StartsWith("Grade")));

		// Closing removes only the detail view; the album panel behind it must still exist.
		Run("click SceneRoot/PetAlbum/PetAlbumDetailView/CloseButton", "wait 0.5");
		Assert.Null(GameObject.Find("SceneRoot/PetAlbum/PetAlbumDetailView"));
		Assert.NotNull(GameObject.Find("SceneRoot/PetAlbum/albumPanel"));
	}

	[Fact]
	public void TheStoryReplayListsTheStoriesSeenHereAndPlaysOneAndComesBack()
	{
		BootToLobby();
		// The second story was seen before a stage, as the stage loading marks it.
		PlayerPrefs.SetInt(StringConst.CurrentQuest + 2, 1);
		Open("ReplayStory");
		// Both the story marked in PlayerPrefs and the Prologue must be listed.
		UntilShown("SceneRoot/ReplayStory", "title \"The Road North\"", 5);
		Assert.Contains("title \"Prologue\"", Run("dump SceneRoot/ReplayStory"));

		Run("click SceneRoot/ReplayStory/scrollView/StoryListItem(Clone)");
		Until("SceneRoot/Dialogue", 10);
		Assert.Null(GameObject.Find("SceneRoot/ReplayStory"));
		UntilShown("SceneRoot/Dialogue/SpeechBox", "Wake up.", 5);
		// Taps the dialogue text box every 0.5 for up to 20 until the replay scene returns. The
		// test fails if it never does, and Dialogue must be gone afterwards.
		for (float waited = 0; GameObject.Find("SceneRoot/ReplayStory") == null; waited += 0.5f)
		{
			Assert.True(waited < 20, "the replay did not come back");
			Run("send SceneRoot/Dialogue Touched_textBox", "wait 0.5");
		}
		Assert.Null(GameObject.Find("SceneRoot/Dialogue"));
	}
}
