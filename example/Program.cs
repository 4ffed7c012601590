// The program's start: registers the scenes, opens scene 0 (or the one named) and runs the typed
// commands, one a line, until the end of input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.Start(args.Length > 0 ? args[0] : null);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Splitting into at most two parts keeps the rest of the line, spaces and all, as one
			// argument, so "click Start Over" names the object "Start Over"; a blank line leaves
			// words[0] empty, which the empty case skips.
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string rest = words.Length > 1 ? words[1] : "";
			float x, y;
			switch (words[0])
			{
				case "wait":
					Host.Frames(Number(rest));
					break;
				case "key":
					Host.Key(rest);
					break;
				case "tilt":
					Host.Tilt(Number(rest));
					break;
				case "click":
					string[] point = rest.Split(' ');
					// Exactly two numbers make a screen click in pixels; anything else, a single
					// number included, is looked up as an object name, and a name not found or on
					// no camera's screen prints the message.
					if (point.Length == 2 && float.TryParse(point[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
						&& float.TryParse(point[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
						Host.Click(x, y);
					else if (!Host.Click(rest))
						Console.WriteLine("no " + rest + " shown");
					break;
				case "show":
					Console.Write(Host.Show());
					break;
				case "":
					break;
				default:
					Console.WriteLine("commands: wait S, key K, click NAME, click X Y, tilt Z, show");
					break;
			}
		}
	}

	static float Number(string text)
	{
		// The invariant culture reads "0.5" the same whatever the machine's locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
