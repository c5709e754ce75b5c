// The example that does the engine's part: it builds the scenes and prefabs in code, runs fixed
// frames of 1/30 s and passes a person's commands in, one a line on standard input:
//   wait S | click NAME [X Y] | type NAME TEXT | key KEY | show
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The name of the last scene loaded, printed by Show.
	/// </summary>
	static string _scene;

	public static void Main()
	{
		// Records the scene name before building, so Show reports the scene even while it is being
		// built.
		Engine.SceneLoader = i_name => { _scene = i_name; Scenes.Build(i_name); };
		Prefabs.Register();
		AndroidJavaClass.Register(PlatformPlugin.JavaClass, new PlatformPlugin());
		Application.LoadLevel("Logo");
		// Runs one frame after loading the logo, before the first command is read.
		Engine.Frame();
		string line;
		// Stops on a quit request or at the end of standard input. Either way, preferences are
		// saved afterwards.
		while(!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Run(line.Trim());
		PlayerPrefs.Save();
		Console.WriteLine(Engine.QuitRequested ? "quit" : "end of input");
	}

	static void Run(string i_line)
	{
		// Splits into at most three parts, so the text of "type NAME TEXT" keeps its spaces. For
		// example, "type Name my hero" gives "type", "Name" and "my hero".
		string[] tag = i_line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if(tag.Length == 0) return;
		switch(tag[0])
		{
		case "wait":
			// Converts seconds to whole frames, rounding. With frames of 1/30 s, "wait 0.5" runs
			// 15 frames and "wait 0.01" runs none. A quit request stops the loop early.
			int frames = (int)Math.Round(float.Parse(tag[1], CultureInfo.InvariantCulture) / Time.FixedFrame);
			for(int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
			break;
		case "click":
			// Click splits again with no limit, so it can read the optional X and Y. The mouse
			// position changes only when both are given.
			string[] args = i_line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(args.Length >= 4) Input.mousePosition = new Vector3(float.Parse(args[2], CultureInfo.InvariantCulture), float.Parse(args[3], CultureInfo.InvariantCulture), 0);
			Click(args[1]);
			break;
		case "type":
			// Find returns null for a missing or inactive name, and the null-conditional turns
			// that into the warning below.
			InputField field = Find(tag[1])?.GetComponent<InputField>();
			if(field == null) Console.WriteLine("no active input field " + tag[1]);
			else field.text = tag.Length > 2 ? tag[2] : string.Empty;
			break;
		case "key":
			Input.PressKey(Enum.Parse<KeyCode>(tag[1]));
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command " + tag[0]);
			break;
		}
	}

	/// <summary>An active object by name, or by a path a/b/c of names where a name is not unique.</summary>
	static GameObject Find(string i_path)
	{
		string[] names = i_path.Split('/');
		// Returns the first active object in Engine.Objects order whose own name and parent names
		// match the path from its end backwards. A path shorter than the object's depth still
		// matches, so "Rewards/Shop" finds the Shop under Rewards, not the canvas one.
		return Engine.Objects.FirstOrDefault(go =>
		{
			if(!go.activeInHierarchy) return false;
			Transform t = go.transform;
			for(int i = names.Length - 1; i >= 0; i--, t = t.parent)
				if(t == null || t.name != names[i]) return false;
			return true;
		});
	}

	static void Click(string i_name)
	{
		GameObject go = Find(i_name);
		Button button = go?.GetComponent<Button>();
		Toggle toggle = go?.GetComponent<Toggle>();
		// A button wins over a toggle on the same object. Either must be both interactable and
		// enabled to count as clicked.
		if(button != null && button.interactable && button.enabled) button.onClick.Invoke();
		else if(toggle != null && toggle.interactable && toggle.enabled)
		{
			// A toggle outside a group flips on each click. One in a group can only be turned on,
			// so clicking an already selected level does nothing.
			if(toggle.group == null || !toggle.isOn) toggle.isOn = !toggle.isOn;
		}
		else Console.WriteLine("no active, interactable control " + i_name);
	}

	// The marks a button wears, such as its stars and lock.
	static string Marks(Transform i_button)
	{
		// Looks only at direct children that are active themselves, and keeps just those named
		// Star1, Star2, Star3 or Lock, joined by spaces.
		string marks = string.Join(" ", i_button.Cast<Transform>().Where(t => t.gameObject.activeSelf && System.Text.RegularExpressions.Regex.IsMatch(t.name, "^(Star[123]|Lock)$")).Select(t => t.name));
		return marks.Length > 0 ? " [" + marks + "]" : string.Empty;
	}

	static IEnumerable<GameObject> Tree(GameObject i_root)
	{
		// Depth-first, with each object listed before its children.
		return i_root.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject)).Prepend(i_root);
	}

	static void Show()
	{
		Console.WriteLine("scene " + _scene);
		// Walks every root and its whole tree in order, and prints only objects active in the
		// hierarchy.
		foreach(GameObject go in Engine.Objects.Where(o => o.transform.parent == null).SelectMany(Tree).Where(o => o.activeInHierarchy))
		{
			Text text = go.GetComponent<Text>();
			if(text != null && text.enabled) Console.WriteLine("text " + go.name + ": " + text.text.Replace("\n", " | "));
			InputField input = go.GetComponent<InputField>();
			if(input != null) Console.WriteLine("input " + go.name + ": " + input.text);
			Button button = go.GetComponent<Button>();
			if(button != null) Console.WriteLine("button " + go.name + (button.interactable ? "" : " (disabled)") + Marks(go.transform));
			Toggle toggle = go.GetComponent<Toggle>();
			if(toggle != null) Console.WriteLine("toggle " + go.name + (toggle.isOn ? " on" : " off") + (toggle.interactable ? "" : " (disabled)"));
			Character ch = go.GetComponent<Character>();
			// Characters are printed only while alive and with info set. Their world position is
			// turned into screen coordinates by the main camera and rounded to whole numbers.
			if(ch != null && !ch._isDead && ch._objinfo != null)
			{
				Vector3 p = Camera.main.WorldToScreenPoint(ch.transform.position);
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "character {0} {1} {2} hp {3}/{4} at {5:F0} {6:F0}", go.name, ch._objinfo._name, ch._faction, ch._hp, ch._hpMax, p.x, p.y));
			}
		}
		Console.WriteLine();
	}
}
