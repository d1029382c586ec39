using System;
using System.IO;
using UnityEngine;

// A game run through the example, as a player runs it: a scene, then commands.
public class Game
{
	public readonly StringWriter output = new StringWriter();
	public readonly StringWriter errors = new StringWriter();
	readonly Program host;

	public Game(string scene, int seed = 1, bool exhibition = false)
	{
		Console.SetError(errors);
		host = Program.Start(scene, output, seed, exhibition);
	}

	// Runs the commands (one a line) and hands back what they printed.
	public string Do(string commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in commands.Split('\n'))
			host.Execute(line);
		return output.ToString().Substring(start);
	}

	public static GameChef Chef
	{
		get { return GameObject.Find("GameChef").GetComponent<GameChef>(); }
	}

	public static Field F(int x, int y)
	{
		return Chef.Environment.GetFieldFromFieldMap(x, y);
	}

	public static T Get<T>(string name) where T : Component
	{
		return Program.Find(name).GetComponent<T>();
	}

	// Script exceptions logged so far.
	public string Exceptions()
	{
		string exceptions = "";
		foreach (string line in errors.ToString().Split('\n'))
			if (line.StartsWith("Exception: "))
				exceptions += line + "\n";
		return exceptions;
	}
}
