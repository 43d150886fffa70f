/*
 * Runs the game headlessly through end-to-end tests. Play resets the loop, writes a fresh
 * temporary prefs file, clears two static flags, starts the program and loads a scene by index,
 * then hands its commands to Run. Run feeds semicolon-separated commands to PlayerLoop and returns
 * the text trace. The trace writer, loop and flags are static and shared, so tests run one at a
 * time, as the assembly attribute requires, and each test must call Play before Run. Assertions
 * read trace lines, drawn items, the prefs file and live scene objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the program as Main does, in the scene it names, and plays typed commands.
public class GameTests
{
	/// <summary>
	/// Holds everything written since the last Play, so Run returns the whole trace so far and not
	/// just the output of its own commands; several tests expect earlier lines to still be there.
	/// </summary>
	static StringWriter trace;

	static string Play (int scene, string commands, string prefs = "")
	{
		// Static state carries over from the previous test, so the loop, the prefs file and both
		// flags are reset before the program starts; the prefs file gets the given text, which is
		// empty by default.
		PlayerLoop.Reset ();
		PlayerPrefs.path = Path.GetTempFileName ();
		File.WriteAllText (PlayerPrefs.path, prefs);
		Menu.isQuit = false;
		ZombiesAI.isRocketFire = false;
		PlayerLoop.output = trace = new StringWriter ();
		Program.Start ();
		Application.LoadLevel (scene);
		return Run (commands);
	}

	static string Run (string commands)
	{
		// The loop reads one command per line, so "wait 0.1;tap musicOn" becomes two lines.
		PlayerLoop.Run (new StringReader (commands.Replace (';', '\n')));
		return trace.ToString ();
	}

	static bool Drawn (string name)
	{
		return PlayerLoop.drawn.Exists (d => d.name == name);
	}

	static int Count (string text, string line)
	{
		// Matches on line endings, so lines that begin with a timestamp still count; the trace is
		// split on '\n' only.
		return text.Split ('\n').Count (l => l.EndsWith (line));
	}

	[Fact]
	public void SplashShowsItsArtThenTheMenuAfterFiveSeconds ()
	{
		// 4.9 s is just under five seconds; the extra 0.2 s in the next Run crosses it, and the
		// load is expected to be stamped 5.00.
		Assert.DoesNotContain ("scene Menu loaded", Play (2, "wait 4.9"));
		Assert.True (Drawn ("splash"));
		Assert.Contains ("5.00 scene Menu loaded", Run ("wait 0.2"));
	}

	[Fact]
	public void MenuSwitchesAreSavedAndTheMusicFollows ()
	{
		string text = Play (0, "wait 0.1;tap musicOn;tap texSoundOn;wait 0.1");
		Assert.Contains ("MenuAudio active False", text);
		Assert.Contains ("SoundOn=False", File.ReadAllText (PlayerPrefs.path));
		Assert.Contains ("MenuAudio active True", Run ("tap musicOff;wait 0.1"));
		Assert.Contains ("MusicOn=True", File.ReadAllText (PlayerPrefs.path));
	}

	[Fact]
	public void MissionButtonShowsTheIndicatorThenLoadsTheGame ()
	{
		string text = Play (0, "wait 0.1;tap missionBtn;wait 0.1");
		// The indicator's index must lie between 0 and the index of the scene load, so the test
		// fails if the indicator is missing (-1) or is logged after the load.
		Assert.InRange (text.IndexOf ("activity indicator started"), 0, text.IndexOf ("scene Game loaded"));
		Assert.NotNull (Camera.main.GetComponent<GameManager> ());
	}

	[Fact]
	public void StoreButtonsOpenTheirPagesAndShareCallsTheShareObject ()
	{
		string text = Play (0, "wait 0.1;tap texApp;tap texShare;tap button");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer?id=Example+Game+Studio", text);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.gunship.game", text);
		Assert.Contains ("Share: share sheet asked for", text);
	}

	[Fact]
	public void BackKeyOpensAndClosesTheQuitDialog ()
	{
		Play (0, "wait 0.1;back;wait 0.1");
		Assert.True (Drawn ("exit-bg"));
		Run ("back;wait 0.1");
		Assert.False (Drawn ("exit-bg"));
		Run ("back;tap no");
		Assert.True (Drawn ("missionBtn"));
		Assert.EndsWith ("Quit\n", Run ("back;tap texQuit;wait 1"));
	}

	[Fact]
	public void MenuAndEachPauseAskForAnAd ()
	{
		Assert.Contains ("AdmobInterstitial: interstitial asked for", Play (0, "wait 0.1"));
		string text = Play (1, "wait 0.1;tap texPause;wait 0.5;tap texResume;tap texPause;wait 0.5");
		// Two pauses in one game must give exactly two ad lines, one for each pause.
		Assert.Equal (2, Count (text, "ad gonna show"));
	}

	[Fact]
	public void ShootingAnEnemy1ScoresTenOnceAndPlaysItsDying ()
	{
		string text = Play (1, "wait 1;hold texFire 1", "SoundOn=True");
		Assert.Contains ("Enemy1 plays daying", text);
		Assert.True (Count (text, "Enemy1 plays StandingGetHit") > 1);
		Assert.True (Drawn ("Score : 10"));
		Run ("wait 1");
		Assert.Null (GameObject.Find ("Enemy1"));
	}

	[Fact]
	public void EachKindOfTargetAnswersTheShot ()
	{
		string text = Play (1, "wait 6;hold texFire 0.3;wait 4.8;hold texFire 0.3;wait 8.4;hold texFire 0.3", "SoundOn=True");
		Assert.Contains ("Enemy2 plays Daying_on_back", text);
		Assert.True (Drawn ("Score : 10"));
		Assert.Contains ("audio metalSound", text);
		Assert.Contains ("Instantiate concreteEffect(Clone)", text);
		Assert.Contains ("audio concreteSound", text);
	}

	[Fact]
	public void AnEmptiedBurstReloadsAndHoldsBackShotsAndZoom ()
	{
		string text = Play (1, "wait 0.1;hold texFire 4;tap texSnipper;hold texFire 1");
		// During the 4 s hold only 30 shots fire and one reload follows; the sniper tap made
		// during the reload leaves the view at 40.
		Assert.Equal (30, Count (text, "GunMachine plays Fire"));
		Assert.Equal (1, Count (text, "GunMachine plays Reload"));
		Assert.Equal (40, Camera.main.fieldOfView);
		text = Run ("wait 3;tap texSnipper;hold texFire 0.2");
		Assert.Equal (10, Camera.main.fieldOfView);
		// The trace still holds the first 30 shots, so any count above 30 shows that firing
		// resumed after the 3 s wait.
		Assert.True (Count (text, "GunMachine plays Fire") > 30);
	}

	[Fact]
	public void SniperZoomNarrowsTheViewWithTheScopeAndBack ()
	{
		Play (1, "wait 0.1;tap texSnipper;wait 0.1");
		Assert.Equal (10, Camera.main.fieldOfView);
		Assert.True (Drawn ("snipper"));
		Assert.False (Drawn ("texTargetPointer"));
		Run ("tap texSnipper;wait 0.1");
		Assert.Equal (40, Camera.main.fieldOfView);
	}

	[Fact]
	public void HudShowsScoreBestHealthAndCrosshair ()
	{
		Play (1, "wait 0.1", "bestScore=50");
		foreach (string name in new[] { "Score : 0", "Best : 50", "clockFG", "clockBG", "texTargetPointer" })
			Assert.True (Drawn (name), name);
	}

	[Fact]
	public void PauseDialogResumesRestartsAndGoesToTheMenu ()
	{
		Play (1, "wait 0.1;tap texPause;wait 0.1");
		Assert.True (Drawn ("game-paused"));
		Run ("tap texResume;wait 0.1");
		Assert.False (Drawn ("game-paused"));
		// Splitting on the ad line gives [2] as the text after the second pause's ad line, which
		// is where the restart's scene load has to appear.
		Assert.Contains ("scene Game loaded", Run ("tap texPause;tap texRestart").Split ("ad gonna show") [2]);
		Assert.EndsWith ("scene Menu loaded\n", Run ("tap texPause;tap texMenu"));
	}

	[Fact]
	public void DeathShowsTheGameOverScreenOnceAndSavesABeatenBest ()
	{
		string text = Play (1, "wait 1;hold texFire 1;wait 54", "bestScore=5");
		Assert.True (Drawn ("game-over-bg"));
		// The death comes about 54 s in, yet only one ad line may appear, so the game-over screen
		// must not be opened more than once.
		Assert.Equal (1, Count (text, "ad gonna show"));
		Assert.Equal (10, PlayerPrefs.GetInt ("bestScore"));
		Assert.EndsWith ("scene Game loaded\n", Run ("tap texRestart"));
	}

	[Fact]
	public void DeathWithALowerScoreLeavesTheSavedBestAlone ()
	{
		Play (1, "wait 1;hold texFire 1;wait 54", "bestScore=50");
		Assert.True (Drawn ("game-over-bg"));
		Assert.Contains ("bestScore=50", File.ReadAllText (PlayerPrefs.path));
		Assert.EndsWith ("scene Menu loaded\n", Run ("tap texMenu"));
	}

	[Fact]
	public void VoiceLinesPlayOnScheduleWhenSoundIsOnAndNotWhenOff ()
	{
		string[] voices = { "circleBackSound", "ctAffirmSound", "allQuietSound", "anyoneSeeAnythingSound", "nothingHappeningOverHereSound", "ctEnemysSound", "theresTooManyOfThemSound" };
		string text = Play (1, "wait 20", "SoundOn=True");
		for (int i = 0; i < voices.Length; i++)
			Assert.Contains ($"{1 + 3 * i,7:0.00} audio {voices [i]}", text);
		text = Play (1, "wait 20", "SoundOn=False");
		Assert.Contains ("heliAudio active False", text);
		// The check is case-sensitive, so "heliAudio active False" does not match "audio "; only
		// lowercase sound lines do.
		Assert.DoesNotContain ("audio ", text);
		Assert.True (Camera.main.audio.mute);
	}

	[Fact]
	public void RocketsPlayTheExplosionAndLowerTheHealthBar ()
	{
		Play (1, "wait 0.1");
		float full = PlayerLoop.drawn.Find (d => d.name == "clockFG").rect.width;
		string text = Run ("wait 5");
		Assert.Contains ("explosion active True", text);
		Assert.Contains ("explosion particles play", text);
		Assert.True (PlayerLoop.drawn.Find (d => d.name == "clockFG").rect.width < full);
	}

	[Fact]
	public void ShakeCanTurnOnTheHeadbobberWhichTurnsItselfOff ()
	{
		Play (1, "wait 0.1");
		Headbobber bobber = Camera.main.GetComponent<Headbobber> ();
		// Calls shake up to 100 times and stops as soon as the headbobber is on; the assertion
		// below fails if it never turns on.
		for (int i = 0; i < 100 && !bobber.enabled; i++)
			Camera.main.GetComponent<GameManager> ().shake ();
		Assert.True (bobber.enabled);
		Run ("wait 1");
		Assert.False (bobber.enabled);
	}

	[Fact]
	public void OrbitTurnsWithADragAndZoomsWithinItsLimits ()
	{
		Play (1, "wait 0.1");
		float yaw = Camera.main.transform.eulerAngles.y;
		Run ("drag 640 360 820 360 0.2");
		// Adding 360 before the modulo handles wrap-around, e.g. from 355° to 10° gives (10 − 355
		// + 360) % 360 = 15.
		Assert.InRange ((Camera.main.transform.eulerAngles.y - yaw + 360) % 360, 1, 30);
		Run ("pinch 100 300 0.5");
		// Distance from the origin is compared to three decimals; the pinch in one direction
		// should stop at 10, and the pinch the other way plus a scroll should stop at 14.
		Assert.Equal (10, Camera.main.transform.position.magnitude, 3);
		Run ("pinch 300 100 0.5;scroll 1");
		Assert.Equal (14, Camera.main.transform.position.magnitude, 3);
		Run ("drag 640 600 640 100 0.5");
		// Euler angles lie in 0–360, so 320 is a pitch of −40°.
		Assert.Equal (320, Camera.main.transform.eulerAngles.x, 2);
	}

	[Fact]
	public void TiltCalibrationMapsTheStartReadingOntoMinusZ ()
	{
		Play (1, "tilt 0 1 0;wait 0.1");
		// With (0, 1, 0) as the start reading, that same reading should map to (≈0, ?, −1); both
		// parts are checked to four decimals.
		Vector3 mapped = Camera.main.GetComponent<SmoothLookAt> ().getAccelerometer (new Vector3 (0, 1, 0));
		Assert.Equal (-1, mapped.z, 4);
		Assert.Equal (0, mapped.x, 4);
	}

	[Fact]
	public void TheGunFollowsTheCamera ()
	{
		Play (1, "wait 1");
		Vector3 position = Camera.main.transform.position, forward = Camera.main.transform.forward;
		Run ("wait 0.03");
		Transform gun = GameObject.Find ("GunMachine").transform;
		// Position and direction are recorded before the 0.03 s wait, and the gun is expected to
		// match them after it.
		Assert.Equal (0, (gun.position - position).magnitude, 4);
		Assert.Equal (0, (gun.forward - forward).magnitude, 4);
	}
}
