// The start: plays Unity's part. It loads the splash, then reads one command a line from standard
// input (touches, frames, tilt, pointer, keys, contacts the car meets, showing an object).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		// Invariant culture makes every float parse and print with a dot, whatever the machine's
		// locale, so commands and output read the same everywhere.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Naming a file makes PlayerPrefs load saved values from it and rewrite it on every
		// change, so a later run continues the same save.
		PlayerPrefs.file = "prefs.txt";
		Scenes.Register();
		Engine.Load("splash");
		string line;
		// The loop ends when input runs out or once Application.Quit has set Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Execute(line);
	}

	public static void Execute(string line)
	{
		// Runs of spaces count as one separator, so a blank or all-space line yields no words and
		// is ignored.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		Action action;
		try
		{
			// Command parses its numbers before returning, so a bad number or a missing argument
			// throws here and prints the usage before anything runs. For example, "tilt" alone
			// fails on args[0].
			action = Command(words[0], words.Skip(1).ToArray(), string.Join(" ", words.Skip(1)));
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("usage: frames N | tap/press/release/enter/exit/hit/show NAME | pointer X | tilt X | key escape | place NAME X Y Z");
			return;
		}
		// Engine.loads only grows, so comparing it before and after the action reports any scene
		// change made during the action's frames.
		int loads = Engine.loads;
		try
		{
			action();
		}
		catch (Exception e)
		{
			// As in Unity, a script's exception is logged and the game goes on.
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
		if (Engine.loads != loads)
			Console.WriteLine("scene " + Engine.scene);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Frames(int count)
	{
		// Stops early once a frame has asked to quit.
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Reads the command's own arguments and returns what it does. name is the rest of the line, so
	/// that a name may hold spaces ("Main Camera").
	/// </summary>
	static Action Command(string command, string[] args, string name)
	{
		switch (command)
		{
			case "frames":
				int count = int.Parse(args[0]);
				return () => Frames(count);
			case "tap":
			case "press":
			case "release":
				return () => Touch(command, name);
			case "pointer":
				Vector3 pointer = new Vector3(Number(args[0]), 0, 0);
				return () => Input.mousePosition = pointer;
			case "tilt":
				float x = Number(args[0]);
				// The tilt is made to have length 1, like gravity at rest. For example, x = 0.6
				// gives z = -sqrt(1 - 0.36) = -0.8. A value with |x| > 1 gives z = 0 through the
				// Max.
				return () => Input.acceleration = new Vector3(x, 0, -(float)Math.Sqrt(Math.Max(0, 1 - x * x)));
			case "key":
				// Only escape is known; any other key name falls to the usage message.
				if (args[0] != "escape")
					throw new FormatException();
				return () =>
				{
					// The key is added before one frame runs, and Engine.Frame clears keysDown
					// after Update and LateUpdate, so GetKeyDown sees it for exactly that frame.
					Input.keysDown.Add(KeyCode.Escape);
					Frames(1);
				};
			case "enter":
			case "exit":
			case "hit":
				return () => Meet(command, name);
			case "place":
				// The last three words are the coordinates and the rest is the name. For example,
				// "place Main Camera 1 2 3" gives n = 2 and the name "Main Camera". With fewer
				// than three words, n is negative and args[n] throws, which prints the usage.
				int n = args.Length - 3;
				Vector3 p = new Vector3(Number(args[n]), Number(args[n + 1]), Number(args[n + 2]));
				string placedName = string.Join(" ", args.Take(n));
				return () =>
				{
					GameObject placed = Lookup(placedName);
					if (placed != null)
						placed.transform.position = p;
				};
			case "show":
				return () => Show(name);
			default:
				return () => Console.WriteLine("unknown command: " + command);
		}
	}

	/// <summary>A touch reaches a scene whose Start calls have run, as in Unity.</summary>
	static void Touch(string command, string name)
	{
		// tap is a press followed at once by a release. press sends only the down touch, and
		// release only the up touch. The release is sent only if the press reached the object.
		Engine.StartNew();
		bool touched = ObserverCollider.Touch(name, command != "release");
		if (touched && command == "tap")
			ObserverCollider.Touch(name, false);
		if (!touched)
			Console.WriteLine("cannot touch " + name);
		Frames(1);
	}

	/// <summary>The active player car meets the active object: trigger enter or exit, or a collision.</summary>
	static void Meet(string how, string name)
	{
		Engine.StartNew();
		// The first Car found gets the message on its own object. A hit wraps the other object in
		// a Collision, while enter and exit pass the other object's Collider.
		Car car = UnityEngine.Object.FindObjectsOfType<Car>().FirstOrDefault();
		GameObject other = GameObject.Find(name);
		if (car == null || other == null)
		{
			Console.WriteLine(car == null ? "no player car" : "no active object " + name);
			return;
		}
		if (how == "hit")
			car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
		else
			car.gameObject.SendMessage(how == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
		Frames(1);
	}

	static GameObject Lookup(string name)
	{
		// GameObject.Find is tried first, then every registered object by name, which also reaches
		// inactive objects.
		GameObject go = GameObject.Find(name) ?? Engine.objects.FirstOrDefault(o => o.name == name);
		if (go == null)
			Console.WriteLine("no object " + name);
		return go;
	}

	static string Text(object value)
	{
		// Floats are rounded to four places, so 0.123456 prints as 0.1235. Other values print as
		// they convert.
		return Convert.ToString(value is float ? Math.Round((float)value, 4) : value, CultureInfo.InvariantCulture);
	}

	static string Material(Material material)
	{
		return material == null ? "material=none" : "material=" + material.name + " alpha=" + Text(material.color.a);
	}

	static void Show(string name)
	{
		GameObject go = Lookup(name);
		if (go == null)
			return;
		Transform t = go.transform;
		Console.WriteLine(name + " active=" + go.activeInHierarchy + " scale=" + t.lossyScale + " position=" + t.position + " rotation=" + t.eulerAngles);
		foreach (Component c in go.GetComponents<Component>())
		{
			// The first matching type test picks the line. A component that matches none keeps a
			// null state and is printed only if script fields are added below.
			string state = c is TextMesh ? "text=\"" + ((TextMesh)c).text + "\""
				: c is AudioSource ? "playing=" + ((AudioSource)c).isPlaying + " mute=" + ((AudioSource)c).mute
				: c is Renderer ? Material(((Renderer)c).material)
				: c is Rigidbody ? "velocity=" + ((Rigidbody)c).velocity
				: c is Behaviour ? "enabled=" + ((Behaviour)c).enabled : null;
			if (c is MonoBehaviour)
			{
				// DeclaredOnly lists only the fields the script's own class declares. Only
				// primitives, enums, strings and TimeSpans are printed, so arrays and object
				// references are skipped.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(TimeSpan))
						state += " " + f.Name + "=" + Text(f.GetValue(c));
				}
			}
			if (state != null)
				Console.WriteLine("  " + c.GetType().Name + " " + state);
		}
	}
}
