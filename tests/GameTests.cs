/*
 * Drives level 1 through Player.Play and checks the printed screen, the car's position and its
 * CarControl fields. The constructor deletes the prefs file, resets the time scale and reopens
 * level 1, so each test starts from a fresh scene and empty saved data. Touch strings give points
 * in pixels from the screen's top left; a bare number runs that many frames with no touch.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One class: the tests share the engine's static state, so they run one at a time.
public class GameTests
{
	/// <summary>
	/// Gas and Brake start with a space so they can follow a frame count. Camera runs two frames
	/// because the view its press enables gets Start and LateUpdate only in the frame after.
	/// </summary>
	const string Gas = " 1170,580", Brake = " 970,580", Pause = "1 1200,70", Camera = "2 80,190";
	// The panels' buttons, left to right: Menu, Resume, Repeat when paused; Menu, Repeat, Next when finished.
	const string Left = "1 500,430", Middle = "1 640,430", Right = "1 760,430";

	public GameTests()
	{
		// File.Delete does nothing when the file is absent.
		File.Delete("PlayerPrefs.txt");
		Time.timeScale = 1;
		Player.Open(1);
	}

	static Vector3 Car => GameObject.Find("SportCoupe").transform.position;
	static CarControl Control => GameObject.Find("SportCoupe").GetComponent<CarControl>();

	[Fact]
	public void DrivesFromThePadsAndTheWheel()
	{
		string screen = Player.Play("1");
		Assert.Contains("Label \"01:00\"", screen);
		Assert.Contains("Label \"0  Mph\"", screen);
		Assert.Contains("Button \"Pause\"", screen);
		Assert.Contains("Button \"Camera\"", screen);
		Assert.Contains("Label \"17  Mph\"", Player.Play("50" + Gas));
		// 300,550 is 110 pixels right of the wheel's centre at 190,550, which turns the wheel
		// fully one way, so the car ends up past x 1.
		Player.Play("30" + Gas + " 300,550");
		Assert.True(Car.x > 1);
		Assert.Contains("Label \"19  Mph\"", Player.Play("10" + Brake));
		Player.Play("100" + Brake);
		float z = Car.z;
		Player.Play("10" + Brake);
		Assert.True(Car.z < z);
		// Rolled to a stop after gas, the brake pad backs up.
		Player.Play("30" + Gas);
		Assert.Contains("Label \"0  Mph\"", Player.Play("400"));
		Assert.DoesNotContain("Label \"0  Mph\"", Player.Play("10" + Brake));
	}

	[Fact]
	public void ParkingInTheSpotClearsTheLevel()
	{
		Player.Play("71" + Gas);
		Player.Play("300");
		// The spot's trigger box spans z 27 to 33.
		Assert.True(Car.z > 29);
		Assert.False(Control.isclear);
		string screen = Player.Play("100");
		Assert.Contains("Box \"Clear\"", screen);
		Assert.Contains("Button \"Next\"", screen);
		Assert.Equal(1, Control.handbrakeInput);
		Assert.True(PlayerPrefx.GetBoolArray("unLockLevel", false, 0)[1]);
		float z = Car.z;
		Player.Play("20" + Gas);
		// Once the level is cleared the handbrake stays at 1, so gas frames leave z unchanged.
		Assert.Equal(z, Car.z);

		// Stopped with the front sensors past the spot's end.
		Player.Open(1);
		Player.Play("72" + Gas);
		Player.Play("500");
		Assert.False(Control.isclear);
	}

	[Fact]
	public void CrashIntoTheWallEndsTheLevel()
	{
		Player.Play("250" + Gas);
		// The wall blocks any step that would put the car's centre past z 37.3, so the car stops
		// between 37 and 37.3.
		Assert.InRange(Car.z, 37, 37.3f);
		Assert.True(Control.crashed);
		string screen = Player.Play("20" + Gas);
		Assert.Contains("Box \"Crashed\"", screen);
		Assert.Contains("Label \"00:55\"", screen);
		Assert.Equal(1, Control.handbrakeInput);
		Assert.InRange(Car.z, 37, 37.3f);
	}

	[Fact]
	public void CountdownRunsOutOfTime()
	{
		Assert.Contains("Label \"00:59\"", Player.Play("30"));
		// 3000 frames of 0.02 seconds make up the full 60 seconds of timeLeft.
		Player.Play("3000");
		string screen = Player.Play("20" + Gas);
		Assert.Contains("Box \"outOfTime\"", screen);
		Assert.Contains("Label \"00:00\"", screen);
		Assert.True(Control.outOfTime);
		Assert.Equal(0, Car.z);
	}

	[Fact]
	public void PauseStopsPlayUntilResumed()
	{
		Player.Play("50" + Gas);
		Player.Play(Pause);
		float z = Car.z;
		string screen = Player.Play("50" + Gas);
		Assert.Contains("Box \"PAUSE\"", screen);
		Assert.Contains("Label \"00:58\"", screen);
		Assert.Contains("engine volume 0", screen);
		Assert.Equal(z, Car.z);
		Player.Play(Middle);
		screen = Player.Play("50" + Gas);
		Assert.Contains("Label \"00:57\"", screen);
		Assert.Contains("engine volume 1", screen);
		Assert.True(Car.z > z);
	}

	[Fact]
	public void PausePanelRepeatsOrLeaves()
	{
		Player.Play("50" + Gas);
		Player.Play(Pause);
		Player.Play(Right);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Label \"01:00\"", Player.Play("1"));
		Assert.Equal(0, Car.z);
		Player.Play(Pause);
		Assert.StartsWith("menu", Player.Play(Left));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FinishPageButtons()
	{
		// 250 gas frames end in the wall crash, which brings up the finished panel.
		Player.Play("250" + Gas);
		Assert.StartsWith("menu", Player.Play(Left));
		Player.Open(1);
		Player.Play("250" + Gas);
		Player.Play(Middle);
		Assert.Equal(0, Car.z);
		Player.Play("250" + Gas);
		Assert.StartsWith("menu", Player.Play(Right));
		Assert.True(PlayerPrefx.GetBoolArray("menuCameraList", false, 0)[0]);
	}

	[Fact]
	public void CameraButtonCyclesTheViews()
	{
		GameObject camera = GameObject.Find("Camera");
		// With the car still at the origin, the overhead view sits 20 up and the driver's view
		// sits at the seat offset.
		Assert.Contains("camera at (0.00, 20.00, 0.00)", Player.Play(Camera));
		Assert.True(camera.GetComponent<CamSmoothFollow_2>().enabled);
		Assert.Contains("camera at (-0.40, 0.80, 0.00)", Player.Play(Camera));
		Assert.False(camera.GetComponent<CamSmoothFollow_2>().enabled);
		Player.Play(Camera);
		Assert.True(camera.GetComponent<CamSmoothFollow>().enabled);
		Assert.False(camera.GetComponent<CamSmoothFollow_3>().enabled);
	}

	[Fact]
	public void UnlockListIsFittedToTheLevels()
	{
		// A fresh save holds 21 entries with only the first set. Reopening fits a saved list to
		// 21: "01" is padded with 0s and a 25-character list loses its last four. The first entry
		// is set in both.
		Assert.Equal("100000000000000000000", PlayerPrefs.GetString("unLockLevel", null));
		PlayerPrefs.SetString("unLockLevel", "01");
		Player.Open(1);
		Assert.Equal("110000000000000000000", PlayerPrefs.GetString("unLockLevel", null));
		PlayerPrefs.SetString("unLockLevel", "0010000000000000000001111");
		Player.Open(1);
		Assert.Equal("101000000000000000000", PlayerPrefs.GetString("unLockLevel", null));
	}
}
