using UnityEngine;

// The game's two levels, built in code as the editor's scene files would hold them, with blank textures and
// silent clips. Also what the player and the physics engine do: clicking buttons and letting cubes collide.
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterLevel(0, "Menu", BuildMenu);
		Host.RegisterLevel(1, "Game", BuildGame);
	}

	static void BuildMenu()
	{
		Camera camera = Make<Camera>("Main Camera", null);
		StartCamera start = camera.gameObject.AddComponent<StartCamera>();
		start.matrixBlender = camera.gameObject.AddComponent<MatrixBlender>();
		start.moveSpeed = new Vector3(0, 0, 2);
		start.turnSpeed = new Vector3(0, 20, 0);
		start.moveTime = 3;
		start.moveSpeedScale = 1;

		Buttonizer menu = MakeButtonizer("Menu Buttonizer");
		MakeButton(menu, "Play", 0.5f, 0.5f, 0.3f, 0.1f).mouseUpEvent.loadScene = "Game";
		MakeButton(menu, "Quit", 0.5f, 0.65f, 0.3f, 0.1f).mouseUpEvent.type = TriggerEvent.TriggerType.QuitApplication;
		DisplayScore display = Make<DisplayScore>("Display Score", null);
		display.setScoreText = MakeButton(menu, "Least shots needed", 0.5f, 0.3f, 0.5f, 0.1f).gameObject;
		display.deactivateForNoScore = new GameObject[] { display.setScoreText };
		display.deactivateForShowScore = new GameObject[] { MakeButton(menu, "No best score yet", 0.5f, 0.3f, 0.5f, 0.1f).gameObject };
		MakeMusic();
	}

	static void BuildGame()
	{
		CharacterMotor motor = Make<CharacterMotor>("Player", null);
		GameObject player = motor.gameObject;
		player.transform.position = new Vector3(0, 1, -10);
		MouseLook lookX = player.AddComponent<MouseLook>();
		NeverFallToInfinity fall = player.AddComponent<NeverFallToInfinity>();
		fall.checkInterval = 1;
		fall.minHeight = -20;
		fall.playOnReset = player.AddComponent<AudioSource>();
		fall.playOnReset.clip = Host.Clip("reset", 1);
		fall.playOnReset.playOnAwake = false;
		Camera view = Make<Camera>("Main Camera", player.transform);
		view.transform.position = new Vector3(0, 2, -10);
		MouseLook lookY = view.gameObject.AddComponent<MouseLook>();
		PushCubesFromPlayer push = Make<PushCubesFromPlayer>("Push Trigger", player.transform);
		push.pushPower = 50;
		push.gameObject.AddComponent<Collider>();

		Rigidbody cube = Make<Rigidbody>("Cube", null);
		CubeBehaviour cubeBehaviour = cube.gameObject.AddComponent<CubeBehaviour>();
		cubeBehaviour.bodyRenderer = cube.gameObject.AddComponent<Renderer>();
		cubeBehaviour.colorSets = new ColorSet[11];
		for (int i = 0; i < 11; i++)
		{
			cubeBehaviour.colorSets[i] = new ColorSet { bodyColor = new Color(i / 10f, 0.5f, 1 - i / 10f, 1), textColor = new Color(1, 1, 1, 1) };
		}
		cubeBehaviour.textScale = 0.2f;
		cubeBehaviour.mergeSound1 = Host.Clip("merge small", 0.3f);
		cubeBehaviour.mergeSound2 = Host.Clip("merge big", 0.3f);
		cubeBehaviour.mergeSound3 = Host.Clip("merge huge", 0.3f);
		Make<Collider>("Cube Collider", cube.transform).tag = "Cube";
		Make<TextMesh>("Cube Text", cube.transform).gameObject.AddComponent<Renderer>();
		Host.Prefab(cube.gameObject);
		Make<AudioSource>("Merge Sound Player", null);

		ShootCubes shooter = Make<ShootCubes>("Cube Shooter", view.transform);
		shooter.cubePrefab = cube.gameObject;
		shooter.shootForce = 500;
		shooter.autofirePowerFactor = 1;
		shooter.autoFireInterval = 0.5f;
		shooter.increasePowerAfter = 0.3f;
		shooter.increasePowerMaxTime = 2;
		shooter.increasePowerFactor = 2;
		shooter.audioBasicShot = shooter.gameObject.AddComponent<AudioSource>();
		shooter.audioChargedShot = shooter.gameObject.AddComponent<AudioSource>();
		shooter.soundBasicShot = Host.Clip("shot", 0.2f);
		shooter.soundChargingShot = Host.Clip("charging", 2);
		shooter.soundChargedShot = Host.Clip("charged shot", 0.5f);
		DrawProgressBar bar = Make<DrawProgressBar>("Charge Bar", null);
		bar.normalizedPositionRectangle = new Rect(0.3f, 0.9f, 0.4f, 0.04f);
		bar.progressBarPadding = new Vector2(4, 4);
		bar.progressBarTexture = Blank();
		bar.backgroundTexture = Blank();
		shooter.chargeBarDrawer = bar.gameObject;

		Buttonizer hud = MakeButtonizer("HUD");
		shooter.shotCountDisplay = MakeButton(hud, "Shots", 0.1f, 0.05f, 0.15f, 0.06f);
		CubeBuffer buffer = Make<CubeBuffer>("Cube Buffer", null);
		buffer.chanceOfNrFour = 0.1f;
		buffer.cubeButton1 = MakeButton(hud, "Next 1", 0.75f, 0.05f, 0.06f, 0.08f);
		buffer.cubeButton2 = MakeButton(hud, "Next 2", 0.82f, 0.05f, 0.06f, 0.08f);
		buffer.cubeButton3 = MakeButton(hud, "Next 3", 0.89f, 0.05f, 0.06f, 0.08f);
		buffer.texNo2 = Blank();
		buffer.texNo4 = Blank();
		FlickerFPS flicker = Make<FlickerFPS>("FPS Flicker", null);
		flicker.fpsText = MakeButton(hud, "2048 FPS", 0.9f, 0.95f, 0.15f, 0.05f).gameObject;
		flicker.measureInterval = 0.1f;
		flicker.mouseSpeedThresholdMin = 2000;
		flicker.mouseSpeedThresholdMax = 4000;
		flicker.flickerLengthMin = 0.1f;
		flicker.flickerLengthMax = 0.3f;
		shooter.autoFireLabel = MakeButton(hud, "Auto Fire", 0.1f, 0.95f, 0.15f, 0.05f).gameObject;
		shooter.autoFireLabel.SetActive(false);
		InstructionsLogic instructions = Make<InstructionsLogic>("Instructions Logic", null);
		instructions.instrScreen = MakeButton(hud, "Instructions", 0.5f, 0.5f, 1, 1);
		instructions.instrScreen.isBackground = true;
		instructions.minShowTime = 1;
		instructions.fadeOutTime = 1;

		PushCubesTowardsCenter arena = Make<PushCubesTowardsCenter>("Arena", null);
		arena.pushPower = 20;
		arena.gameObject.AddComponent<Collider>();
		Make<DontRender>("Wall", arena.transform).gameObject.AddComponent<Renderer>();

		PauseMenu pause = Make<PauseMenu>("Pause Menu", null);
		pause.mouseLookX = lookX;
		pause.mouseLookY = lookY;
		pause.cubeShooter = shooter.gameObject;
		pause.characterMotor = motor;
		pause.mouseSenseX = 15;
		pause.mouseSenseY = 15;
		pause.senseFactorMin = 0.25f;
		pause.senseFactorMax = 4;
		pause.sliderRect = new Rect(0.35f, 0.4f, 0.3f, 0.05f);
		Buttonizer pauseButtons = MakeButtonizer("Pause Buttonizer");
		Call(MakeButton(pauseButtons, "Resume", 0.5f, 0.3f, 0.3f, 0.08f), pause, "HidePauseScreen");
		Call(MakeButton(pauseButtons, "Invert Y", 0.5f, 0.55f, 0.3f, 0.08f), pause, "ToggleInvertY");
		pause.checkBox = MakeButton(pauseButtons, "Check Box", 0.7f, 0.55f, 0.05f, 0.06f).gameObject;
		MakeButton(pauseButtons, "Menu", 0.5f, 0.7f, 0.3f, 0.08f).mouseUpEvent.loadScene = "Menu";
		pause.pauseMenuButtonizer = pauseButtons.gameObject;
		pauseButtons.gameObject.SetActive(false);

		WinMessageLogic win = Make<WinMessageLogic>("Win Message", null);
		Buttonizer winButtons = MakeButtonizer("Win Buttonizer");
		win.setShotsUsedText = MakeButton(winButtons, "Shots used", 0.5f, 0.3f, 0.6f, 0.1f).gameObject;
		Call(MakeButton(winButtons, "Continue", 0.5f, 0.5f, 0.3f, 0.08f), win, "StopShowingWinScreen");
		MakeButton(winButtons, "Menu", 0.5f, 0.65f, 0.3f, 0.08f).mouseUpEvent.loadScene = "Menu";
		win.myButtonizer = winButtons.gameObject;
		winButtons.gameObject.SetActive(false);
		LerpCamera lerp = Make<LerpCamera>("Win Camera", null);
		lerp.gameObject.AddComponent<Camera>();
		lerp.transform.position = new Vector3(0, 30, -30);
		lerp.myCamera = lerp.transform;
		lerp.lerpSpeed = 2;
		lerp.callWhenReady = new MethodCaller(win, "OnWinCamDone");
		win.winCamera = lerp.gameObject;
		win.normalCamera = view.gameObject;
		lerp.gameObject.SetActive(false);

		TimeScaler scaler = Make<TimeScaler>("Time Scaler", null);
		scaler.slowScale = 0.25f;
		scaler.duration = 2;
		BirdView bird = Make<BirdView>("Bird View", null);
		bird.player = player;
		bird.gui = hud.gameObject;
		bird.turnSpeed = 30;
		bird.birdViewCam = Make<Camera>("Bird View Camera", bird.transform).gameObject;
		bird.birdViewCam.transform.position = new Vector3(0, 40, -40);
		bird.birdViewCam.SetActive(false);
		Make<HandleCursorLocking>("Cursor Locking", null);
		MakeMusic();
	}

	static void MakeMusic()
	{
		MusicPlayer music = Make<MusicPlayer>("Music Player", null);
		AudioSource source = music.gameObject.AddComponent<AudioSource>();
		music.intro = source.clip = Host.Clip("intro", 8);
		music.loop = Host.Clip("loop", 30);
		music.correctionInterval = 0.1f;
		music.volumeInMenu = 0.8f;
		music.volumeInGame = 0.4f;
		Make<Instantiator>("Instantiator", null).instatiateThese = new GameObject[] { Host.Prefab(music.gameObject) };
	}

	static T Make<T>(string name, Transform parent) where T : Component
	{
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			g.transform.parent = parent;
			g.transform.position = parent.position;
		}
		return g.AddComponent<T>();
	}

	static Texture2D Blank()
	{
		return new Texture2D(64, 64);
	}

	static Buttonizer MakeButtonizer(string name)
	{
		Buttonizer buttonizer = Make<Buttonizer>(name, null);
		buttonizer.gameObject.AddComponent<AudioSource>();
		buttonizer.fileInfo.canvasWidth = 1024;
		buttonizer.fileInfo.canvasHeight = 768;
		buttonizer.defaultUp = Blank();
		buttonizer.defaultOver = Blank();
		buttonizer.defaultDown = Blank();
		buttonizer.soundOver = Host.Clip("over", 0.05f);
		buttonizer.soundDown = Host.Clip("down", 0.05f);
		buttonizer.soundUp = Host.Clip("up", 0.05f);
		buttonizer.buttonGUIStyle.fontSize = 20;
		return buttonizer;
	}

	static ButtonizerButton MakeButton(Buttonizer buttonizer, string name, float x, float y, float width, float height)
	{
		ButtonizerButton button = Make<ButtonizerButton>(name, buttonizer.transform);
		button.Initialize(name, new Vector2(x, y), new Vector2(width, height));
		return button;
	}

	static void Call(ButtonizerButton button, MonoBehaviour script, string method)
	{
		button.mouseUpEvent.type = TriggerEvent.TriggerType.CallMethod;
		button.mouseUpEvent.triggerScript = script;
		button.mouseUpEvent.triggerMethod = method;
	}

	// Clicks the button of that name and waits out its up sound, after which its trigger runs.
	public static void Click(string button)
	{
		Host.Click(GameObject.Find(button).GetComponent<ButtonizerButton>().coords.drawRect);
		Host.Frames(5);
	}

	// What the physics engine does when two cubes touch: each gets OnCollisionEnter with the other's collider.
	public static void Collide(CubeBehaviour a, CubeBehaviour b)
	{
		Collider colliderA = a.GetComponentsInChildren<Collider>()[0];
		Collider colliderB = b.GetComponentsInChildren<Collider>()[0];
		Host.Touch("OnCollisionEnter", colliderA, colliderB);
		Host.Touch("OnCollisionEnter", colliderB, colliderA);
		Host.Frames(1);
	}

	// Shoots, and lets two cubes of one number collide whenever there are such, until a cube of 2048 is made.
	public static void PlayUntilWin()
	{
		for (int step = 0; step < 10000 && GameObject.Find("Continue") == null; step++)
		{
			CubeBehaviour[] cubes = Object.FindObjectsOfType<CubeBehaviour>();
			CubeBehaviour[] pair = null;
			for (int i = 0; i < cubes.Length && pair == null; i++)
			{
				for (int j = i + 1; j < cubes.Length && pair == null; j++)
				{
					if (cubes[i].GetStageIndex() == cubes[j].GetStageIndex())
					{
						pair = new CubeBehaviour[] { cubes[i], cubes[j] };
					}
				}
			}
			// The arena's walls would stop what flies; the stand-in has no collision detection.
			foreach (CubeBehaviour cube in cubes)
			{
				cube.rigidbody.velocity = new Vector3(0, 0, 0);
			}
			if (pair == null)
			{
				Host.Tap(KeyCode.Mouse0);
			}
			else
			{
				Collide(pair[0], pair[1]);
			}
		}
	}
}
