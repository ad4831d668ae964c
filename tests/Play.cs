using System.IO;
using UnityEngine;
using Xunit;

// The engine is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts afresh: nothing loaded, no saved game, a fixed random seed.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		Engine.End();
		PlayerPrefs.DeleteAll();
		Random.seed = 1;
	}

	protected static void Tap(float x, float y)
	{
		Engine.Click(x, y);
		Engine.Frames(1);
	}

	protected static string Sprite(string name)
	{
		return ((SpriteRenderer)GameObject.Find(name).renderer).sprite.name;
	}

	protected static string Saved()
	{
		return File.ReadAllText("PlayerPrefs.txt");
	}
}
