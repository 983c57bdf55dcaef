// The start: a console program that does the Unity player's part. It loads a scene, runs frames and
// turns typed commands into touches. One command a line:
//   frames N | click NAME | press NAME | release NAME | stick X Y | stick off | escape | show
//   log on|off | quit
// NAME may be a path such as "PHANTOM/ButtonBuy". Progress is saved to PlayerPrefs.json in the
// working folder unless --prefs PATH names another file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static TextWriter Out = Console.Out;
	static bool mStickDown;

	public static int Main(string[] args)
	{
		string scene = "SceneMenu";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs") PlayerPrefs.path = args[++i];
			else scene = args[i];
		}
		Start(scene);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Execute(line)) break;
		}
		return 0;
	}

	public static void Start(string scene)
	{
		Debug.enabled = false;
		Time.timeScale = 1f;
		mStickDown = false;
		Builders.Register();
		Engine.LoadScene(scene);
		Engine.Frame();
		Out.WriteLine("scene: " + scene);
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string command = words[0];
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (command)
		{
			case "": break;
			case "quit": return false;
			case "frames": Frames(int.Parse(arg)); break;
			case "show": Show(); break;
			case "log": Debug.enabled = arg == "on"; break;
			case "escape": Input.PressEscape(); Frames(1); break;
			case "click": Touch(arg, o => UICamera.Click(o)); break;
			case "press": Touch(arg, o => UICamera.Press(o, true, Vector2.zero)); break;
			case "release": Touch(arg, o => UICamera.Press(o, false, Vector2.zero)); break;
			case "stick": Stick(arg); break;
			default: Out.WriteLine("unknown command: " + command); break;
		}
		return true;
	}

	public static void Frames(int count)
	{
		string scene = Engine.loadedLevelName;
		for (int i = 0; i < count; i++) Engine.Frame();
		if (scene != Engine.loadedLevelName) Out.WriteLine("scene: " + Engine.loadedLevelName);
	}

	static void Touch(string name, Action<GameObject> action)
	{
		GameObject obj = GameObject.Find(name);
		if (obj == null) { Out.WriteLine("no such object: " + name); return; }
		action(obj);
		Frames(1);
	}

	/// <summary>Touches the joystick X, Y pixels from its centre, or lets it go.</summary>
	static void Stick(string arg)
	{
		GameObject obj = GameObject.Find("Joystick");
		if (obj == null) { Out.WriteLine("no such object: Joystick"); return; }
		JoystickNGUI joystick = obj.GetComponent<JoystickNGUI>();
		Vector3 centre = joystick.cam.WorldToScreenPoint(obj.transform.position);
		if (arg == "off")
		{
			UICamera.Press(obj, false, centre);
			mStickDown = false;
		}
		else
		{
			float[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
			Vector2 pos = new Vector2(centre.x + xy[0], centre.y + xy[1]);
			if (mStickDown) UICamera.Drag(obj, pos);
			else UICamera.Press(obj, true, pos);
			mStickDown = true;
		}
		Frames(1);
	}

	/// <summary>Prints the active panels, the text of every active label, the buttons that take a click and each machine.</summary>
	public static void Show()
	{
		Out.WriteLine("== " + Engine.loadedLevelName + " ==");
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			if (t.name.StartsWith("Panel")) Out.WriteLine("panel " + t.name);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
			if (label.text != string.Empty) Out.WriteLine("label " + label.name + ": " + label.text.Replace("\n", " "));
		Out.WriteLine("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType(typeof(UIButton)).Cast<UIButton>()
			.Where(b => UICamera.Takes(b.gameObject)).Select(b => b.name).Distinct()));
		foreach (MachineControll machine in UnityEngine.Object.FindObjectsOfType(typeof(MachineControll)))
			Out.WriteLine(string.Format("machine {0} {1} life {2}/{3} state {4}", machine.name, machine.transform.position, (int)machine.mLife, (int)machine.mLifeMax, machine.GetState()));
	}
}
