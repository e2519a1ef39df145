/*
 * Drives the title screen, car chooser and race scenes the way a player would, through typed lines
 * on the frame loop, and checks the visible state, stored preferences, camera placement and
 * printed URLs. Each test begins from cleared preferences with "splash" loaded and one frame run;
 * tests then change scene with Enter or by typing button names.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start's scenes on the stand-in's frame loop, typed as a player would.</summary>
public class GameTests {

	public GameTests () {
		// Clearing preferences first makes every test start from defaults, such as music and sound
		// both on.
		PlayerPrefs.DeleteAll();
		Game.Begin();
	}

	static T Get<T> (string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	static bool On (string name) {
		Behaviour b = Get<Behaviour>(name);
		// An audio source counts as on while playing; any other behaviour counts as on while
		// enabled.
		return b is AudioSource audio ? audio.isPlaying : b.enabled;
	}

	static void Enter (string level) {
		Player.Load(level);
		Player.Frame();
	}

	/// <summary>Music and sound flags; the four images, the background and play-area music, 1 when on.</summary>
	static string Title () {
		// For example "11 101010" reads music 1, sound 1, then M_on_img on, M_off_img off,
		// S_on_img on, S_off_img off, background music on, play-area music off.
		return PlayerPrefs.GetInt("CityTruck_Music") + "" + PlayerPrefs.GetInt("CityTruck_Sound") + " "
			+ string.Concat(new[] { "M_on_img", "M_off_img", "S_on_img", "S_off_img", "backgrnd", "playArea" }.Select(n => On(n) ? 1 : 0));
	}

	[Fact]
	public void TitleScreenKeepsTheMusicAndSoundChoice () {
		Assert.Equal("11 101010", Title());
		Game.Type("MusicOffClick");
		Game.Type("SoundOffClick");
		Assert.Equal("00 010100", Title());

		// A repeated tap must leave even a stray image alone.
		Get<RawImage>("M_off_img").enabled = Get<RawImage>("S_off_img").enabled = false;
		Game.Type("MusicOffClick");
		Game.Type("SoundOffClick");
		// Both images stay off, so the second taps changed nothing.
		Assert.Equal("00 000000", Title());

		// Reloading the title must rebuild the images from the stored flags, not from defaults.
		Game.Begin();
		Assert.Equal("00 010100", Title());
		Game.Type("MusicOnClick");
		Assert.Equal("10 100110", Title());
	}

	[Fact]
	public void OptionsPanelSwapsWithMain () {
		Game.Type("opt");
		Assert.True(On("option") && !On("main"));
		Game.Type("ok");
		Assert.True(!On("option") && On("main"));
	}

	[Fact]
	public void PlayHopsToTheCarChooser () {
		Game.Type("play");
		Assert.Equal("splashloading", Application.loadedLevelName);
		// One more frame carries the loading scene on to the chooser.
		Player.Frame();
		Assert.Equal("choosecar", Application.loadedLevelName);
	}

	[Fact]
	public void CarChooserWrapsBothWaysAndKeepsTheChoice () {
		Enter("choosecar");
		GameObject[] cars = Get<selectc>("selectc").GOList;
		Game.Type("getLeftHit");
		// From the first car, left wraps to the last, index 2, and stores it; right from 2 wraps
		// back to 0.
		Assert.Equal(new[] { false, false, true }, cars.Select(c => c.activeSelf));
		Assert.Equal(2, PlayerPrefs.GetInt("MyCar"));
		Game.Type("getRightHit");
		Assert.Equal(new[] { true, false, false }, cars.Select(c => c.activeSelf));
		Assert.Equal(0, PlayerPrefs.GetInt("MyCar"));

		Game.Type("getLeftHit");
		Game.Type("Play");
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("MyCar"));

		Enter("choosecar");
		Game.Type("back");
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void WatchVideoShowsNoInternetOnlyWhenTheCheckFails () {
		Enter("choosecar");
		Game.Type("getRightHit");
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// The loopback listener acts as the default proxy and answers one request with an empty
		// 200, so the connectivity check succeeds once.
		HttpClient.DefaultProxy = new WebProxy("http://" + listener.LocalEndpoint);
		Task.Run(() => {
			using TcpClient client = listener.AcceptTcpClient();
			client.GetStream().Read(new byte[4096]);
			client.GetStream().Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"u8);
		});
		Game.Type("WatchVideoToTruck");
		Assert.Equal(1, PlayerPrefs.GetInt("MILAN"));
		Assert.False(On("nointernet"));

		listener.Stop();
		// With the listener stopped, the request fails and the no-internet panel shows.
		Game.Type("WatchVideoToTruck");
		Assert.True(On("nointernet"));
		Game.Type("ok");
		Assert.False(On("nointernet"));
	}

	[Fact]
	public void FollowCameraSitsBehindTheCarAndSwingsRoundWhenReversing () {
		PlayerPrefs.SetInt("MyCar", 2);
		Enter("loading");
		Transform car = GameObject.Find("car1").transform;
		Transform camera = GameObject.Find("Camera").transform;
		Game.Type("drive 0 0 20");
		Game.Type("wait 3");
		Assert.Equal(70f, Get<Camera>("Camera").fieldOfView);
		Assert.Equal(car.position.x, camera.position.x, 2);
		// After 3 seconds at 20 units a second along z, the camera rests 10 units behind and about
		// 5 above the car.
		Assert.Equal(car.position.z - 10, camera.position.z, 2);
		Assert.Equal(car.position.y + 5, camera.position.y, 1);
		Vector3 aim = Quaternion.Euler(camera.eulerAngles.x, camera.eulerAngles.y, 0) * Vector3.forward;
		Vector3 toCar = car.position - camera.position;
		// The camera's pitch and yaw, turned into a direction, must match the unit vector toward
		// the car to 3 decimals.
		Assert.Equal(0, (aim - toCar * (1 / toCar.magnitude)).magnitude, 3);

		Game.Type("drive 0 0 -20");
		Game.Type("wait 3");
		Assert.Equal(car.position.x, camera.position.x, 1);
		// Reversing swings the camera to the +z side, 10 units ahead of the car's position.
		Assert.Equal(car.position.z + 10, camera.position.z, 1);
	}

	[Fact]
	public void RaceTimerShowsMinutesAndSeconds () {
		Enter("loading");
		Game.Type("wait 125");
		// 125 seconds shows as 2 whole minutes and 5 seconds.
		Assert.Equal("02:05", Get<Text>("time").text);
	}

	[Fact]
	public void StoreAndPolicyLinksGoToOpenURL () {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Opened URLs are printed, so console output is captured and counted; the real writer is
		// restored before asserting.
		Console.SetOut(output);
		Game.Type("moregames");
		Game.Type("rateus");
		Game.Type("PolicyLink");
		Enter("choosecar");
		Game.Type("moregame");
		Console.SetOut(console);
		Assert.Equal(4, output.ToString().Split('\n').Count(l => l.StartsWith("OpenURL http")));
	}
}
