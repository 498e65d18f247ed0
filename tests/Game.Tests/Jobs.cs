/*
 * Plays the game through the Play base class and Host: most tests load a level with Load, drive
 * input with Host.Tap, Press, Release and MoveMouse, advance time with Host.Frames, and then check
 * game objects, drawn GUI items, labels and the sounds each AudioSource last played. Objects are
 * looked up by name, so a test depends on the names in its level as well as on the scripts. Bar
 * and Scores build a progress bar and a high-score list on fresh GameObjects for the tests that
 * run without a level. Ready stands beside the win message to count the win camera's OnWinCamDone
 * call.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One test for each job of the game, played through its levels as a player would.
public class Jobs : Play
{
	[Fact]
	public void LeftClickShootsACubeForwardAndCountsTheShot()
	{
		Load(1);
		ShootCubes shooter = Find<ShootCubes>("Cube Shooter");
		Host.Tap(KeyCode.Mouse0);
		CubeBehaviour cube = Cubes().Single();
		Assert.Equal("Cube(Clone)", cube.name);
		AssertNear(new Vector3(0, 0, shooter.shootForce * Host.frameTime), cube.rigidbody.velocity);
		Assert.Equal("shot", shooter.audioBasicShot.lastPlayed.name);
		Assert.Equal("1", DrawnAt(shooter.shotCountDisplay, true).text);
	}

	[Fact]
	public void HoldingChargesTheShotAndReleaseFiresItHarder()
	{
		Load(1);
		ShootCubes shooter = Find<ShootCubes>("Cube Shooter");
		MouseLook look = Find<MouseLook>("Player");
		Host.Press(KeyCode.Mouse0);
		Host.Frames(50);
		Assert.Equal("charging", shooter.audioChargedShot.lastPlayed.name);
		// Charging halves the look sensitivity to 7.5; the release below puts it back to 15.
		Assert.Equal(7.5f, look.sensitivityX);
		DrawProgressBar bar = Find<DrawProgressBar>("Charge Bar");
		// After 50 frames of holding, the test expects a charge of 1 out of 2: 1f / 2 of the bar's
		// 401.6 full width, and the same charge goes into the power below.
		Assert.Equal(401.6f * 1f / 2, Host.drawn.Single(d => d.texture == bar.progressBarTexture).rect.width, 1);
		Host.Release(KeyCode.Mouse0);
		Host.Frames(1);
		// With a charge of 1 the power is ln 2 * increasePowerFactor + 1, about 0.69 times the
		// factor plus 1, and it multiplies the plain shot's speed.
		float power = Mathf.Log(1 + 1) * shooter.increasePowerFactor + 1;
		Assert.Equal(shooter.shootForce * power * Host.frameTime, Cubes().Single().rigidbody.velocity.z, 2);
		Assert.Equal("charged shot", shooter.audioChargedShot.lastPlayed.name);
		Assert.Equal(15, look.sensitivityX);
		Assert.Null(GameObject.Find("Charge Bar"));
	}

	[Fact]
	public void RightClickAutoFiresUntilALeftClick()
	{
		Load(1);
		Host.Tap(KeyCode.Mouse1);
		Assert.Contains("Auto Fire", Host.Labels());
		Host.Frames(60);
		Assert.Equal(3, Cubes().Length);
		Host.Tap(KeyCode.Mouse0);
		Host.Frames(100);
		// Still four after 100 more frames: the left click fired one cube and also ended the auto
		// fire.
		Assert.Equal(4, Cubes().Length);
		Assert.DoesNotContain("Auto Fire", Host.Labels());
		Host.Tap(KeyCode.Mouse1);
		Host.Tap(KeyCode.Mouse1);
		Host.Tap(KeyCode.Mouse1);
		Host.Frames(40);
		Assert.Equal(7, Cubes().Length);
	}

	[Fact]
	public void NewCubesTakeTheOldestUpcomingNumber()
	{
		Load(1);
		CubeBuffer buffer = Find<CubeBuffer>("Cube Buffer");
		buffer.chanceOfNrFour = 1;
		// cubeButton3 holds the oldest upcoming number and cubeButton1 the newest. From 2, 4, 2,
		// Return drops the oldest 2 and adds a 4 as the newest, giving 4, 2, 4; the shot then
		// takes the oldest 4 and another 4 is added, giving 4, 4, 2. DrawnAt with true gives a
		// button's text and with false its texture.
		ButtonizerButton[] upcoming = { buffer.cubeButton1, buffer.cubeButton2, buffer.cubeButton3 };
		Assert.Equal(new[] { "2", "4", "2" }, upcoming.Select(b => DrawnAt(b, true).text));
		Host.Tap(KeyCode.Return);
		Assert.Equal(new[] { "4", "2", "4" }, upcoming.Select(b => DrawnAt(b, true).text));
		Host.Tap(KeyCode.Mouse0);
		Assert.Equal("4", Number(Cubes().Single()));
		Assert.Equal(new[] { "4", "4", "2" }, upcoming.Select(b => DrawnAt(b, true).text));
		Assert.Equal(new[] { buffer.texNo4, buffer.texNo4, buffer.texNo2 }, upcoming.Select(b => DrawnAt(b, false).texture));
	}

	[Fact]
	public void EqualCubesMergeIntoTheirSumAndOthersStayApart()
	{
		Load(1);
		// With no chance of a 4, the three shots still come out 2, 4, 2 because they take the
		// numbers already queued, oldest first.
		Find<CubeBuffer>("Cube Buffer").chanceOfNrFour = 0;
		for (int i = 0; i < 3; i++)
		{
			Host.Tap(KeyCode.Mouse0);
		}
		CubeBehaviour[] cubes = Cubes();
		Assert.Equal(new[] { "2", "4", "2" }, cubes.Select(Number));
		// A 2 and a 4 do not merge, so all three cubes remain.
		Scenes.Collide(cubes[0], cubes[1]);
		Assert.Equal(3, Cubes().Length);
		cubes[0].rigidbody.velocity = new Vector3(2, 0, 0);
		cubes[2].rigidbody.velocity = new Vector3(0, 4, 0);
		Vector3 middle = (cubes[0].transform.position + cubes[2].transform.position) / 2;
		// The two 2s merge into cubes[0], which becomes a 4 with the average velocity ((2, 0, 0) +
		// (0, 4, 0)) / 2 = (1, 2, 0), placed at the pair's midpoint and moved on by one frame at
		// that velocity; cubes[2] is gone.
		Scenes.Collide(cubes[0], cubes[2]);
		Assert.Equal(new[] { cubes[0], cubes[1] }, Cubes());
		Assert.Equal("4", Number(cubes[0]));
		AssertNear(new Vector3(1, 2, 0), cubes[0].rigidbody.velocity);
		AssertNear(middle + new Vector3(1, 2, 0) * Host.frameTime, cubes[0].transform.position);
		// colorSets[1] is the set expected for a 4, on the body and on the first TextMesh child.
		Assert.Equal(cubes[0].colorSets[1].bodyColor, cubes[0].bodyRenderer.material.color);
		Assert.Equal(cubes[0].colorSets[1].textColor, cubes[0].GetComponentsInChildren<TextMesh>()[0].renderer.material.color);
		Assert.Equal("merge small", Find<AudioSource>("Merge Sound Player").lastPlayed.name);
	}

	[Fact]
	public void Making2048ShowsTheWinScreenSavesTheBestAndFliesToTheCube()
	{
		Load(1);
		Scenes.PlayUntilWin();
		// Labels()[0] is read as the shot count; the win label and the saved Score must both agree
		// with it.
		string shots = Host.Labels()[0];
		Assert.Contains("Shots used: " + shots + " - Highscore!", Host.Labels());
		Assert.Equal(int.Parse(shots), PlayerPrefs.GetInt("Score"));
		Assert.Equal("merge huge", Find<AudioSource>("Merge Sound Player").lastPlayed.name);
		// The win removes the shooter and the main camera and turns off mouse look, until Continue
		// brings them back below.
		Assert.Null(GameObject.Find("Cube Shooter"));
		Assert.False(Find<MouseLook>("Player").enabled);
		Assert.Null(GameObject.Find("Main Camera"));
		Transform winner = Cubes().Single(c => Number(c) == "2048").transform;
		// Ready is added before the 300 frames so it can see the win camera's call; exactly one
		// call is expected once the camera is within 0.1 of the 2048 cube.
		Ready ready = GameObject.Find("Win Message").AddComponent<Ready>();
		Host.Frames(300);
		Transform camera = GameObject.Find("Win Camera").transform;
		Assert.True((camera.position - winner.position).magnitude < 0.1f);
		Assert.Equal(1, ready.calls);
		Assert.DoesNotContain(Host.log, line => line.StartsWith("Error"));
		Scenes.Click("Continue");
		Assert.DoesNotContain("Continue", Host.Labels());
		Assert.NotNull(GameObject.Find("Cube Shooter"));
		Assert.NotNull(GameObject.Find("Main Camera"));
		Assert.Null(GameObject.Find("Win Camera"));
	}

	[Fact]
	public void MenuShowsTheSavedBestOrThatThereIsNone()
	{
		Load(0);
		Assert.Contains("No best score yet", Host.Labels());
		Assert.DoesNotContain(Host.Labels(), label => label.StartsWith("Least"));
		PlayerPrefs.SetInt("Score", 42);
		// The menu reads the Score key again on this load, so it now shows 42.
		Load(0);
		Assert.Contains("Least shots needed: 42", Host.Labels());
		Assert.DoesNotContain("No best score yet", Host.Labels());
	}

	[Fact]
	public void EscapePausesAndResumeAppliesAndKeepsTheSettings()
	{
		Load(1);
		MouseLook lookX = Find<MouseLook>("Player");
		MouseLook lookY = Find<MouseLook>("Main Camera");
		Assert.Equal(15, lookY.sensitivityY);
		// Auto fire is turned on just before Escape; a single cube after 60 paused frames shows
		// that the pause stopped it.
		Host.Tap(KeyCode.Mouse1);
		Host.Tap(KeyCode.Escape);
		Host.Frames(1);
		Assert.False(lookX.enabled || lookY.enabled || Find<CharacterMotor>("Player").enabled || Screen.lockCursor);
		Assert.Null(GameObject.Find("Cube Shooter"));
		Assert.Contains("Resume", Host.Labels());
		Host.Frames(60);
		Assert.Single(Cubes());
		// The mouse press at this spot is what brings the 2.125 factor checked after Resume: both
		// sensitivities go from 15 to 15 * 2.125, and Invert Y makes the Y one negative.
		Host.MoveMouse(512, 768 - 326.4f);
		Host.Tap(KeyCode.Mouse0);
		Scenes.Click("Invert Y");
		Assert.NotNull(GameObject.Find("Check Box"));
		Scenes.Click("Resume");
		Assert.Equal(15 * 2.125f, lookX.sensitivityX, 2);
		Assert.Equal(-15 * 2.125f, lookY.sensitivityY, 2);
		Assert.True(lookX.enabled && Screen.lockCursor);
		Assert.NotNull(GameObject.Find("Cube Shooter"));
		// Reloading the level keeps the inverted, scaled Y sensitivity, so the settings outlive
		// the level.
		Load(1);
		Assert.Equal(-15 * 2.125f, Find<MouseLook>("Main Camera").sensitivityY, 2);
	}

	[Fact]
	public void AButtonShowsItsStatesPlaysItsSoundsAndTriggersOnRelease()
	{
		Host.SetScreen(2048, 1536);
		Load(0);
		Buttonizer menu = Find<Buttonizer>("Menu Buttonizer");
		AudioSource sound = menu.GetComponent<AudioSource>();
		ButtonizerButton play = Find<ButtonizerButton>("Play");
		// On the 2048 by 1536 screen the Play rect is 0.35 and 0.3 of the width (716.8, 614.4) and
		// 0.45 and 0.1 of the height (691.2, 153.6).
		AssertRect(play.coords.drawRect, 716.8f, 691.2f, 614.4f, 153.6f);
		Assert.Equal(40, DrawnAt(play, true).fontSize);
		Assert.Equal(menu.defaultUp, DrawnAt(play, false).texture);
		// The screen centre lies over Play, which spans x 716.8 to 1331.2 and y 691.2 to 844.8.
		Host.MoveMouse(1024, 768);
		Host.Frames(5);
		Assert.Equal(menu.defaultOver, DrawnAt(play, false).texture);
		Assert.Equal("over", sound.lastPlayed.name);
		Host.Press(KeyCode.Mouse0);
		Host.Frames(5);
		Assert.Equal(menu.defaultDown, DrawnAt(play, false).texture);
		Assert.Equal("down", sound.lastPlayed.name);
		Host.Release(KeyCode.Mouse0);
		Host.Frames(1);
		Assert.Equal(menu.defaultOver, DrawnAt(play, false).texture);
		Assert.Equal("up", sound.lastPlayed.name);
		// The level change waits: still level 0 on the release frame, level 1 three frames later.
		Assert.Equal(0, Application.loadedLevel);
		Host.Frames(3);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void InstructionsIgnoreKeysAtFirstThenFadeOutAndGo()
	{
		Load(1);
		ButtonizerButton screen = Find<ButtonizerButton>("Instructions");
		// A Space in the first frames is ignored and the alpha stays 1; a Space after 50 frames
		// starts the fade, which is near half after 24 frames and has removed Instructions Logic
		// 30 frames later.
		Host.Tap(KeyCode.Space);
		Host.Frames(10);
		Assert.Equal(1, DrawnAt(screen, false).alpha);
		Host.Frames(40);
		Host.Tap(KeyCode.Space);
		Host.Frames(24);
		Assert.InRange(DrawnAt(screen, false).alpha, 0.45f, 0.55f);
		Host.Frames(30);
		Assert.Null(GameObject.Find("Instructions Logic"));
	}

	[Fact]
	public void ProgressBarStartsAtThirtyPercentGrowsToItsProgressOverItsBackground()
	{
		DrawProgressBar bar = Bar(DrawProgressBar.GrowthDirection.LeftToRight);
		Assert.Equal(bar.backgroundTexture, Host.drawn[0].texture);
		AssertRect(Host.drawn[0].rect, 256, 384, 512, 96);
		Assert.Equal(bar.progressBarTexture, Host.drawn[1].texture);
		// The expected numbers fit a 1024 by 768 screen: the rect (0.25, 0.5, 0.5, 0.125) becomes
		// 256, 384, 512, 96; padding (6, 8) moves the bar to 262, 392 with a full size of 500 by
		// 80; it starts at 30 percent, 150 wide.
		AssertRect(Host.drawn[1].rect, 262, 392, 150, 80);
		// A progress of 2 is above 1 yet gives only the full 500 width.
		bar.SetProgress(2);
		Host.Frames(1);
		AssertRect(Host.drawn[1].rect, 262, 392, 500, 80);
	}

	internal static DrawProgressBar Bar(DrawProgressBar.GrowthDirection direction)
	{
		// The fields are set after AddComponent and before Host.Frames runs the first frame, so
		// the bar already has them when it first draws.
		DrawProgressBar bar = new GameObject("Bar").AddComponent<DrawProgressBar>();
		bar.normalizedPositionRectangle = new Rect(0.25f, 0.5f, 0.5f, 0.125f);
		bar.progressBarPadding = new Vector2(6, 8);
		bar.progressBarTexture = new Texture2D(1, 1);
		bar.backgroundTexture = new Texture2D(1, 1);
		bar.growthDirection = direction;
		Host.Frames(1);
		return bar;
	}

	[Fact]
	public void F12SwitchesToTheTurningOverviewAndBack()
	{
		Load(1);
		// F12 swaps the player for the bird view camera and hides all labels; the camera's x
		// changes over 10 frames as it turns.
		Host.Tap(KeyCode.F12);
		Assert.Null(GameObject.Find("Player"));
		Assert.Empty(Host.Labels());
		Transform overview = GameObject.Find("Bird View Camera").transform;
		float x = overview.position.x;
		Host.Frames(10);
		Assert.NotEqual(x, overview.position.x);
		Host.Tap(KeyCode.F12);
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Contains("2048 FPS", Host.Labels());
		Assert.Null(GameObject.Find("Bird View Camera"));
	}

	[Fact]
	public void SlowMotionEasesBackAndShiftHoldsIt()
	{
		Load(1);
		// T drops the time scale to about a quarter and it eases back to 1 within 600 frames;
		// holding LeftShift pins 0.25, and after a T under Shift the release brings 1 back within
		// two frames.
		Host.Tap(KeyCode.T);
		Assert.InRange(Time.timeScale, 0.25f, 0.3f);
		Host.Frames(100);
		Assert.InRange(Time.timeScale, 0.35f, 0.99f);
		Host.Frames(500);
		Assert.Equal(1, Time.timeScale);
		Host.Press(KeyCode.LeftShift);
		Host.Frames(1);
		Assert.Equal(0.25f, Time.timeScale);
		Host.Tap(KeyCode.T);
		Host.Release(KeyCode.LeftShift);
		Host.Frames(2);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SpaceBlendsTheMenuCameraToPerspectiveWhileItMoves()
	{
		Load(0);
		Camera camera = Find<Camera>("Main Camera");
		// The blend target is the perspective for 60 degrees, a 1024/768 aspect and clip planes
		// 0.3 to 1000; the first entry is about halfway after 123 frames and all 16 entries match
		// after 253.
		Matrix4x4 target = Matrix4x4.Perspective(60, 1024f / 768, .3f, 1000);
		Host.Tap(KeyCode.Space);
		Host.Frames(123);
		Assert.InRange(camera.projectionMatrix[0], target[0] * 0.45f, target[0] * 0.55f);
		Host.Frames(130);
		Assert.Equal(Enumerable.Range(0, 16).Select(i => target[i]), Enumerable.Range(0, 16).Select(i => camera.projectionMatrix[i]));
		// The camera ends away from the origin and then holds still.
		Vector3 stopped = camera.transform.position;
		Assert.True(stopped.magnitude > 1);
		Host.Frames(10);
		AssertNear(stopped, camera.transform.position);
	}

	[Fact]
	public void OneMusicPlayerPlaysTheIntroThenTheLoopAcrossLevels()
	{
		Load(0);
		AudioSource music = Find<AudioSource>("Music Player");
		Assert.Equal("intro", music.lastPlayed.name);
		Host.Frames(400);
		Assert.Equal("loop", music.lastPlayed.name);
		Assert.True(music.isPlaying);
		// The same music object survives both loads; its volume is 0.4 in level 1 and 0.8 in the
		// menu.
		Load(1);
		Assert.Same(music, Object.FindObjectsOfType<AudioSource>().Single(s => s.name == "Music Player"));
		Assert.Equal(0.4f, music.volume);
		Load(0);
		Assert.Equal(0.8f, music.volume);
		// After one frame only the newer MusicPlayer is left, so the copy replaces the older one.
		GameObject newer = (GameObject)Object.Instantiate(music.gameObject);
		Host.Frames(1);
		Assert.Same(newer.GetComponent<MusicPlayer>(), Object.FindObjectsOfType<MusicPlayer>().Single());
	}

	[Fact]
	public void FastMouseMakesTheFpsLabelFlicker()
	{
		Load(1);
		bool flickered = false;
		for (int i = 0; i < 10; i++)
		{
			// The mouse jumps between x 0 and 200 every frame; at least one of these frames must
			// show 2047 FPS, and 30 still frames bring back 2048.
			Host.MoveMouse(i % 2 * 200, 0);
			Host.Frames(1);
			flickered |= Host.Labels().Contains("2047 FPS");
		}
		Assert.True(flickered);
		Host.Frames(30);
		Assert.Contains("2048 FPS", Host.Labels());
	}

	[Fact]
	public void CubesArePushedAwayFromThePlayerAndTowardsTheArenaCentre()
	{
		Load(1);
		Host.Tap(KeyCode.Mouse0);
		CubeBehaviour cube = Cubes().Single();
		Collider collider = cube.GetComponentsInChildren<Collider>()[0];
		cube.rigidbody.velocity = new Vector3(0, 0, 0);
		// Placed at (3, 1, -10), the cube is pushed along +x alone at 50 for one frame; the arena
		// then pulls it towards the origin, along (-3, -1, 10) scaled to length 20, again for one
		// frame.
		cube.transform.position = new Vector3(3, 1, -10);
		Host.Touch("OnTriggerStay", Find<Collider>("Push Trigger"), collider);
		AssertNear(new Vector3(50 * Host.frameTime, 0, 0), cube.rigidbody.velocity);
		cube.rigidbody.velocity = new Vector3(0, 0, 0);
		Host.Touch("OnCollisionStay", Find<Collider>("Arena"), collider);
		Vector3 inwards = new Vector3(-3, -1, 10);
		AssertNear(inwards / inwards.magnitude * 20 * Host.frameTime, cube.rigidbody.velocity);
	}

	[Fact]
	public void FallenCubesAreRemovedAndAFallenPlayerIsPutBack()
	{
		Load(1);
		Host.Tap(KeyCode.Mouse0);
		Cubes().Single().rigidbody.velocity = new Vector3(0, -10, 0);
		// The cube falling at 10 per second is still there after 990 frames and is removed by
		// frame 1010.
		Host.Frames(990);
		Assert.Single(Cubes());
		Host.Frames(20);
		Assert.Empty(Cubes());
		Transform player = GameObject.Find("Player").transform;
		// Within 100 frames the player is back at (0, 1, -10) and the reset sound has played.
		player.position = new Vector3(5, -30, 0);
		Host.Frames(100);
		AssertNear(new Vector3(0, 1, -10), player.position);
		Assert.Equal("reset", Find<AudioSource>("Player").lastPlayed.name);
	}

	[Fact]
	public void HighScoresStaySortedAndSurviveSaveAndLoad()
	{
		HighScore list = Scores();
		// Load yields the defaults 30, 20, 10; AddScore(25) enters the list and pushes 10 off
		// since maxListLength is 3, keeping the highest first.
		list.Load();
		Assert.Equal(new[] { 30, 20, 10 }, list.scores);
		Assert.True(list.AddScore(25));
		Assert.Equal(new[] { 30, 25, 20 }, list.scores);
		list.Save();
		list.scores = new List<int>();
		list.Load();
		Assert.Equal(new[] { 30, 25, 20 }, list.scores);
		// The file path is persistentDataPath, then saveFileName "/scores", then ".xml".
		Assert.True(File.Exists(Application.persistentDataPath + "/scores.xml"));

		// A Vector3 is written inside a Point element and read back, so the two halves of
		// XmlToolBox must agree.
		StringWriter text = new StringWriter();
		using (XmlWriter writer = XmlWriter.Create(text))
		{
			writer.WriteStartElement("Point");
			XmlToolBox.WriteVector3ToXml(new Vector3(1.5f, -2, 3), writer);
			writer.WriteEndElement();
		}
		XmlReader reader = XmlReader.Create(new StringReader(text.ToString()));
		reader.MoveToContent();
		Assert.True(XmlToolBox.CurrentNodeIs("Point", reader));
		AssertNear(new Vector3(1.5f, -2, 3), XmlToolBox.ReadVector3FromXml(reader));
	}

	internal static HighScore Scores()
	{
		HighScore list = new GameObject("High Score").AddComponent<HighScore>();
		list.maxListLength = 3;
		list.saveFileName = "/scores";
		list.defaultHighScores = new List<int> { 30, 20, 10 };
		return list;
	}

	[Fact]
	public void LevelHelpersDoTheirOneThing()
	{
		Load(0);
		// Two Instantiators list the same prefab, yet after the load there is exactly one Keeper.
		GameObject keeper = Host.Prefab(new GameObject("Keeper"));
		for (int i = 0; i < 2; i++)
		{
			new GameObject("Instantiator").AddComponent<Instantiator>().instatiateThese = new[] { keeper };
		}
		new GameObject("Loader").AddComponent<LoadScene>();
		Host.Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Keeper");
		Host.Frames(1);
		Assert.False(Find<Renderer>("Wall").enabled);
		Assert.True(Screen.lockCursor);
		Assert.Single(Object.FindObjectsOfType<MusicPlayer>());
		// The test expects the one second to end between frame 45 and frame 55.
		new GameObject("Doomed").AddComponent<KillAfterSeconds>().seconds = 1;
		Host.Frames(45);
		Assert.NotNull(GameObject.Find("Doomed"));
		Host.Frames(10);
		Assert.Null(GameObject.Find("Doomed"));
	}

	// Stands beside WinMessageLogic to see the win camera's ready call, which reaches every script there.
	class Ready : MonoBehaviour
	{
		/// <summary>
		/// Counts OnWinCamDone calls; the win test expects exactly one.
		/// </summary>
		internal int calls;

		void OnWinCamDone()
		{
			calls++;
		}
	}
}
