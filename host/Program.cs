//! host/: the short example that does the engine's part. It registers the scenes, loads "Menu"
//! and drives the stand-in engine (stubs/UnityEngine) from commands typed one a line.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Engine.Load(0);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	var error = Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	Console.WriteLine(error ?? Engine.scene + (GUI.labels.Count > 0 ? ": " + string.Join(" | ", GUI.labels) : ""));
}

//! carries out one command; what is wrong with it, or null
static string Run(string[] words)
{
	var number = CultureInfo.InvariantCulture;
	switch (words.Length > 0 ? words[0] : "")
	{
		case "click" when words.Length == 2:
			if (!Scenes.Press(words[1])) return "no button " + words[1] + " in " + Engine.scene;
			Engine.Frame();
			return null;
		case "run" when words.Length == 2 && int.TryParse(words[1], out var frames):
			for (int i = 0; i < frames; i++) Engine.Frame();
			return null;
		case "key" when words.Length == 2 && Enum.TryParse<KeyCode>(words[1], out var key):
			Input.keys.Add(key);
			Engine.Frame();
			Input.keys.Clear();
			return null;
		case "scroll" when words.Length == 2 && float.TryParse(words[1], number, out var scroll):
			Input.axes["Mouse ScrollWheel"] = scroll;
			Engine.Frame();
			Input.axes.Clear();
			return null;
		case "move" when words.Length == 3 && GameObject.Find("TestImage") is GameObject player
			&& float.TryParse(words[1], number, out var x) && float.TryParse(words[2], number, out var y):
			player.transform.position = new Vector2(x, y);
			return null;
		case "objects" when words.Length == 1:
			foreach (var obj in Engine.objects)
				Console.WriteLine(string.Format(number, "{0} [{1}] at {2:0.##}, {3:0.##}", obj.name, obj.tag, obj.transform.position.x, obj.transform.position.y));
			Console.WriteLine("camera field of view: " + Camera.main?.fieldOfView.ToString(number));
			return null;
		default:
			return "unknown command: " + string.Join(' ', words);
	}
}
