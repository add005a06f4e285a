using System;
using UnityEngine;

/* The start: builds the level for Application.loadedLevel = LEVEL (default 1) and runs it at 60
	frames a second, taking the player's input from standard input, one command a line:
	T, Y, Ctrl [SECONDS] (held that long, else one frame), touch X Y (one frame), wait SECONDS,
	pref NAME VALUE, dismount, refill, buy, zoom. A second argument, editor, runs it on the editor
	platform. It prints what a player sees and hears, and a status line after each command. */

public static class Program
{
	public static void Main (string[] args)
	{
		// The platform switch needs the level number first, as in "1 editor".
		if(args.Length > 1 && args[1] == "editor")
			Application.platform = RuntimePlatform.WindowsEditor;
		// A level that is not a whole number throws FormatException before anything is built.
		Level level = Level.Build(args.Length > 0 ? int.Parse(args[0]) : 1);
		Engine.Out = Console.Out;
		string line;
		while((line = Console.ReadLine()) != null)
		{
			// Runs of spaces give no empty words; a blank line prints no status.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(word.Length == 0)
				continue;
			switch(word[0])
			{
				case "T": level.Hold(KeyCode.T, Seconds(word)); break;
				case "Y": level.Hold(KeyCode.Y, Seconds(word)); break;
				case "Ctrl": level.Hold(KeyCode.LeftControl, Seconds(word)); break;
				// touch and wait need their numbers; a missing one throws and ends the run.
				case "touch": level.Touch(float.Parse(word[1]), float.Parse(word[2])); break;
				case "wait": level.Wait(float.Parse(word[1])); break;
				case "pref": PlayerPrefs.SetString(word[1], word.Length > 2 ? word[2] : ""); break;
				case "dismount": level.player.GetComponent<PlayerMove>().check = true; break;
				// Refilling the quiver is started by the game outside these scripts.
				case "refill": level.fireButton.StartCoroutine(level.fireButton.lastArrow()); break;
				// The game's store and zoom button: a weapon bought counts from the level's start.
				case "buy": Store.weaponCount++; break;
				case "zoom": GameController.isSnipper = !GameController.isSnipper; break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
			Console.WriteLine(Status(level));
		}
	}

	static float Seconds (string[] word)
	{
		return word.Length > 1 ? float.Parse(word[1]) : Level.FrameTime;
	}

	static string Status (Level level)
	{
		string clip = "none";
		float weight = 0;
		// The shown clip is the playing one of highest weight; on equal weights the later one
		// enumerated wins, and a playing clip at weight 0 still shows.
		foreach(AnimationState state in level.playerAnimation)
			if(level.playerAnimation.IsPlaying(state.name) && state.weight >= weight)
			{
				weight = state.weight;
				clip = state.name + " " + state.normalizedTime.ToString("F2");
			}
		return string.Format("[t {0:F2} scale {1} clip {2} ShootAnim {3} isZero {4} general {5} arrows {6} coins {7} enemies {8} getHit {9} isSnipper {10} camera {11} player {12} heading {13:F1} pivot {14} pitch {15:F1}]",
			Time.time, Time.timeScale, clip, FireButton.ShootAnim, FireButton.isZero, FireButton.general,
			StatsControl.noOfArrows, StatsControl.noOfCoins, StatsControl.noOfEnemies, GameController.getHit, GameController.isSnipper, level.mainCamera.transform.localPosition,
			level.player.transform.position, level.player.transform.rotation.eulerAngles.y, level.cameraPivot.transform.position, level.cameraPivot.transform.rotation.eulerAngles.x);
	}
}
