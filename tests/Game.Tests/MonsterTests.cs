/*
 * Tests the monster list: upgrading the only monster with stones, where the server's count
 * decides, and selling monsters in sell mode. The helpers open the list from the lobby menu and
 * then the detail view's upgrade popup. Each helper waits for its target object before going on.
 */
using System.Linq;
using StandIn.Server;
using Xunit;

public class MonsterTests : GameSession
{
	const int WaterStone = 14000004;

	// The lobby's menu, then the monster list.
	void OpenMonsterList()
	{
		Run("send SceneRoot/menus Touched_Menu", "wait 0.5", "send SceneRoot/menus/BottomMenuPanel(Clone) MonsterListSceneLoad");
		Until("SceneRoot/MonsterManagement/MonsterCardListPanel/0", 10);
		Run("wait 0.5");
	}

	// The only monster's card, its detail view, and the upgrade popup from there.
	void OpenUpgradePopup()
	{
		OpenMonsterList();
		// The card is selected before its profile is opened.
		Run("send SceneRoot/MonsterManagement/MonsterCardListPanel/0 Touched_Card", "send SceneRoot/MonsterManagement/MonsterCardListPanel/0 Touched_Profile");
		Until("SceneRoot/MonsterManagement/MonsterDetailView", 5);
		Run("wait 0.5", "send SceneRoot/MonsterManagement/MonsterDetailView Touched_levelup");
		Until("UpgradePopup(Clone)", 5);
		Run("wait 0.5");
	}

	[Fact]
	public void AMonsterGrowsByTheStonesChosenInItsDetailViewOnceTheServerHoldsThem()
	{
		// The client boots with five stones, then the server's copy drops to zero. The client
		// therefore believes it has stones the server lacks.
		Account account = BootToLobby(setup: a => a.UpgradeStones[WaterStone] = 5);
		lock (Server.Sync)
			account.UpgradeStones[WaterStone] = 0;
		OpenUpgradePopup();
		Run("send UpgradePopup(Clone) _Touched_LevelUpButton", "wait 1");

		// The server holds no stones: it refuses, no success plays, and the popup still closes.
		Assert.Contains("Error_NotEnough_UpgradeStone(22_1403)", Run("dump PopupManager"));
		Assert.StartsWith("no object", Run("dump AnimPanel(Clone)"));
		Assert.Contains("HP \"300\"", Run("dump SceneRoot/MonsterManagement/MonsterDetailView"));
		lock (Server.Sync)
		{
			Assert.Equal(1000, account.Monsters.Values.Single().Size);
			// Stones are restored on the server before retrying, so the second attempt can
			// succeed.
			account.UpgradeStones[WaterStone] = 5;
		}
		Run("send UpgradePopup(Clone) CloseUpgradePopup", "wait 1");
		Assert.StartsWith("no object", Run("dump UpgradePopup(Clone)"));

		// ClickNo closes the error popup left by the refusal before the upgrade popup is reopened.
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "send SceneRoot/MonsterManagement/MonsterDetailView Touched_levelup");
		Until("UpgradePopup(Clone)", 5);
		// Two increments choose three stones, and the preview shows the size after using them.
		string popup = Run("wait 0.5", "send UpgradePopup(Clone) _Touched_Increment", "send UpgradePopup(Clone) _Touched_Increment", "dump UpgradePopup(Clone)");
		Assert.Contains("materialName \"Water Upgrade Stone\"", popup);
		Assert.Contains("currentMaterialItemCount \"5\"", popup);
		Assert.Contains("ExpectedSize \"1.06\"", popup);

		// On success HP goes from 300 to 317 and the animation plays. Size goes from 1000 to 1060
		// (shown as 1.06), and 5 stones become 2.
		Run("send UpgradePopup(Clone) _Touched_LevelUpButton", "wait 1");
		Assert.Contains("HP \"317\"", Run("dump SceneRoot/MonsterManagement/MonsterDetailView"));
		Assert.StartsWith("AnimPanel(Clone)", Run("dump AnimPanel(Clone)"));
		lock (Server.Sync)
		{
			Assert.Equal(1060, account.Monsters.Values.Single().Size);
			Assert.Equal(2, account.UpgradeStones[WaterStone]);
		}
	}

	[Fact]
	public void MonstersChosenInSellModeSellForTheirPreviewedPrice()
	{
		Account account = BootToLobby(setup: a =>
		{
			// Two extra monsters join the existing one, giving 3 of 100.
			a.Monsters[100] = new OwnedMonster { Serial = 100, Index = 12000002, Size = 1200 };
			a.Monsters[101] = new OwnedMonster { Serial = 101, Index = 12000003, Size = 1000 };
		});
		long gold = account.Gold;
		OpenMonsterList();
		Assert.Contains("MonsterCount \"3/100\"", Run("dump SceneRoot/MonsterManagement/MonsterCardListPanel"));

		// Sorted by class: the golem (class 3, 400 gold) and the wolf (class 2, 200 x 1.2).
		Run("send SceneRoot/MonsterManagement/SellButton Touched_SellButton",
			"send SceneRoot/MonsterManagement/MonsterCardListPanel/0 Touched_Card",
			"send SceneRoot/MonsterManagement/MonsterCardListPanel/1 Touched_Card",
			"send SceneRoot/MonsterManagement/SellButton Touched_SellButton", "wait 0.5");
		// The first press of the sell button enters sell mode, and the second opens the
		// confirmation. The two chosen monsters sell for 400 + 240 = 640 gold, leaving only the
		// Slime (12000001).
		Assert.Contains("AlertMessage \"Sell Pets for [640] Gold?\"", Run("dump SceneRoot/MonsterManagement/SellPopup"));

		Run("send SceneRoot/MonsterManagement/SellPopup Touched_OK", "wait 1");
		Assert.Contains("Lable \"You earned 640 Gold.\"", Run("dump PopupManager"));
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 1");
		string list = Run("dump SceneRoot/MonsterManagement/MonsterCardListPanel");
		Assert.Contains("MonsterCount \"1/100\"", list);
		Assert.Contains("monsterCardName \"Slime\"", list);
		lock (Server.Sync)
		{
			Assert.Equal(gold + 640, account.Gold);
			Assert.Equal(new[] { 12000001 }, account.Monsters.Values.Select(m => m.Index));
		}
	}
}
