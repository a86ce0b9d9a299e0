/*
 * Exercises the pet and rune equipment of the hero detail view on Alden, 11000001.
 * OpenAldensDetail boots with an optional account change, opens the hero list from the menu and
 * then the first card's detail. It checks for Longsword there so later steps know Alden is shown.
 * Each test sends UI messages and compares the detail dump with the server account and with the
 * client's UserManager copy.
 */
using System.Linq;
using StandIn.Server;
using UnityEngine;
using Xunit;

public class EquipTests : GameSession
{
	const string List = "SceneRoot/HeroListManagement";
	const string Detail = List + "/HeroListManagementDetail/HeroDetailView";
	const string Pets = Detail + "/HeroList_monsterCardEquip";
	const string Runes = List + "/Hero_runeEquip";
	const int Alden = 11000001, Brina = 11000002;

	// The lobby, the hero list and Alden's detail view.
	Account OpenAldensDetail(System.Action<Account> prepare)
	{
		Account account = BootToLobby(setup: prepare);
		Run("send SceneRoot/menus Touched_Menu", "wait 0.5", "send SceneRoot/menus/BottomMenuPanel(Clone) CardListSceneLoad");
		Until(List + "/HeroCardPanel/0/CardName", 10);
		Run("wait 0.5", "send " + List + "/HeroCardPanel/0 Touched_Profile");
		Until(Detail, 5);
		Run("wait 0.5");
		Assert.Contains("Weapon \"Longsword\"", Run("dump " + Detail));
		return account;
	}

	[Fact]
	public void APetTakenFromAnotherHeroMovesToThisOneAndTheOldPetIsFreed()
	{
		OwnedMonster slime = null, wolf = null;
		Account account = OpenAldensDetail(a =>
		{
			// The first boot pet becomes Alden's Slime, and a new Wolf with serial 99 is worn by
			// Brina. Each link is set on both ends: the card's Pet and the monster's Card.
			slime = a.Monsters.Values.First();
			slime.Card = Alden;
			a.Cards[Alden].Pet = slime.Serial;
			wolf = a.Monsters[99] = new OwnedMonster { Serial = 99, Index = 12000002, Size = 1000, Card = Brina };
			a.Cards[Brina].Pet = wolf.Serial;
		});
		Assert.Contains("MonsterName \"Slime\"", Run("dump " + Detail));

		// The candidates by class: the Wolf, worn by Brina, then Alden's Slime.
		Run("send " + Detail + " Touched_MonsterCardButton");
		Until(Pets + "/1/monsterCardName", 5);
		Run("wait 0.5");
		Assert.Contains("monsterCardName \"Wolf\"", Run("dump " + Pets + "/0"));
		Assert.Contains("useTag", Run("dump " + Pets + "/1"));
		// Three NextLabelPage sends step the card labels to the one that names the wearer.
		Run("send " + Pets + " NextLabelPage", "send " + Pets + " NextLabelPage", "send " + Pets + " NextLabelPage");
		Assert.Contains("EqdByCardsName \"Brina\"", Run("dump " + Pets + "/0"));

		// Taking a pet worn by another hero asks to release it. Yes moves the Wolf to Alden, sets
		// Brina's Pet to 0, and frees the Slime by setting its Card to 0, on the server and in
		// UserManager.
		Run("send " + Pets + "/0 TouchedCard_forChangeMonsterCard", "wait 0.2");
		Assert.Contains("Lable \"This monster card equipped by other hero. Do you want to release?\"", Run("dump PopupManager"));
		Run("send PopupManager/CommonPopup(Clone) ClickYes", "wait 1");
		Assert.Null(GameObject.Find(Pets));
		Assert.Contains("MonsterName \"Wolf\"", Run("dump " + Detail));
		Assert.Equal(wolf.Serial, account.Cards[Alden].Pet);
		Assert.Equal(Alden, wolf.Card);
		Assert.Equal(0UL, account.Cards[Brina].Pet);
		Assert.Equal(0, slime.Card);
		Assert.Equal(0, Singleton<UserManager>.Instance.GetPetData(slime.Serial).Card);
		Assert.Equal(0UL, Singleton<UserManager>.Instance.GetCardData(Brina).PetId);
	}

	[Fact]
	public void RunesPlacedInTheDraftAreCancelledAppliedAndTakenOffWithTheStats()
	{
		Account account = OpenAldensDetail(null);
		OwnedRune life = account.Runes.Values.First();
		// 520 is the HP without runes. The life rune's 5% later gives 520 × 1.05 = 546.
		Assert.Contains("HP \"520\"", Run("dump " + Detail + "/StatusGraph"));

		// A class 1 hero without awakening has one open slot of the four CardMaxRuneSlot gives at most.
		Run("send " + Detail + " Touched_RuneButton");
		Until(Runes + "/scrollViewPosition/RunePrefab(Clone)", 5);
		Run("wait 0.5");
		Assert.NotNull(GameObject.Find(Runes + "/Sockets/3"));
		Assert.Null(GameObject.Find(Runes + "/Sockets/4"));
		Assert.Contains("runeName \"Rune of Life\"", Run("dump " + Runes + "/scrollViewPosition"));

		// Placed in the draft, then cancelled: the server hears nothing.
		Run("send " + Runes + "/scrollViewPosition/RunePrefab(Clone) Touched_Rune", "wait 0.2");
		Assert.Contains("CannotTouchLabel \"Cannot equip\"", Run("dump " + Runes + "/scrollViewPosition"));
		Run("send " + Runes + " Touched_CancelAndBack", "wait 0.5");
		Assert.Null(GameObject.Find(Runes));
		// No 1500 at the server shows a cancelled draft never leaves the client.
		lock (Server.Sync)
			Assert.DoesNotContain(Server.Received, packet => packet.Id == 1500);

		// Placed and applied: the hero wears it and its life rune raises HP by 5%.
		Run("send " + Detail + " Touched_RuneButton", "wait 0.5", "send " + Runes + "/scrollViewPosition/RunePrefab(Clone) Touched_Rune");
		Run("send " + Runes + " Touched_EquipRuneApply", "wait 1");
		Assert.Contains("Lable \"The runes are equipped.\"", Run("dump PopupManager"));
		Assert.Equal(new[] { life.Serial }, account.Cards[Alden].Runes);
		Assert.Equal(Alden, life.Card);
		Run("send " + Runes + " TouchedBackButton", "wait 0.5");
		Assert.Contains("\n  Rune1\n", Run("dump " + Detail));
		Assert.Contains("HP \"546\"", Run("dump " + Detail + "/StatusGraph"));

		// Every rune taken off.
		Run("send " + Detail + " Touched_RuneButton", "wait 0.5", "send " + Runes + " Touched_UnequipAllRunes", "wait 1");
		Assert.Contains("Lable \"The runes are taken off.\"", Run("dump PopupManager"));
		// Taking every rune off leaves the single slot holding 0, not an empty array, and the
		// rune's Card returns to 0.
		Assert.Equal(new[] { 0UL }, account.Cards[Alden].Runes);
		Assert.Equal(0, life.Card);
		Run("send " + Runes + " TouchedBackButton", "wait 0.5");
		Assert.DoesNotContain("\n  Rune1\n", Run("dump " + Detail));
		Assert.Contains("HP \"520\"", Run("dump " + Detail + "/StatusGraph"));
	}
}
