// The start: plays Unity's part for the game. It keeps PlayerPrefs in PlayerPrefs.txt in the directory it is started
// from, registers the scenes, loads "menu", runs frames of 1/30 s, and reads typed commands from standard input,
// one a line (see Commands). Application.Quit (Escape) ends the run.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Engine.KeepPrefs("PlayerPrefs.txt");
		Scenes.register();
		Engine.LoadScene("menu");
		Engine.Step(Commands.frame);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Commands.run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
			}
		}
	}
}
