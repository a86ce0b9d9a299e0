/*
 * Boots an account seeded with awakening books, stones and card state, then opens the item list
 * from the bottom menu. Using the book must list only eligible heroes and ask for confirmation.
 * Afterwards the book count must drop both on screen and in the server's account, which is read
 * under Server.Sync.
 */
using System.Linq;
using StandIn.Server;
using Xunit;

public class ItemTests : GameSession
{
	const int Book = 15000001;

	[Fact]
	public void AnAwakeningBookAwakensAHeroOfItsClassChosenFromTheItemList()
	{
		// Setup gives two books and three stones. It puts card 11000001 at awakening count 3 and
		// links card 11000002 to the first monster, so that card is listed with its pet.
		Account account = BootToLobby(setup: a =>
		{
			a.UltimateBooks[Book] = 2;
			a.UpgradeStones[14000001] = 3;
			a.Cards[11000001].UltimateCount = 3;
			a.Monsters.Values.First().Card = 11000002;
			a.Cards[11000002].Pet = a.Monsters.Keys.First();
		});
		Run("send SceneRoot/menus Touched_Menu", "wait 0.5", "send SceneRoot/menus/BottomMenuPanel(Clone) ItemListSceneLoad");
		Until("SceneRoot/ItemList/ItemListPanel/itemListScrollView/ItemCard(Clone)", 10);
		Run("wait 0.5");
		string items = Run("dump SceneRoot/ItemList/ItemListPanel/itemListScrollView");
		Assert.Contains("itemName \"Upgrade Stone\"\n    itemDetail \"Used to upgrade monsters and runes.\"\n    itemCount \"x 3\"\n  ItemCard(Clone)", items);
		Assert.Contains("useButton\n    itemIllust\n    itemName \"Book of Awakening I\"\n    itemDetail \"Awakens a class 1 hero.\"\n    itemCount \"x 2\"", items);

		// Alden is at his class's maximum awakening, so only Brina (with her pet's stars) and Corin are offered.
		Run("send SceneRoot/ItemList/ItemListPanel/itemListScrollView/ItemCard(Clone)#2 TouchedUseButton", "wait 0.5");
		string targets = Run("dump SceneRoot/ItemList/targetCardPanel");
		Assert.DoesNotContain("Alden", targets);
		Assert.Contains("CardName \"Brina\"", targets);
		Assert.Contains("CardName \"Corin\"", targets);

		Run("send SceneRoot/ItemList/targetCardPanel/0 Touched_Card", "wait 0.5");
		Assert.Contains("Lable \"Do you awake Brina card?\"", Run("dump PopupManager"));
		Run("send PopupManager/CommonPopup(Clone) ClickYes", "wait 1");
		Assert.Contains("toastMessageLabel \"Brina awake successfully.\"", Run("dump PopupManager"));
		Assert.Contains("itemCount \"x 1\"", Run("dump SceneRoot/ItemList/ItemListPanel/itemListScrollView/ItemCard(Clone)#2"));
		// One use leaves one book on both sides, and the server's UltimateCount for card 11000002
		// reads 1.
		lock (Server.Sync)
		{
			Assert.Equal(1, account.Cards[11000002].UltimateCount);
			Assert.Equal(1, account.UltimateBooks[Book]);
		}
	}
}
