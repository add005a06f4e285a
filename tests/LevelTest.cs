using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the example's level and keeps what a player would see and hear.</summary>
public abstract class LevelTest
{
	protected Level level;
	protected StringWriter seen = new StringWriter();

	/// <summary>Builds the level with no weapon bought and no zoom, as a new game has them, on the
	/// player platform.</summary>
	protected Level Build (int number)
	{
		Application.platform = RuntimePlatform.LinuxPlayer;
		Store.weaponCount = 0;
		GameController.isSnipper = false;
		level = Level.Build(number);
		Engine.Out = seen;
		return level;
	}

	/// <summary>What was seen or heard since the last call.</summary>
	protected string Seen ()
	{
		string text = seen.ToString();
		seen.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>Draws the bow to full draw with T.</summary>
	protected void Draw ()
	{
		level.Hold(KeyCode.T);
		level.Wait(1);
	}

	protected static void Near (Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " but was " + actual);
	}

	protected static void Near (float expected, float actual, float tolerance = 0.01f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}
}
