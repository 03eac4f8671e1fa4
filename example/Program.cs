// The start: builds the Menu scene and passes the commands typed on standard input on to the game,
// as Unity and NGUI would pass a player's taps and clicks on (commands in the README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The first argument replaces Scenes.url before the Menu is built, since Menu copies the
		// url into the online panel at build time and later changes would not reach it.
		if (args.Length > 0)
			Scenes.url = args[0];
		Console.WriteLine(Commands.Do("load Menu"));
		// Reading stops at the end of input or at a line that is "quit" once trimmed, so " quit "
		// also ends the loop.
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
			Console.WriteLine(Commands.Do(line));
	}
}

public static class Commands
{
	/// <summary>Carries out one command line and says what it did, or what was wrong with it.</summary>
	public static string Do(string line)
	{
		// Empty entries are removed, so repeated spaces still put the object name in word[1]; a
		// blank line gives an empty array, which reaches case null.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A missing word throws IndexOutOfRangeException and a bad number throws FormatException;
		// both are caught below and reported, so one bad line never ends the loop.
		try
		{
			switch (word.FirstOrDefault())
			{
				case null:
					return string.Empty;
				case "load":
					return Scenes.Load(word[1]) ? "loaded " + word[1] : "no scene " + word[1];
				case "click":
					// Only click uses the active-only lookup, so a hidden button cannot be
					// clicked, while send, on, off, type, move and look also reach inactive
					// objects.
					Named(word[1], true).SendMessage("OnClick");
					return "clicked " + word[1];
				case "send":
					// The optional fourth word is typed by Value: "5" is sent as int 5, "0.5" as a
					// float and "abc" as a string.
					Named(word[1]).SendMessage(word[2], word.Length > 3 ? Value(word[3]) : null);
					return "sent " + word[2] + " to " + word[1];
				case "on":
				case "off":
					Named(word[1]).SetActive(word[0] == "on");
					return word[1] + " " + word[0];
				case "type":
					Named(word[1]).GetComponent<UILabel>().text = string.Join(" ", word.Skip(2));
					return "typed into " + word[1];
				case "tap":
					// The frame runs at once because the tap only lasts for the next OnGUI pass
					// and is cleared at the end of the frame.
					Host.Tap(Number(word[1]), Number(word[2]));
					Host.Frame();
					return "tapped " + word[1] + " " + word[2];
				case "move":
					Transform moved = Named(word[1]).transform;
					moved.position = new Vector3(Number(word[2]), Number(word[3]), Number(word[4]));
					if (word.Length > 5)
						moved.rotation = Quaternion.Euler(0, Number(word[5]), 0);
					return word[1] + " at " + moved.position + " facing " + moved.rotation;
				case "wait":
					Host.Run(Number(word[1]));
					return "waited " + word[1] + " s";
				case "set":
					// Only whole numbers are stored as ints, so "set Money 500" can be read back
					// with GetInt; "2.5" is stored as a string.
					if (Value(word[2]) is int whole)
						PlayerPrefs.SetInt(word[1], whole);
					else
						PlayerPrefs.SetString(word[1], word[2]);
					return word[1] + " = " + word[2];
				case "prefs":
					return string.Join("\n", Host.prefs.Select(pref => pref.Key + " = " + pref.Value));
				case "look":
					return Look(word[1]);
			}
			// This point is only reached for a non-empty line, so word[0] exists.
			return "unknown command " + word[0];
		}
		catch (Exception e)
		{
			return "error: " + e.Message;
		}
	}

	static GameObject Named(string name, bool active = false)
	{
		return (active ? GameObject.Find(name) : Scenes.Get(name)) ?? throw new ArgumentException("no " + (active ? "active " : "") + "object " + name);
	}

	static float Number(string text)
	{
		// The invariant culture makes "0.5" parse the same on every system locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static object Value(string text)
	{
		// An int is tried first, so "3" stays an int; "1e3" fails as an int and becomes the float
		// 1000.
		return int.TryParse(text, out int whole) ? whole : float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : (object) text;
	}

	/// <summary>The object with each component's public fields and its clips, or else the static fields of the class of that name.</summary>
	static string Look(string name)
	{
		GameObject found = Scenes.Get(name);
		if (found == null)
		{
			// Only types in the assembly that holds GameManager are searched, and the name must
			// match the type's full name.
			Type type = typeof(GameManager).Assembly.GetType(name) ?? throw new ArgumentException("no object or class " + name);
			return string.Join("\n", type.GetFields(BindingFlags.Public | BindingFlags.Static).Select(field => name + "." + field.Name + " = " + Show(field.GetValue(null))));
		}
		string text = name + (found.activeSelf ? " active" : " inactive") + " at " + found.transform.position + " facing " + found.transform.rotation + " tag " + found.tag;
		// Skip(1) drops the Transform, which the GameObject constructor adds before any other
		// component and which the header line already shows.
		foreach (Component component in found.GetComponents<Component>().Skip(1))
		{
			// The inherited name field is left out because it only repeats the object's name.
			text += "\n " + component.GetType().Name + ": " + string.Join(", ", component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(field => field.Name != "name").Select(field => field.Name + "=" + Show(field.GetValue(component))));
			if (component is Animation animation)
				foreach (AnimationState state in animation)
					text += "\n  " + state.name + ": speed " + state.speed + ", normalizedTime " + state.normalizedTime + (animation.IsPlaying(state.name) ? ", playing" : string.Empty);
		}
		return text;
	}

	static string Show(object value)
	{
		// A component is shown by its object's name, so a wired reference prints as one word
		// instead of its fields.
		if (value is Component component)
			return component.gameObject.name;
		if (value is Material material)
			return material.name + " " + material.color;
		if (value is Array array)
			return "[" + string.Join(" ", array.Cast<object>().Select(Show)) + "]";
		return value == null ? "null" : value.ToString();
	}
}
