/*
 * These tests drive the game client through its tutorial by passing command strings (send, click,
 * input, wait, dump) to Run and waiting for scene objects by path. They check the outcome in three
 * places: the text returned by dumps, the server's Account read under Server.Sync, and the
 * tutorial flags kept in PlayerPrefs. TapUntil and TapWhile poll in half-second steps and fail the
 * test once their time budget is spent, so a stuck dialogue ends as an assertion rather than a
 * hang.
 */
using StandIn.Server;
using UnityEngine;
using Xunit;

public class TutorialTests : GameSession
{
	const string Overlay = "SceneRoot/TutorialDialogue(Clone)";
	const string NameInput = "SceneRoot/Tutorial3/NamePopup/inputPanel";
	const string NameConfirm = "SceneRoot/Tutorial3/NamePopup/confirmPanel";

	// Taps until the object at path stands: a tap while a line still types only finishes the line.
	void TapUntil(string tap, string path, float seconds)
	{
		// The check runs before each tap, and the budget is tested after it. With seconds = 10, at
		// most 20 taps are made; on the 21st check waited is 10 and the assert fails. Adding 0.5
		// repeatedly stays exact in float.
		for (float waited = 0; GameObject.Find(path) == null; waited += 0.5f)
		{
			Assert.True(waited < seconds, "nothing at " + path + " after " + seconds + " s");
			Run(tap, "wait 0.5");
		}
	}

	/// <summary>
	/// This is the mirror of TapUntil: it keeps tapping while the object exists. It clicks through
	/// a dialogue until its collider is removed.
	/// </summary>
	void TapWhile(string tap, string path, float seconds)
	{
		for (float waited = 0; GameObject.Find(path) != null; waited += 0.5f)
		{
			Assert.True(waited < seconds, path + " still there after " + seconds + " s");
			Run(tap, "wait 0.5");
		}
	}

	/// <summary>
	/// Returns the dump of PopupManager as text, so a message shown in any common popup can be
	/// found with Contains.
	/// </summary>
	string Popups()
	{
		return Run("dump PopupManager");
	}

	[Fact]
	public void ANewDevicePlaysTheTutorialAndReachesTheLobbyUnderTheTypedName()
	{
		Until("SceneRoot/Dialogue", 30);
		UntilShown("SceneRoot/Dialogue/SpeechBox", "Wake up. The league needs a new guardian.", 5);
		// The opening dialogue is tapped through its text box until the tutorial overlay's
		// DefaultCollider exists, which marks the overlay as up.
		TapUntil("send SceneRoot/Dialogue Touched_textBox", Overlay + "/DefaultCollider", 40);

		// The tutorial battle: the glowing card, then the other heroes, two waves, the clear popup.
		TapUntil("click " + Overlay + "/DefaultCollider", Overlay + "/Colliders/10", 10);
		Run("click " + Overlay + "/Colliders/10");
		Until(Overlay + "/DefaultCollider", 20);
		TapWhile("click " + Overlay + "/DefaultCollider", Overlay + "/DefaultCollider", 10);
		// Both card slots get ClickCard sent directly instead of clicked.
		Run("send SceneRoot/Stage/MessageRoot/UI/CardSlots/Slot0 ClickCard", "send SceneRoot/Stage/MessageRoot/UI/CardSlots/Slot1 ClickCard");
		Until(Overlay + "/DefaultCollider", 40);
		UntilShown(Overlay + "/SpeechBox", "More of them are coming", 5);
		TapWhile("click " + Overlay + "/DefaultCollider", Overlay + "/DefaultCollider", 10);
		string clear = "SceneRoot/Stage/MessageRoot/UI/Result/ClearPopup(Clone)/ClearPopup";
		Until(clear, 40);
		// Complete and then LoadAnotherScene end the battle, after which the overlay leads on to
		// SceneRoot/Tutorial3.
		Run("send " + clear + " Complete", "send " + clear + " LoadAnotherScene");
		Until(Overlay + "/DefaultCollider", 10);
		TapUntil("click " + Overlay + "/DefaultCollider", "SceneRoot/Tutorial3", 20);

		// The name, then the free scout.
		Until(Overlay + "/DefaultCollider", 20);
		TapUntil("click " + Overlay + "/DefaultCollider", NameInput, 10);
		Run("input " + NameInput + "/inputfield Hero9", "click " + NameInput + "/OkButton");
		// The confirm panel must show the typed name before Yes commits it.
		Assert.Contains("nameLabel \"Hero9\"", Run("dump " + NameConfirm));
		Run("click " + NameConfirm + "/YesButton");
		Until(Overlay + "/DefaultCollider", 20);
		TapUntil("click " + Overlay + "/DefaultCollider", "SceneRoot/Tutorial3/Scout/UIRoot/ScoutAnimPanel(Clone)", 20);
		Run("wait 0.5", "send ScoutAnimPanel(Clone) resultAnimationSkip");
		Until(Overlay + "/DefaultCollider", 10);
		TapUntil("click " + Overlay + "/DefaultCollider", "SceneRoot/Lobby", 30);
		// Gives the lobby a second before its labels are dumped.
		Run("wait 1");

		Assert.Contains("IdLabel \"Hero9\"", Run("dump SceneRoot/Lobby"));
		Account account;
		// Every test here reads Server state only inside this lock.
		lock (Server.Sync)
			Assert.True(Server.Accounts.TryGetValue(DeviceUuid, out account));
		Assert.Equal("Hero9", account.Name);
		// Each main tutorial part leaves an int 1 in PlayerPrefs, keyed by the enum name.
		foreach (TutorialManager.Index index in new[] { TutorialManager.Index.Tutorial_Main_1, TutorialManager.Index.Tutorial_Main_2, TutorialManager.Index.Tutorial_Main_3 })
			Assert.Equal(1, PlayerPrefs.GetInt(index.ToString()));
	}

