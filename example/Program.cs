using System;
using Object = UnityEngine.Object;
using System.IO;
using UnityEngine;

// Plays one game as a player would, from the empty menu to the best score, printing the log and the labels
// on the screen at each step.
public static class Program
{
	public static void Main()
	{
		Host.Reset(Path.Combine(Path.GetTempPath(), "cubes-" + Guid.NewGuid().ToString("N")));
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frames(2);
		Show("Menu");

		Host.Tap(KeyCode.Space);
		Host.Frames(250);
		Show("Space: the camera blended to perspective, m[0] = " + Object.FindObjectOfType<Camera>().projectionMatrix[0]);

		Scenes.Click("Play");
		Show("Play");

		Host.Frames(50);
		Host.Tap(KeyCode.Space);
		Host.Frames(60);
		Show("A key dismissed the instructions");

		Host.Tap(KeyCode.Mouse0);
		Show("A shot");

		Host.Press(KeyCode.Mouse0);
		Host.Frames(50);
		Show("Charging, look sensitivity " + Object.FindObjectOfType<MouseLook>().sensitivityX);
		Host.Release(KeyCode.Mouse0);
		Host.Frames(1);
		Show("A charged shot");

		Host.Tap(KeyCode.Mouse1);
		Host.Frames(60);
		Show("Auto fire on");
		Host.Tap(KeyCode.Mouse0);
		Host.Frames(60);
		Show("Auto fire off");

		Host.Tap(KeyCode.Escape);
		Host.Frames(1);
		Show("Escape");
		Host.MoveMouse(0.6f * Screen.width, Screen.height * (1 - 0.425f));
		Host.Tap(KeyCode.Mouse0);
		Scenes.Click("Invert Y");
		Show("Slider moved, Invert Y");
		Scenes.Click("Resume");
		Show("Resume, look sensitivity " + Object.FindObjectOfType<MouseLook>().sensitivityX);

		Scenes.PlayUntilWin();
		Show("2048");
		Host.Frames(300);
		Scenes.Click("Continue");
		Show("Continue");

		Host.Tap(KeyCode.Escape);
		Host.Frames(1);
		Scenes.Click("Menu");
		Show("Menu");

		Scenes.Click("Quit");
		Console.WriteLine(Host.quit ? "Quit" : "Still running");
	}

	static void Show(string step)
	{
		Console.WriteLine("== " + step + ": " + string.Join(" | ", Host.Labels()));
	}
}
