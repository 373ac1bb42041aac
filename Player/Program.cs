// The Player: starts the game as the phone does (the first scene of the build), runs frames paced to real
// time, and reads the typed commands of Shell from standard input, one per line, until the input ends.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();

			Scenes.Register();
			SceneManager.LoadScene(Scenes.First);
			Shell shell = new Shell(Console.Out, true);
			while (!Application.isQuitting)
			{
				string line;
				if (lines.TryTake(out line))
				{
					Console.WriteLine("> " + line);
					if (!shell.Execute(line))
						break;
				}
				else if (lines.IsCompleted)
					break;
				else
					shell.Frame();
			}
			return 0;
		}
	}
}