	[Fact]
	public void TheNameRulesGiveTheirMessages()
	{
		// An account named Taken is created for another device, so the name check further down
		// hits a duplicate.
		lock (Server.Sync)
			Server.CreateAccount("another-device", "Taken");
		Until("SceneRoot/Dialogue", 30);
		// The third part of the tutorial, as the end of the tutorial battle starts it.
		Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Main_3);
		Until(Overlay + "/DefaultCollider", 20);
		TapUntil("click " + Overlay + "/DefaultCollider", NameInput, 10);

		// The name is 19 characters long; it is refused without any confirm panel, and no message
		// is asserted.
		Run("input " + NameInput + "/inputfield ANameOfNineteenChrs", "click " + NameInput + "/OkButton");
		Assert.Null(GameObject.Find(NameConfirm));
		Run("input " + NameInput + "/inputfield 12345", "click " + NameInput + "/OkButton");
		Assert.Contains("A name cannot be only numbers.", Popups());
		Run("input " + NameInput + "/inputfield Bad Name!", "click " + NameInput + "/OkButton");
		Assert.Contains("A name can only contain letters and numbers.", Popups());
		Run("input " + NameInput + "/inputfield BadWord", "click " + NameInput + "/OkButton");
		Assert.Contains("This name contains inappropriate words.", Popups());
		Assert.Null(GameObject.Find(NameConfirm));

		// Taken passes every check made on the client, so the confirm panel opens and Yes asks the
		// server, which refuses. The input panel then stays, and no account exists for this
		// device.
		Run("input " + NameInput + "/inputfield Taken", "click " + NameInput + "/OkButton", "click " + NameConfirm + "/YesButton");
		UntilShown("PopupManager", "This name is already in use.", 10);
		Assert.Null(GameObject.Find(NameConfirm));
		Assert.NotNull(GameObject.Find(NameInput));
		lock (Server.Sync)
			Assert.False(Server.Accounts.ContainsKey(DeviceUuid));
	}

	[Fact]
	public void AScreensSubTutorialShowsOnItsFirstVisitAndEndsWithTheTaps()
	{
		// With sub-tutorials unseen, the lobby's own tutorial starts. Its flag reads 0 until the
		// overlay is tapped away and 1 after.
		BootToLobby(subTutorialsSeen: false);
		UntilShown(Overlay + "/SpeechBox", "This is the lobby.", 10);
		Assert.Equal(0, PlayerPrefs.GetInt(TutorialManager.Index.Tutorial_Sub_4_0.ToString()));
		TapWhile("click " + Overlay + "/DefaultCollider", Overlay, 10);
		Assert.Equal(1, PlayerPrefs.GetInt(TutorialManager.Index.Tutorial_Sub_4_0.ToString()));
		Assert.NotNull(GameObject.Find("SceneRoot/Lobby"));
	}
}
