/*
 * Base for the game tests: xUnit creates a new instance for each test, so the constructor gives
 * every test a reset Host on a new temporary folder plus registered scenes. The static helpers
 * load a level and then run two frames. They also find components by object name, read a cube's
 * number, pick drawn records, and compare rects and vectors within tolerances.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine stand-in with the game's levels and an empty data folder.
public abstract class Play
{
	protected Play()
	{
		Host.Reset(Directory.CreateTempSubdirectory().FullName);
		Scenes.Register();
	}

	protected static void Load(int level)
	{
		Application.LoadLevel(level);
		Host.Frames(2);
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static CubeBehaviour[] Cubes()
	{
		return Object.FindObjectsOfType<CubeBehaviour>();
	}

	protected static string Number(CubeBehaviour cube)
	{
		return cube.GetComponentsInChildren<TextMesh>()[0].text;
	}

	protected static Drawn DrawnAt(ButtonizerButton button, bool label)
	{
		// Matches on x and y only; label chooses the record with text over the texture record, and
		// Single throws unless exactly one record matches.
		return Host.drawn.Single(d => d.rect.x == button.coords.drawRect.x && d.rect.y == button.coords.drawRect.y && (d.text != null) == label);
	}

	protected static void AssertRect(Rect rect, float x, float y, float width, float height)
	{
		Assert.Equal(new[] { x, y, width, height }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => System.Math.Abs(a - b) < 0.01f);
	}

	protected static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", got " + actual);
	}
}
