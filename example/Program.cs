// The Unity player's part: loads a scene (MainMenu unless named), then runs the commands read from
// stdin, one a line: frames N, click X Y, swipe DX, key Escape, tilt X, load NAME, show.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Load(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (words.Length > 0 ? words[0] : "")
			{
				case "frames":
					Engine.Frames(int.Parse(words[1]));
					break;
				case "click":
					Engine.Click(Number(words[1]), Number(words[2]));
					break;
				case "swipe":
					Engine.Swipe(Number(words[1]));
					break;
				case "key":
					Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					break;
				case "tilt":
					Engine.Tilt(Number(words[1]));
					break;
				case "load":
					Scenes.Load(words[1]);
					break;
				case "show":
					Console.Write(Engine.Screen());
					break;
			}
		}
		Console.Write(Engine.Screen());
	}

	private static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
