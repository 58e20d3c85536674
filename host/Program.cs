// The host: does Unity's part for the game's scripts. It builds the scene named by the first
// argument (WelcomeScene when none), then reads commands from standard input, one a line:
// frames N, tap PATH, drag PATH -> PATH, send PATH METHOD, key Escape, show [PATH].
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Scenes must be registered before LoadScene looks one up by name; the first Frame then
		// runs Start and Update on the new scene before any command is read.
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : "WelcomeScene");
		Engine.Frame();
		string line;
		// The loop ends at the end of input, or once a script calls Application.Quit, which sets
		// quitting.
		while (!Application.quitting && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			// A failing command, such as a bad number or a path with no object, prints its
			// message, and the loop reads the next line.
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}

	public static void Run(string line)
	{
		// The line is split at the first space only, so for "drag A -> B" the word is "drag" and
		// the rest keeps "A -> B" whole.
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "frames":
				for (int i = int.Parse(rest, CultureInfo.InvariantCulture); i > 0; i--) Engine.Frame();
				break;
			case "tap":
				// The touch sits at the object's world x and y, which Camera.ScreenPointToRay maps
				// straight back to that point; Began and Ended come in two separate frames.
				Vector3 at = Pick(rest).transform.position;
				Engine.Frame(new[] { TouchAt(at, TouchPhase.Began) });
				Engine.Frame(new[] { TouchAt(at, TouchPhase.Ended) });
				break;
			case "drag":
				string[] ends = rest.Split("->");
				Vector3 from = Pick(ends[0].Trim()).transform.position, to = Pick(ends[1].Trim()).transform.position;
				Engine.Frame(new[] { TouchAt(from, TouchPhase.Began) });
				Engine.Frame(new[] { TouchAt(to, TouchPhase.Moved) });
				Engine.Frame(new[] { TouchAt(to, TouchPhase.Ended) });
				break;
			case "send":
				// The method name follows the last space, so the path may itself contain spaces;
				// the extra frame lets the message's effects settle, as Destroy takes hold only at
				// a frame's end.
				int cut = rest.LastIndexOf(' ');
				Pick(rest.Substring(0, cut)).SendMessage(rest.Substring(cut + 1));
				Engine.Frame();
				break;
			case "key":
				Engine.Frame(null, (KeyCode)Enum.Parse(typeof(KeyCode), rest));
				break;
			case "show":
				// Walk with activeOnly false also lists inactive roots, and Show recurses through
				// every child, active or not.
				if (rest == "") foreach (GameObject root in Engine.Walk(null, false).Where(g => g.transform.parent == null)) Show(root, "");
				else Show(Pick(rest), "");
				break;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	// PATH, or PATH#N for the N-th object (from 1) of that path.
	public static GameObject Pick(string path)
	{
		// For "UI/Btn#2", n is 2 and the path is "UI/Btn"; a '#' at index 0 stays part of the
		// name, and #0 finds no object.
		int n = 1, hash = path.LastIndexOf('#');
		if (hash > 0) { n = int.Parse(path.Substring(hash + 1), CultureInfo.InvariantCulture); path = path.Substring(0, hash); }
		GameObject g = Engine.FindAll(path).ElementAtOrDefault(n - 1);
		if (g == null) throw new ArgumentException("no object " + path + (n > 1 ? "#" + n : ""));
		return g;
	}

	public static Touch TouchAt(Vector3 at, TouchPhase phase)
	{
		return new Touch { fingerId = 0, position = new Vector2(at.x, at.y), phase = phase };
	}

	static void Show(GameObject g, string indent)
	{
		string s = indent + g.name + (g.activeSelf ? "" : " (inactive)");
		tk2dSprite sprite = g.GetComponent<tk2dSprite>();
		// Alpha is printed with at most two decimals, so 0.5 prints as 0.5 and 1 prints as 1.
		if (sprite != null) s += " sprite=" + sprite.CurrentSprite.name + " a=" + sprite.color.a.ToString("0.##", CultureInfo.InvariantCulture);
		tk2dTextMesh mesh = g.GetComponent<tk2dTextMesh>();
		if (mesh != null) s += " text=\"" + mesh.text + "\" a=" + mesh.color.a.ToString("0.##", CultureInfo.InvariantCulture);
		GUIText label = g.GetComponent<GUIText>();
		if (label != null) s += " text=\"" + label.text + "\"";
		Console.WriteLine(s);
		for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, indent + "  ");
	}
}
