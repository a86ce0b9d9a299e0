using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// The developer battle tool, started as the Player's "--scene Tool" in a working folder of its own.
public class ToolTests : GameSession, IDisposable
{
	readonly string _work = Path.Combine(Path.GetTempPath(), "tool-test-" + Guid.NewGuid().ToString("N"));

	void StartTool(string savePath)
	{
		Directory.CreateDirectory(_work);
		if (savePath != null)
			File.WriteAllText(Path.Combine(_work, "tool.txt"), new JObject { ["SavePath"] = savePath }.ToString());
		Player.Stop();
		string cwd = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(_work);
		try
		{
			Player.Boot(UnityEngine.Application.persistentDataPath, "Tool");
			Run("wait 0.5");
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
		}
	}

	// Confirms the folder typed in the setting panel, in the tool's working folder; returns the folder tool.txt names.
	string ConfirmFolder()
	{
		string cwd = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(_work);
		try
		{
			Run("send ToolRoot ClickSettingOk", "wait 0.5");
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
		}
		Assert.Contains("MainPanel", Run("dump ToolRoot"));
		return (string)JObject.Parse(File.ReadAllText(Path.Combine(_work, "tool.txt")))["SavePath"];
	}

	// The first start asks for the folder; confirming it exports the bundled Data tables (Resources/Data) there and writes tool.txt.
	[Fact]
	public void WithoutToolTxtTheToolAsksForTheFolderAndExportsTheBundledTablesThere()
	{
		StartTool(null);
		string screen = Run("dump ToolRoot");
		Assert.Contains("SettingPanel", screen);
		Assert.DoesNotContain("MainPanel", screen);

		Run("input ToolRoot/SettingPanel/InputField " + _work);
		Assert.Equal(_work, ConfirmFolder());
		Assert.Equal(11000001, (int)JObject.Parse(File.ReadAllText(Path.Combine(_work, "Card.json")))["data"][0]["index"]);
	}

	[Fact]
	public void TheSettingExportsEveryTableToTheChosenFolderAndTheToolReloadsFromIt()
	{
		string data = Path.Combine(Player.Root, "Resources", "Data");
		string export = Path.Combine(_work, "export");
		Directory.CreateDirectory(export);
		StartTool(data);
		Assert.Contains("MainPanel", Run("dump ToolRoot"));
		Assert.NotNull(LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Pet));

		Run("send ToolRoot ClickSetting", "wait 0.2", "input ToolRoot/SettingPanel/InputField " + export);
		Assert.Contains("Text \"" + export + "\"", Run("dump ToolRoot/SettingPanel"));
		Assert.Equal(export, ConfirmFolder());

