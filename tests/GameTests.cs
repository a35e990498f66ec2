// One short test a job of the game, played through the player's commands and scenes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Every line the game prints during a test lands here; xUnit makes a new instance for each
	/// test, so each test gets its own writer.
	/// </summary>
	StringWriter output = new StringWriter ();

	// A fresh start, as a new run of the player would have it.
	public GameTests ()
	{
		// Static state outlives a test, so sound, the pointer, touches and the two non-public
		// static counters of PuzzleManagerScript are put back to zero; the counters are reset by
		// reflection, and if a name does not match, GetField gives null and the constructor
		// throws.
		Console.SetOut (output);
		AudioListener.pause = false;
		AudioListener.volume = 1;
		Input.mousePosition = new Vector3 ();
		Input.touches.Clear ();
		foreach (string field in new[] { "currentPuzzle", "puzzlesDone" })
			typeof (PuzzleManagerScript).GetField (field, BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, 0);
	}

	string[] Play (bool android, params string[] commands)
	{
		// Loading the menu clears every object and coroutine left by an earlier test.
		Program.Start (android);
		return Run (commands);
	}

	string[] Run (params string[] commands)
	{
		foreach (string command in commands)
			Program.Run (command);
		// Returns all output since the constructor, not just these commands', so checks also see
		// earlier lines; in the mouse test the first sound is the play button's click.
		return output.ToString ().Split (Environment.NewLine);
	}

	static string[] Sounds (string[] lines)
	{
		return lines.Where (l => l.StartsWith ("sound ")).ToArray ();
	}

	static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	[Fact]
	public void MenuFadesInTheArtSlidesInTheButtonsAndPlaysMusic ()
	{
		// Fifteen frames in, the moon is still fully transparent.
		Play (false, "wait 0.5");
		Assert.Equal (0, Find ("Moon").guiTexture.color.a);
		string[] lines = Run ("wait 5");
		Assert.Contains ("sound music after 88200 samples", lines);
		foreach (string art in new[] { "Moon", "Dots", "Lines" })
			Assert.Equal (0.5f, Find (art).guiTexture.color.a, 3);
		foreach (string button in new[] { "PlayButton", "FullVersionButton", "MoreGamesButton", "RateButton" })
			Assert.Equal (0.7f, Find (button).transform.position.x, 3);
	}

	[Fact]
	public void PlayShowsTheFirstPuzzleLabelledWithLetters ()
	{
		// Label positions follow the first shape: 0.3 * 800 = 240 and 0.3 * 480 = 144, then
		// 400,360 and 560,144.
		string[] lines = Play (false, "click PlayButton", "show");
		Assert.Contains ("level main", lines);
		Assert.Contains ("Label at 240,144 text ੳ alpha 1", lines);
		Assert.Contains ("Label at 400,360 text ਅ alpha 1", lines);
		Assert.Contains ("Label at 560,144 text ੲ alpha 1", lines);
	}

	[Fact]
	public void MouseConnectsTheDotsInOrderAndRevealsThePicture ()
	{
		// Touching the second dot first leaves it unconnected; only the dot next in order counts.
		Play (false, "click PlayButton", "mouse 400 360");
		Assert.Equal ("dot", Find ("Dot2").guiTexture.texture.name);
		string[] lines = Run ("mouse 240 144", "mouse 400 360", "show");
		Assert.Contains ("line 240,144 400,360", lines);
		Assert.Equal ("connected", Find ("Dot2").guiTexture.texture.name);
		Assert.False (Find ("Piece").guiTexture.enabled);
		// wait 1.5 is 45 frames, long enough for the piece to show.
		lines = Run ("mouse 560 144", "wait 1.5", "show");
		Assert.Equal (new[] { "sound click", "sound ੳ", "sound ਅ", "sound ੲ", "sound magic" }, Sounds (lines));
		Assert.Contains (lines, l => l.StartsWith ("Piece at 400,240 texture piece1"));
	}

	[Fact]
	public void NextAndPreviousCycleFreshPuzzlesAndTheFifteenthChangeOffersTheFullVersion ()
	{
		// Previous from the first puzzle goes to the last of the three, and the now inactive first
		// puzzle is no longer found.
		Play (false, "click PlayButton", "mouse 240 144", "mouse 0 0", "click PreviousButton");
		Assert.Null (Find ("Puzzle1"));
		Assert.NotNull (Find ("Puzzle3"));
		Run ("click NextButton", "show");
		// Coming back to the first puzzle brings its first dot back to the plain texture although
		// it had been touched.
		Assert.Equal ("dot", Find ("Puzzle1").transform.GetChild (0).guiTexture.texture.name);
		PopUpScript popUp = (PopUpScript)Find ("PuzzleManager").GetComponent (typeof (PopUpScript));
		// Previous and Next were changes 1 and 2; this loop makes changes 3 to 14, and the popup
		// stays shut until the 15th.
		for (int change = 3; change < 15; change++)
			Run ("click NextButton");
		Assert.False (popUp.showGUI);
		// Draw prints y from the bottom: 480 - 426 - 30 = 24 is the rect's top in GUI coordinates.
		Assert.Contains ("label \"More puzzles?\" at 65,426 size 720x30", Run ("click NextButton", "show"));
	}

	[Fact]
	public void HomeGoesToTheMenuAndPlayComesBackToTheSamePuzzle ()
	{
		Play (false, "click PlayButton", "click NextButton", "click HomeButton");
		Assert.NotNull (Find ("PlayButton"));
		Run ("click PlayButton", "show");
		Assert.Null (Find ("Puzzle1"));
		Assert.NotNull (Find ("Puzzle2"));
	}

	[Fact]
	public void TouchesConnectTheDotsWhileHomeNextAndPreviousHide ()
	{
		// Android play; 4 seconds is 120 frames, past the 3 seconds after which the first dot
		// shows the hint.
		Play (true, "click PlayButton", "wait 4");
		Assert.Equal ("hint", Find ("Dot1").guiTexture.texture.name);
		// A half-second touch runs 1 + 14 + 1 = 16 frames.
		Run ("touch 240 144 0.5");
		Assert.False (Find ("HomeButton").guiTexture.enabled);
		string[] lines = Run ("touch 400 360 0.5", "touch 560 144 0.5", "wait 1");
		Assert.Equal (new[] { "sound click", "sound ੳ", "sound ਅ", "sound ੲ", "sound magic" }, Sounds (lines));
		Assert.True (Find ("Piece").guiTexture.enabled);
		Assert.False (Find ("NextButton").guiTexture.enabled);
		Run ("wait 2");
		foreach (string button in new[] { "HomeButton", "NextButton", "PreviousButton" })
			Assert.True (Find (button).guiTexture.enabled);
	}

	[Fact]
	public void OnAndroidOnlyAHoldPastThreeSecondsOpensTheFullVersion ()
	{
		// A one-second hold runs 31 frames and opens nothing; a four-second hold runs 121 frames
		// and opens the store page.
		string[] lines = Play (true, "click FullVersionButton", "touch 100 80 1");
		Assert.DoesNotContain (lines, l => l.StartsWith ("url"));
		Assert.Contains ("url market://details?id=ca.obnenix.connectdotspunjabi", Run ("touch 100 80 4"));
	}

	[Fact]
	public void HintButtonTurnsTheHintAfterThreeSecondsOffAndOn ()
	{
		Play (false, "click PlayButton", "wait 2.5");
		Assert.Equal ("dot", Find ("Dot1").guiTexture.texture.name);
		Run ("wait 1");
		Assert.Equal ("hint", Find ("Dot1").guiTexture.texture.name);
		Run ("mouse 240 144", "click HintButton", "wait 4");
		Assert.Equal ("dot", Find ("Dot2").guiTexture.texture.name);
		Run ("click HintButton");
		Assert.Equal ("hint", Find ("Dot2").guiTexture.texture.name);
	}

	[Fact]
	public void AbcButtonGivesTheNextPuzzleNumeralsAndTheirSounds ()
	{
		// After ABC and Next, the second puzzle's first dot sits at 0.35, 0.15, printed at 280,72
		// and labelled with numeral one; its fourth dot at 0.65, 0.15 prints at 520,72.
		string[] lines = Play (false, "click PlayButton", "click ABCButton", "click NextButton", "show", "mouse 280 72");
		Assert.Contains ("Label at 280,72 text ੧ alpha 1", lines);
		Assert.Contains ("Label at 520,72 text ੪ alpha 1", lines);
		Assert.Equal ("sound ੧", Sounds (lines).Last ());
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes ()
	{
		string[] lines = Play (false, "click PlayButton", "click SoundButton", "mouse 240 144");
		Assert.DoesNotContain ("sound ੳ", lines);
		Assert.Contains ("sound ਅ", Run ("click SoundButton", "mouse 400 360"));
	}

	[Fact]
	public void SettingButtonSlidesTheTogglesOutAndBack ()
	{
		string[] toggles = { "SoundButton", "HintButton", "ABCButton" };
		Play (false, "click PlayButton", "click SettingButton", "wait 2.5");
		for (int i = 0; i < toggles.Length; i++)
			Assert.Equal (0.2f + 0.15f * i, Find (toggles [i]).transform.position.y, 3);
		Run ("click SettingButton", "wait 2.5");
		foreach (string toggle in toggles)
			Assert.Equal (0.05f, Find (toggle).transform.position.y, 3);
	}

	[Fact]
	public void FullVersionPopUpOpensTheStorePageAndCloses ()
	{
		Assert.Contains ("label \"-Punjabi alphabet\" at 90,286 size 720x30", Play (false, "click FullVersionButton", "show"));
		// A tap clicks for one frame; GUI.Button flips y against the 480-pixel height, so 80 from
		// the bottom is 400 from the top.
		Assert.Contains ("url market://details?id=ca.obnenix.connectdotspunjabi", Run ("tap 100 80"));
		// A tap at 500,80 closes the popup.
		Run ("tap 500 80");
		Assert.False (((PopUpScript)Find ("FullVersionButton").GetComponent (typeof (PopUpScript))).showGUI);
	}

	[Fact]
	public void MoreGamesPopUpOpensThePublisherSearchAndCloses ()
	{
		Assert.Contains ("label \"Get More Games\" at 65,426 size 720x30", Play (false, "click MoreGamesButton", "show"));
		Assert.Contains ("url market://search?q=pub:Pocket Guru", Run ("tap 100 80"));
		Run ("tap 500 80");
		Assert.False (((PopUpSimpleScript)Find ("MoreGamesButton").GetComponent (typeof (PopUpSimpleScript))).showGUI);
	}

	[Fact]
	public void RateButtonOpensThisGamesStorePage ()
	{
		Assert.Contains ("url market://details?id=ca.obnenix.connectdotspunjabilite", Play (false, "click RateButton"));
	}
}
