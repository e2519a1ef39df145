// The start: the Unity player's part. It builds each scene's objects as the scene files would,
// starts at "splash" and runs frames on the stand-in's loop, one typed line at a time.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game {

	static T Add<T> (string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>Registers the scenes, then loads "splash" and runs its first frame.</summary>
	public static void Begin () {
		Player.scenes["splash"] = () => {
			BGSound sound = Add<BGSound>("forSound");
			sound.backgrnd = Add<AudioSource>("backgrnd");
			sound.playArea = Add<AudioSource>("playArea");
			sound.siren = Add<AudioSource>("siren");
			splash title = Add<splash>("splash");
			title.main = Add<Canvas>("main");
			title.option = Add<Canvas>("option");
			title.M_on_img = Add<RawImage>("M_on_img");
			title.M_off_img = Add<RawImage>("M_off_img");
			title.S_on_img = Add<RawImage>("S_on_img");
			title.S_off_img = Add<RawImage>("S_off_img");
		};
		Player.scenes["splashloading"] = () => Add<splashloading>("splashloading");
		Player.scenes["choosecar"] = () => {
			selectc chooser = Add<selectc>("selectc");
			chooser.GOList = new[] { new GameObject("choice0"), new GameObject("choice1"), new GameObject("choice2") };
			chooser.LockAlert = Add<Canvas>("LockAlert");
			chooser.nointernet = Add<Canvas>("nointernet");
			new GameObject("forAdd");
		};
		Player.scenes["loading"] = () => {
			GameObject car = new GameObject("car1");
			car.AddComponent<Rigidbody>();
			Add<Camera>("Camera").gameObject.AddComponent<smoothcameracshar>().selectedCar1 = car;
			Text time = Add<Text>("time");
			time.gameObject.AddComponent<racetimer>().time = time;
		};
		Player.Load("splash");
		Player.Frame();
	}

	/// <summary>
	/// A script's public method, called as a button would and followed by one frame; "wait S",
	/// S seconds of frames; or "drive X Y Z", car1's velocity.
	/// </summary>
	public static void Type (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		if (words.Length == 0)
			return;
		if (words[0] == "wait")
			for (int i = (int)Math.Round(numbers[0] / Player.step); i > 0; i--)
				Player.Frame();
		else if (words[0] == "drive")
			GameObject.Find("car1").GetComponent<Rigidbody>().velocity = new Vector3(numbers[0], numbers[1], numbers[2]);
		else if (Player.Click(words[0]))
			Player.Frame();
	}

	static string Show (Component c) {
		string shown = c.GetType().Name;
		if (c is AudioSource audio)
			return shown + (audio.isPlaying ? " playing" : " stopped");
		if (c is Text text)
			shown += " \"" + text.text + "\"";
		if (c is Camera camera)
			shown += " fov " + camera.fieldOfView.ToString(CultureInfo.InvariantCulture);
		if (c is Camera || c is Rigidbody)
			shown += FormattableString.Invariant($" at ({c.transform.position.x:F2}, {c.transform.position.y:F2}, {c.transform.position.z:F2})");
		return c is Behaviour b ? shown + (b.enabled ? " enabled" : " disabled") : shown;
	}

	static void Print () {
		Console.WriteLine("level " + Application.loadedLevelName);
		foreach (GameObject o in Player.objects)
			Console.WriteLine("  " + o.name + (o.activeSelf ? " active" : " inactive") + string.Concat(o.components.Where(c => !(c is Transform)).Select(c => ", " + Show(c))));
		Console.WriteLine("prefs" + string.Concat(new[] { "MyCar", "MILAN", "CityTruck_Music", "CityTruck_Sound" }.Select(k => " " + k + "=" + PlayerPrefs.GetInt(k))));
	}

	static void Main () {
		Begin();
		Print();
		for (string line; (line = Console.ReadLine()) != null; ) {
			Console.WriteLine("> " + line);
			Type(line);
			Print();
		}
	}
}
