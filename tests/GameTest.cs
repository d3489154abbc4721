using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine stand-in on a fresh data folder, with Main and the overlay given.</summary>
public abstract class GameTest
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Player.Start(data);
		Content.GivePrefabs();
	}

	protected static Main M { get { return Main.GetSingle(); } }

	/// <summary>A new run of the game on the same data folder.</summary>
	protected void Restart()
	{
		Player.Start(data);
		Content.GivePrefabs();
	}

	protected static bool Shown(Component c) { return c.transform.localScale.x > 0.99f; }
}
