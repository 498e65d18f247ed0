/*
 * Tests the smaller rules behind the game: button rect fitting, hot keys and pushes, animation
 * frames, progress bar growth, colour-table overflow, method callers and trigger events,
 * win-message scoring and the high-score list. Each test starts from Play's fresh state and checks
 * results through Host's drawn records, labels, log, loaded level and PlayerPrefs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class Rules : Play
{
	[Fact]
	public void ButtonCoordsKeepTheCanvasAspectWithBarsOrStretch()
	{
		Buttonizer buttonizer = new GameObject("Buttonizer").AddComponent<Buttonizer>();
		buttonizer.fileInfo.canvasWidth = 1024;
		buttonizer.fileInfo.canvasHeight = 768;
		// A 4:3 canvas fits an 800x800 screen as 800x600 with 100-pixel bars above and below, so
		// the quarter-width, tenth-height button is 200x60 centred at (400, 400): x = 300, y =
		// 370. On 1600x600 the fit is 800x600 with 400-pixel side bars, so x = 800 - 100 = 700.
		AssertRect(Place(buttonizer, 800, 800, false), 300, 370, 200, 60);
		AssertRect(Place(buttonizer, 1600, 600, false), 700, 270, 200, 60);
		buttonizer.stretchMenu = true;
		// With stretchMenu alone, ordinary buttons stay letterboxed; only the background rect
		// spans the full 1600 width, which makes it 400 wide at x = 800 - 200 = 600.
		AssertRect(Place(buttonizer, 1600, 600, false), 700, 270, 200, 60);
		AssertRect(Place(buttonizer, 1600, 600, true), 600, 270, 400, 60);
		buttonizer.stretchButtons = true;
		AssertRect(Place(buttonizer, 1600, 600, false), 600, 270, 400, 60);
	}

	static Rect Place(Buttonizer buttonizer, int width, int height, bool isBackground)
	{
		Host.SetScreen(width, height);
		ButtonCoords coords = new ButtonCoords(new Vector2(0.5f, 0.5f), new Vector2(0.25f, 0.1f));
		coords.CalculateRect(buttonizer, isBackground);
		return coords.drawRect;
	}

	[Fact]
	public void AButtonAnswersItsHotKeyAndAPush()
	{
		Load(1);
		Host.Tap(KeyCode.Escape);
		Host.Frames(1);
		ButtonizerButton invert = Find<ButtonizerButton>("Invert Y");
		invert.hotKey = KeyCode.Return;
		Host.Press(KeyCode.Return);
		Host.Frames(1);
		// While the hot key is held, the button draws its buttonizer's pressed texture; releasing
		// the key and running a few frames then acts on the button, after which a Check Box
		// exists.
		Assert.Equal(Find<Buttonizer>("Pause Buttonizer").defaultDown, DrawnAt(invert, false).texture);
		Host.Release(KeyCode.Return);
		Host.Frames(5);
		Assert.NotNull(GameObject.Find("Check Box"));
		ButtonizerButton resume = Find<ButtonizerButton>("Resume");
		resume.Push(0.1f);
		Host.Frames(3);
		Assert.Equal(Find<Buttonizer>("Pause Buttonizer").defaultDown, DrawnAt(resume, false).texture);
		Host.Frames(10);
		Assert.Null(GameObject.Find("Resume"));
	}

	[Fact]
	public void AnimationStartsAtTheSecondFrameAndWraps()
	{
		Texture2D[] frames = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		ButtonAnimation animation = new ButtonAnimation { frames = frames };
		// The first call already moves past frame 0, and the index wraps around after the last
		// frame; an empty array gives null.
		Assert.Equal(new[] { frames[1], frames[2], frames[0], frames[1] }, Enumerable.Range(0, 4).Select(i => animation.GetNextTexture()));
		Assert.Null(new ButtonAnimation { frames = new Texture2D[0] }.GetNextTexture());
	}

	[Fact]
	public void ProgressBarsGrowFromTheirSideAndClampBelowZero()
	{
		DrawProgressBar[] bars =
		{
			Jobs.Bar(DrawProgressBar.GrowthDirection.RightToLeft),
			Jobs.Bar(DrawProgressBar.GrowthDirection.Upwards),
			Jobs.Bar(DrawProgressBar.GrowthDirection.Downwards)
		};
		foreach (DrawProgressBar bar in bars)
		{
			bar.SetProgress(0.25f);
		}
		Host.Frames(1);
		// Records 1, 3 and 5 are the fills of a 500x80 bar at (262, 392). Growing right to left, a
		// quarter is 125 wide at x = 262 + 375 = 637. Growing upwards it is 20 high at y = 392 +
		// 60 = 452, and growing downwards it is 20 high at y = 392.
		AssertRect(Host.drawn[1].rect, 637, 392, 125, 80);
		AssertRect(Host.drawn[3].rect, 262, 452, 500, 20);
		AssertRect(Host.drawn[5].rect, 262, 392, 500, 20);
		bars[0].SetProgress(-1);
		Host.Frames(1);
		Assert.Equal(0, Host.drawn[1].rect.width);
	}

	[Fact]
	public void CubesPastTheColourTableKeepItsLastColours()
	{
		Load(1);
		CubeBehaviour prefab = Find<ShootCubes>("Cube Shooter").cubePrefab.GetComponent<CubeBehaviour>();
		// Only two colour sets remain, so the 8 made from two 4 cubes is at stage 2, past the
		// table; the test expects the last set's colour and a warning.
		prefab.colorSets = new[] { prefab.colorSets[0], prefab.colorSets[1] };
		Find<CubeBuffer>("Cube Buffer").chanceOfNrFour = 1;
		for (int i = 0; i < 3; i++)
		{
			Host.Tap(KeyCode.Return);
		}
		Host.Tap(KeyCode.Mouse0);
		Host.Tap(KeyCode.Mouse0);
		CubeBehaviour[] cubes = Cubes();
		Scenes.Collide(cubes[0], cubes[1]);
		Assert.Equal("8", Number(cubes[0]));
		Assert.Equal(prefab.colorSets[1].bodyColor, cubes[0].bodyRenderer.material.color);
		Assert.Contains("Warning: Color set index out of range at stage 2!", Host.log);
	}

	[Fact]
	public void CallersAndTriggersSkipWhatIsNotSet()
	{
		Load(0);
		new MethodCaller(null, "OnWinCamDone").Call();
		new MethodCaller(Find<DisplayScore>("Display Score"), string.Empty).Call();
		new TriggerEvent { type = TriggerEvent.TriggerType.CallMethod }.Trigger();
		new TriggerEvent { loadScene = "None" }.Trigger();
		Host.Frames(1);
		// Substring removes the "Warning: " prefix, so every logged line must carry it; an unknown
		// scene name loads nothing.
		Assert.Equal(new[] { "MethodCaller has no script to call method on!", "MethodCaller has no valid string as method name", "Buttonizer: The script you're trying to call a method on is not set." }, Host.log.Select(line => line.Substring("Warning: ".Length)));
		Assert.Equal(0, Application.loadedLevel);
		new TriggerEvent { loadScene = "Game" }.Trigger();
		Host.Frames(1);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AWorseScoreIsNotSavedAndASecond2048ShowsNothing()
	{
		// A stored score of 1 beats a win in two shots, so the saved value must stay 1.
		PlayerPrefs.SetInt("Score", 1);
		Load(1);
		Host.Tap(KeyCode.Mouse0);
		Host.Tap(KeyCode.Mouse0);
		WinMessageLogic win = Find<WinMessageLogic>("Win Message");
		win.On2048Created(Cubes()[0].transform);
		Host.Frames(1);
		Assert.Contains("Shots used: 2", Host.Labels());
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
		Scenes.Click("Continue");
		win.On2048Created(Cubes()[1].transform);
		Host.Frames(1);
		Assert.DoesNotContain("Continue", Host.Labels());
		Assert.NotNull(GameObject.Find("Cube Shooter"));
	}

	[Fact]
	public void HighScoreRefusesASmallScoreTakesOneWithSpaceAndFallsBackOnABrokenFile()
	{
		HighScore list = Jobs.Scores();
		// A cut-off file makes Load fall back to the defaults 30, 20, 10; a full list refuses 5
		// because it is below the smallest entry, 10.
		File.WriteAllText(Application.persistentDataPath + "/scores.xml", "<HighScoreList><HighScoreEntry score=\"5\"/><High");
		list.Load();
		Assert.Equal(list.defaultHighScores, list.scores);
		Assert.False(list.AddScore(5));
		Assert.Equal(new[] { 30, 20, 10 }, list.scores);
		list.scores = new List<int> { 7 };
		// When the list has room, any score is accepted and the list stays sorted from high to
		// low.
		Assert.True(list.AddScore(3));
		Assert.True(list.AddScore(9));
		Assert.Equal(new[] { 9, 7, 3 }, list.scores);
	}
}
