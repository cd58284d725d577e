// The console player does Unity's part: it builds the level, runs its frames from typed touches and
// prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player
{
	/// <summary>
	/// Holds the scripts that have had Start; Add is false for a repeat, so each script starts once
	/// until Open empties the set.
	/// </summary>
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	static void Main()
	{
		// Prints the screen after one untouched frame before the first typed line is read; input
		// ends when ReadLine gives null.
		Open(1);
		Console.Write(Play("1"));
		for (string line; (line = Console.ReadLine()) != null;)
			Console.Write(Play(line));
	}

	public static void Open(int level)
	{
		Application.levels = new[] { "menu", "Level_1" };
		Application.loadedLevel = level;
		// Old objects, started scripts and GUI records go first, so lookups see only the new
		// level; the menu, level 0, stays an empty scene.
		GameObject.scene.Clear();
		started.Clear();
		GUI.shown.Clear();
		if (level == 1)
			BuildLevel1();
		foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
			script.Receive("Awake");
	}

	// Level_1: the pads and the wheel come first, so the car reads them in the frame they are touched.
	static void BuildLevel1()
	{
		// In typed pixels the gas pad spans x 1080 to 1260 and y 460 to 700, so a finger at
		// 1170,580 presses it.
		new GameObject("Gas Pad").AddComponent<Joystick>().touchZone = TouchSpace(1080, 460, 180, 240);
		new GameObject("Brake Pad").AddComponent<Joystick>().touchZone = TouchSpace(880, 460, 180, 240);
		Direksiyon wheel = new GameObject("Direksiyon").AddComponent<Direksiyon>();
		wheel.direksiyonAlani = TouchSpace(40, 400, 300, 300);
		wheel.maksimumDonusAcisi = 90;

		GameObject car = Box("SportCoupe", 0, new Vector3(2, 1.4f, 4.4f), false);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		car.AddComponent<CarControl>();
		car.AddComponent<CarSound>();
		car.AddComponent<CarExternalInput>();
		foreach (Vector3 corner in new[] { new Vector3(-1, 0, -2), new Vector3(-1, 0, 2), new Vector3(1, 0, -2), new Vector3(1, 0, 2) })
		{
			GameObject sensor = new GameObject("Sensor") { tag = "carsensor" };
			sensor.transform.parent = car.transform;
			sensor.transform.localPosition = corner;
		}

		GameObject camera = new GameObject("Camera");
		camera.AddComponent<CamSmoothFollow>();
		// The other two views start disabled, so they get neither Start nor LateUpdate until
		// enabled.
		camera.AddComponent<CamSmoothFollow_2>().enabled = false;
		camera.AddComponent<CamSmoothFollow_3>().enabled = false;

		Box("Parking Spot", 30, new Vector3(3, 2, 6), true).AddComponent<CarParkingSpot>();
		// The solid wall blocks the car once the car's centre passes z 37.3, since 40 - 37.3 = (1
		// + 4.4) / 2.
		Box("Wall", 40, new Vector3(20, 3, 1), false);

		game rules = new GameObject("Game").AddComponent<game>();
		rules.timeLeft = 60;
		rules.buttonStyle = new GUIStyle();
		rules.texturePause = new Texture { name = "Pause" };
		rules.textureMenu = new Texture { name = "Menu" };
		rules.textureResume = new Texture { name = "Resume" };
		rules.textureRepeat = new Texture { name = "Repeat" };
		rules.textureNextGame = new Texture { name = "Next" };
		rules.textureCameraChange = new Texture { name = "Camera" };
	}

	static GameObject Box(string name, float z, Vector3 size, bool isTrigger)
	{
		GameObject box = new GameObject(name);
		box.transform.position = new Vector3(0, 0, z);
		Collider collider = box.AddComponent<Collider>();
		collider.size = size;
		collider.isTrigger = isTrigger;
		return box;
	}

	// From the screen's top left, as the GUI and the typed lines have it, to touch space.
	static Rect TouchSpace(float x, float y, float width, float height)
	{
		// Flips y about the 720-pixel screen: a rect at y 460, 240 tall, starts at 720 - 460 - 240
		// = 20 in touch space.
		return new Rect(x, Screen.height - y - height, width, height);
	}

	// "N x,y x,y ..." runs N frames with a finger held at each point, in pixels from the top left.
	public static string Play(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		for (int frame = 0; frame < int.Parse(words[0]); frame++)
		{
			// Only the first frame's touches are Began, so a button, which reacts to Began, fires
			// once per typed line even over many frames.
			Input.touches = words.Skip(1).Select(w => w.Split(',')).Select(p => new Touch
			{
				position = new Vector2(float.Parse(p[0]), Screen.height - float.Parse(p[1])),
				phase = frame == 0 ? TouchPhase.Began : TouchPhase.Moved
			}).ToArray();
			RunFrame();
		}

		StringBuilder screen = new StringBuilder(Application.loadedLevelName + "\n");
		foreach (string item in GUI.shown)
			screen.AppendLine("  " + item);
		GameObject car = GameObject.Find("SportCoupe");
		if (car)
			screen.AppendLine($"  car at {car.transform.position}, engine volume {car.GetComponent<AudioSource>().volume}, camera at {GameObject.Find("Camera").transform.position}");
		return screen.ToString();
	}

	static void RunFrame()
	{
		// The script list is fixed when the frame starts; a script enabled during the frame gets
		// Start in the next.
		MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
		foreach (MonoBehaviour script in scripts)
			if (script.enabled && started.Add(script))
				script.Receive("Start");
		// Update sets velocities before physics applies them, and LateUpdate then lets cameras
		// follow the moved car; clearing just before OnGUI keeps only this frame's drawing.
		SendEnabled(scripts, "Update");
		Physics.Simulate(Time.deltaTime);
		SendEnabled(scripts, "LateUpdate");
		GUI.shown.Clear();
		SendEnabled(scripts, "OnGUI");
		// A level load requested during the frame waits until every message has run, and is
		// cleared first so it happens once.
		if (Application.levelToLoad is int level)
		{
			Application.levelToLoad = null;
			Open(level);
		}
	}

	static void SendEnabled(MonoBehaviour[] scripts, string message)
	{
		foreach (MonoBehaviour script in scripts)
			if (script.enabled)
				script.Receive(message);
	}
}
