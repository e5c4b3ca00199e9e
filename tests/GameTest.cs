using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does (its scene builders and its command loop), with every static
/// back at its first value and PlayerPrefs in memory.
/// </summary>
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		foreach (Type t in typeof(mainmenu).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes()))
		{
			if (t.IsGenericTypeDefinition || t.FullName.Contains("<"))
				continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			if (t.TypeInitializer == null)
				continue;
			// The runtime runs a static constructor once; calling it from IL runs it again.
			DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
		Console.SetOut(output);
		Scenes.Register();
	}

	/// <summary>Runs command lines and returns what they printed.</summary>
	protected string Run(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines)
			Host.Execute(line);
		return output.ToString().Substring(start);
	}

	protected string Log()
	{
		return output.ToString();
	}

	protected void Menu()
	{
		Engine.Load("menu");
		Run("frames 55");
	}

	protected void Cars()
	{
		Menu();
		Run("tap menubtnPlay", "frames 55");
	}

	protected void Levels()
	{
		Cars();
		Run("tap btnGO", "frames 55");
	}

	protected void Play(int level, int car = 0)
	{
		// The game always passes through the menu, which starts the ads and the sign-in.
		Engine.Load("menu");
		mainmenu.selectedLevel = level;
		mainmenu.selectedCar = car;
		Engine.Load("gameplay");
		Run("frames 1");
	}

	/// <summary>The first object of that name, active or not, or its child at "name/child".</summary>
	protected static GameObject Obj(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject go = Engine.objects.First(o => o.name == parts[0]);
		return parts.Length == 1 ? go : go.transform.Find(parts[1]).gameObject;
	}

	protected static T Get<T>(string name)
	{
		return Obj(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Get<TextMesh>(name).text;
	}

	protected static float Scale(string name)
	{
		return Obj(name).transform.localScale.x;
	}

	protected static bool Active(string name)
	{
		return Obj(name).activeInHierarchy;
	}

	protected static Car Car()
	{
		return UnityEngine.Object.FindObjectsOfType<Car>().First();
	}
}