		// Every table of Resources/Data the client reads is written with its rows (StageWave is the server stand-in's own).
		string[] tables = Directory.GetFiles(data, "*.json").Select(Path.GetFileName)
			.Where(f => Enum.IsDefined(typeof(LocalDataManager.Type), Path.GetFileNameWithoutExtension(f))).OrderBy(f => f).ToArray();
		Assert.Equal(tables, Directory.GetFiles(export).Select(Path.GetFileName).OrderBy(f => f).ToArray());
		foreach (string table in tables)
		{
			JArray source = (JArray)JObject.Parse(File.ReadAllText(Path.Combine(data, table)))["data"];
			JArray written = (JArray)JObject.Parse(File.ReadAllText(Path.Combine(export, table)))["data"];
			Assert.Equal(source.Count, written.Count);
		}
		JObject card = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(export, "Card.json")))["data"][0];
		Assert.Equal(11000001, (int)card["index"]);

		// Pet's rows are written back as they were read; the reload reads the exported folder: Card and Pet are back.
		JObject pets = JObject.Parse(File.ReadAllText(Path.Combine(data, "Pet.json")));
		Assert.True(JToken.DeepEquals(pets, JObject.Parse(File.ReadAllText(Path.Combine(export, "Pet.json")))));
		Assert.Equal(JObject.Parse(File.ReadAllText(Path.Combine(data, "Card.json")))["data"].Count(), LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Card).Count);
		Assert.Equal(pets["data"].Count(), LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Pet).Count);
	}

	// The battle panel loads the Stage scene under ToolRoot; a hero put in the party's first slot is summoned there.
	[Fact]
	public void ASandboxBattleSummonsAHeroOfTheParty()
	{
		StartTool(Path.Combine(Player.Root, "Resources", "Data"));
		Run("send ToolRoot ClickBattle", "wait 0.5");
		Assert.Contains("BattlePanel", Run("dump ToolRoot"));

		Run("send ToolRoot/BattlePanel/Top ClickPartyButton", "send ToolRoot/BattlePanel/Top/Party ClickSlot 0",
			"send ToolRoot/BattlePanel/Top/Party SelectCard 11000001", "send ToolRoot/BattlePanel/Top/Party ClickApply");
		Run("send ToolRoot/BattlePanel/Bottom ClickCard 0", "wait 0.2");
		Assert.Contains("11000001_sd(Clone)", Run("dump ToolRoot/MessageRoot/Characters"));
		CardCharacter hero = UnityEngine.GameObject.Find("ToolRoot/MessageRoot/Characters/11000001_sd(Clone)").GetComponent<CardCharacter>();
		Assert.Equal(11000001, hero.CardData.Index);
		Assert.Same(hero, UnityEngine.GameObject.Find("ToolRoot/BattlePanel/Bottom/Card0").GetComponent<ToolBattleSlot>().Character);
	}

	// Every stage, wave and time the background panel offers loads a background with the layers StageCamera scrolls.
	[Fact]
	public void TheBackgroundPanelLoadsTheChosenStageWaveAndTime()
	{
		StartTool(Path.Combine(Player.Root, "Resources", "Data"));
		Run("send ToolRoot ClickBattle", "wait 0.5", "send ToolRoot/BattlePanel/Top ClickBackgroundButton", "wait 0.2");
		foreach (string name in new[] { "Greenfield", "Meadow", "Old Bridge", "Normal", "Wave2", "Night" })
			Run("send ToolRoot/BattlePanel/Top/BackgroundPanel ClickComboButton " + name);
		Run("send ToolRoot/BattlePanel/Top/BackgroundPanel ClickApply", "wait 0.5");
		Assert.Equal(new[] { "Near", "Ground", "Far", "Sky" }, Run("dump 4010102_2n(Clone)").Split('\n').Skip(1).Select(line => line.Trim()).Where(line => line != "").ToArray());
		Assert.Null(UnityEngine.GameObject.Find("4010101_1m(Clone)"));
	}

	// A monster's value typed in its detail panel is applied to the data the next summon takes; Revert reads the table again.
	[Fact]
	public void AMonsterValueIsEditedAppliedAndReverted()
	{
		const string panel = "ToolRoot/BattlePanel/Bottom/ToolMonsterDetailPanel";
		StartTool(Path.Combine(Player.Root, "Resources", "Data"));
		Run("send ToolRoot ClickBattle", "wait 0.5", "send ToolRoot/BattlePanel/Top ClickMonsterButton", "send ToolRoot/BattlePanel/Top/MonsterPanel ClickSlot 0",
			"send ToolRoot/BattlePanel/Top/MonsterPanel SelectMonster 12000002", "send ToolRoot/BattlePanel/Top/MonsterPanel ClickApply",
			"send ToolRoot/BattlePanel/Bottom ClickMonsterModify 0", "wait 0.2");
		Assert.Contains("Value \"Wolf\"", Run("dump " + panel + "/Name"));

		Run("input " + panel + "/Hp_s/InputField 999", "send " + panel + "/Hp_s ChangeValue " + panel + "/Hp_s/InputField/Text", "send " + panel + " ClickApply",
			"send ToolRoot/BattlePanel/Bottom ClickMonster 0", "wait 0.2");
		Assert.Equal(999, UnityEngine.GameObject.Find("ToolRoot/MessageRoot/Characters/Monster_0").GetComponent<MonsterCharacter>().MonsterData.Hp_s);

		Run("send " + panel + " ClickRevert", "wait 0.2");
		Assert.Equal(10, LocalDataManager.Instance.TryGetData<MonsterData>(LocalDataManager.Type.Monster, 12000002).Hp_s);
		Assert.Contains("Value \"10\"", Run("dump " + panel + "/Hp_s"));
	}

	void IDisposable.Dispose()
	{
		Dispose();
		if (Directory.Exists(_work))
			Directory.Delete(_work, true);
	}
}
