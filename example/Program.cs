// Starts the game as the engine would: a fresh data folder, the title scene, Play and then Story pressed.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Player.Start(Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N")));
		Content.GivePrefabs();
		Content.GiveTitle();
		Content.GiveMovie();
		Player.SceneLoaded = name => Console.WriteLine("scene loaded: " + name);
		Player.Load("gamestart");
		Player.Run(1);

		GameStartUI title = global::Main.GetSingle().gameStartUI;
		Console.WriteLine("music playing: " + (AudioController.Music ?? "none"));
		Console.WriteLine("championship locked: " + (title.suo.transform.localScale.x > 0));
		Console.WriteLine("endless locked: " + (title.endlesssuo.transform.localScale.x > 0));

		title.playButton.Press();
		Player.Run(1);
		Console.WriteLine("menu shown at y " + title.menu.localPosition.y);
		title.storyButton.Press();
		Player.Run(3);
		Console.WriteLine("movies played: " + string.Join(", ", Player.Movies));
	}
}
