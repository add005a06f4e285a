/*
 * Runs built levels with simulated keys, touches and time and checks the player's side of play:
 * the camera pivot and views, drawing, holding, reversing and releasing the bow, sword strikes,
 * arrows returning to the quiver, kills and their coins, riding and walking, and joystick turning.
 * Most level 3 tests first wait 3.2 s. ShootAt places an enemy ahead, draws for a second and
 * releases. Results are read from static fields on FireButton, StatsControl, GameController and
 * others, from animation states and from PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : LevelTest
{
	[Fact]
	public void CameraPivotFollowsThePlayersPositionAndOnlyWithFaceForwardItsForward ()
	{
		Build(1);
		level.Wait(0.1f);
		// A 90° yaw takes the forward (0, 0, 1) to (1, 0, 0). The pivot should therefore keep
		// world forward until faceForward is set, and turn to Vector3.right after that.
		level.player.transform.Rotate(0, 90, 0);
		level.horse.transform.position = new Vector3(3, 0, 7);
		level.Wait(Level.FrameTime);
		Near(level.player.transform.position, level.cameraPivot.transform.position);
		Near(Vector3.forward, level.cameraPivot.transform.forward);

		level.cameraPivot.GetComponent<FollowTransform>().faceForward = true;
		level.Wait(Level.FrameTime);
		Near(Vector3.right, level.cameraPivot.transform.forward);
	}

	[Fact]
	public void BowDrawsHoldsAtFullDrawAndReleasesOneArrowOnT ()
	{
		// Level 3 has no slow-motion camera. By 3.2 s the enemy arrow's hit is over and the horse runs.
		Build(3);
		// Starting from 10 arrows, the release later shows exactly one spent, leaving 9.
		StatsControl.noOfArrows = 10;
		Animation player = level.playerAnimation;
		level.Wait(3.2f);
		level.Hold(KeyCode.T);
		level.Wait(0.5f);
		Assert.True(player.IsPlaying("shoot"));
		Assert.Same(level.hand.transform, level.arrows[0].transform.parent);
		// One second into the draw, the clip is held at speed 0 with normalizedTime between 0.7
		// and 0.75, which the test treats as full draw.
		level.Wait(0.5f);
		Assert.Equal(0, player["shoot"].speed);
		Assert.True(FireButton.isZero);
		Assert.Equal(0, FireButton.SS4Cam);
		Assert.InRange(player["shoot"].normalizedTime, 0.7f, 0.75f);

		// A second T releases the shot: the clip runs again and the general and ShootAnim flags
		// are set, and both clear within a second.
		level.Hold(KeyCode.T);
		level.Wait(Level.FrameTime);
		Assert.Equal(1, player["shoot"].speed);
		Assert.Equal(9, StatsControl.noOfArrows);
		Assert.True(FireButton.general);
		Assert.True(FireButton.ShootAnim);
		level.Wait(1);
		Assert.False(FireButton.ShootAnim);
		Assert.False(FireButton.general);

		// Mounted, on level 4, the draw is the horse's clip. The archer's slow motion lasts 6 s there.
		Build(4);
		StatsControl.noOfArrows = 10;
		AnimationState horseShoot = level.playerAnimation["IdleHorseBowShoot"];
		level.Wait(8);
		Draw();
		Assert.Equal(0, horseShoot.speed);
		Assert.True(FireButton.isZero);
		level.Hold(KeyCode.T);
		level.Wait(Level.FrameTime);
		Assert.Equal(1, horseShoot.speed);
		Assert.Equal(9, StatsControl.noOfArrows);
	}

	[Fact]
	public void YReversesTheDrawAndBackAtZeroTheClipRunsForwardAgain ()
	{
		Build(3);
		AnimationState shoot = level.playerAnimation["shoot"];
		level.Wait(3.2f);
		level.Hold(KeyCode.T);
		level.Wait(0.5f);
		float drawn = shoot.normalizedTime;
		// Y flips the clip to speed −1 at once. By 0.6 s later the 0.5 s of draw has run back to
		// 0, and the clip is forward again at speed 1.
		level.Hold(KeyCode.Y);
		Assert.Equal(-1, shoot.speed);
		Assert.Equal(-1, FireButton.SS4Cam);
		level.Wait(0.1f);
		Assert.True(shoot.normalizedTime < drawn);
		level.Wait(0.5f);
		Assert.Equal(0, shoot.normalizedTime);
		Assert.Equal(1, shoot.speed);
		Assert.Equal(1, FireButton.SS4Cam);
		Assert.False(FireButton.ShootAnim);
	}

	[Fact]
	public void SwordStrikesOnTWithItsSoundPast40PercentAtMostOnceASecondAndNotOverDeath ()
	{
		Build(1);
		Store.weaponCount = 1;
		// Weapon 1 is expected to give the sword here. After 8.2 s, level 1's slow motion has
		// ended.
		level.Wait(8.2f);
		level.Hold(KeyCode.T);
		Assert.True(level.playerAnimation.IsPlaying("swordStrike2"));
		level.Wait(0.5f);
		// Presses at 0, 0.5 and 0.6 s yield one swing sound in all, while presses at 1.6 and 2.1 s
		// give another, which fits at most one swing a second.
		level.Hold(KeyCode.T);
		level.Wait(0.1f);
		level.Hold(KeyCode.T);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Seen(), "sound swordSwing"));
		level.Wait(1);
		level.Hold(KeyCode.T);
		level.Wait(0.5f);
		level.Hold(KeyCode.T);
		Assert.Contains("sound swordSwing", Seen());

		level.Wait(1);
		// Once the death clip is playing, T must not start a strike.
		level.playerAnimation.CrossFade("die1", 0, PlayMode.StopAll);
		level.Hold(KeyCode.T);
		Assert.False(level.playerAnimation.IsPlaying("swordStrike2"));
	}

	[Fact]
	public void TouchInsideTheFireButtonReleasesAHeldDraw ()
	{
		Build(3);
		StatsControl.noOfArrows = 10;
		level.Wait(3.2f);
		Draw();
		// The first touch is expected to miss the button, leaving the draw held and 10 arrows. The
		// second is expected to release, with one arrow spent and the clip at speed 1.
		level.Touch(600, 400);
		level.Wait(Level.FrameTime);
		Assert.False(FireButton.general);
		Assert.Equal(10, StatsControl.noOfArrows);
		level.Touch(1150, 80);
		level.Wait(Level.FrameTime);
		Assert.True(FireButton.general);
		Assert.Equal(9, StatsControl.noOfArrows);
		Assert.Equal(1, level.playerAnimation["shoot"].speed);
	}

	[Fact]
	public void LeftCtrlHeldDrawsAndHoldsTheBowOnlyOnTheEditor ()
	{
		Build(3);
		Application.platform = RuntimePlatform.WindowsEditor;
		level.Wait(3.2f);
		level.Hold(KeyCode.LeftControl, 1.5f);
		Assert.True(level.playerAnimation.IsPlaying("shoot"));
		Assert.Equal(0, level.playerAnimation["shoot"].speed);
		Assert.True(FireButton.isZero);

		// Build resets the platform to LinuxPlayer, so the same hold of LeftControl is expected to
		// draw nothing there.
		Build(3);
		level.Wait(3.2f);
		level.Hold(KeyCode.LeftControl, 1.5f);
		Assert.False(level.playerAnimation.IsPlaying("shoot"));
	}

	/// <summary>Puts an enemy in the aim line ahead, draws and releases the shot at it, with the
	/// flag that the game's other scripts set for such a hit.</summary>
	void ShootAt (GameObject enemy, string flag, string value)
	{
		enemy.transform.position = new Vector3(0.82f, 0.7f, level.player.transform.position.z + 20);
		Draw();
		// The flag is set after the draw and just before the release, so the hit on this shot is
		// what reads it.
		PlayerPrefs.SetString(flag, value);
		level.Hold(KeyCode.T);
		level.Wait(Level.FrameTime);
	}

	[Fact]
	public void ReleaseOnTheArcherWithDeathSetKillsItOnceForAHundredCoins ()
	{
		Build(3);
		level.Wait(3.2f);
		int coins = StatsControl.noOfCoins, enemies = StatsControl.noOfEnemies, dead = Handlerjs.deadCount;
		// The ox is destroyed first, so only the archer can be hit and paid for.
		Object.Destroy(level.ox);
		ShootAt(level.archer, "ArcherEnemyDeath", "Death");
		level.Wait(0.5f);
		Assert.Equal("Alive", PlayerPrefs.GetString("ArcherEnemyDeath"));
		Assert.Equal(coins + 100, StatsControl.noOfCoins);
		Assert.Equal(coins + 100, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(enemies + 1, StatsControl.noOfEnemies);
		Assert.Equal(dead + 1, Handlerjs.deadCount);
		Assert.True(level.archer.GetComponent<Animation>().IsPlaying("ARCH_Dying"));
		Assert.False(level.archer.GetComponent<Collider>().enabled);
		Assert.False(level.archer.GetComponent<PatrolBehaviornewlivemenu>().enabled);
		// The archer still exists about 4.9 s after the shot and is gone by 5.1 s.
		level.Wait(4.4f);
		Assert.False(level.archer == null);
		level.Wait(0.2f);
		Assert.True(level.archer == null);
	}

	[Fact]
	public void OxSurvivesTwoShotsPausingItsAiAndDiesOnTheThirdAndABonusPaysOnce ()
	{
		Build(3);
		level.Wait(3.2f);
		int coins = StatsControl.noOfCoins;
		EnemyNormal10 ai = level.ox.GetComponent<EnemyNormal10>();
		Object.Destroy(level.archer);
		ShootAt(level.ox, "ox", "yes");
		PlayerPrefs.SetString("movin", "yes");
		level.Wait(0.5f);
		Assert.True(level.ox.GetComponent<Animation>().IsPlaying("getHit"));
		Assert.False(ai.enabled);
		Assert.Equal("no", PlayerPrefs.GetString("movin"));
		// The coins stand at +200 after the first shot and at +300 after the third kills the ox.
		Assert.Equal(coins + 200, StatsControl.noOfCoins);
		// The aim moves off the ox before its AI comes back.
		level.ox.transform.position += new Vector3(10, 0, 0);
		level.Wait(0.3f);
		Assert.True(ai.enabled);
		level.Wait(0.5f);
		ShootAt(level.ox, "ox", "yes");
		// At 1.2 s after the second shot the AI is expected to be on again, so the ox has survived
		// two shots.
		level.Wait(1.2f);
		Assert.True(ai.enabled);
		ShootAt(level.ox, "ox", "yes");
		Assert.True(level.ox.GetComponent<Animation>().IsPlaying("ARCH_Dying"));
		Assert.False(ai.enabled);
		Assert.Equal(coins + 300, StatsControl.noOfCoins);
		level.Wait(2.4f);
		Assert.True(level.ox == null);
	}

	[Fact]
	public void CameraTakesOneOfFourViewsAndZoomComesBackOnlyWhileShooting ()
	{
		Build(1);
		level.Wait(Level.FrameTime);
		Vector3 foot = level.mainCamera.transform.localPosition;
		GameController.isSnipper = true;
		level.Wait(Level.FrameTime);
		Vector3 footZoomed = level.mainCamera.transform.localPosition;
		Build(4);
		level.Wait(Level.FrameTime);
		Vector3 horse = level.mainCamera.transform.localPosition;
		GameController.isSnipper = true;
		level.Wait(Level.FrameTime);
		// Four views are recorded before they are compared: on foot, on foot zoomed, mounted on
		// level 4, and mounted zoomed.
		Near(new Vector3(0.8248644f, 0.703126f, -2.907867f), foot);
		Near(new Vector3(0.519805f, 0.5003486f, -0.4745505f), footZoomed);
		Near(new Vector3(0.5969477f, 1.501606f, -3.725499f), horse);
		Near(new Vector3(0.4280913f, 1.547763f, -0.7469332f), level.mainCamera.transform.localPosition);

		Build(3);
		level.Wait(3.2f);
		Draw();
		GameController.isSnipper = true;
		// While the bow is drawn, zoomin is expected to clear isSnipper at once and set it again
		// within 2.6 s. After the draw is reversed with Y, the same call is expected to leave it
		// clear.
		level.fireButton.zoomin();
		Assert.False(GameController.isSnipper);
		level.Wait(2.6f);
		Assert.True(GameController.isSnipper);
		level.Hold(KeyCode.Y);
		level.Wait(1.1f);
		GameController.isSnipper = true;
		level.fireButton.zoomin();
		level.Wait(2.6f);
		Assert.False(GameController.isSnipper);
	}

	[Fact]
	public void LastArrowPutsEveryArrowBackInTheQuiverAfterASecond ()
	{
		Build(3);
		level.Wait(Level.FrameTime);
		// Arrow 2 is put in the hand with an arbitrary pose. It is expected to stay there at 0.9
		// s, and by 1.1 s every arrow should sit under the quiver at x = 0.05 × i (arrow 2 at
		// 0.1), with its rotation within 0.1° of identity.
		level.arrows[2].transform.parent = level.hand.transform;
		level.arrows[2].transform.localPosition = new Vector3(-0.1f, 0.04f, 0.05f);
		level.arrows[2].transform.localRotation = Quaternion.Euler(10, 20, 268);
		level.fireButton.StartCoroutine(level.fireButton.lastArrow());
		level.Wait(0.9f);
		Assert.Same(level.hand.transform, level.arrows[2].transform.parent);
		level.Wait(0.2f);
		for(int i = 0; i < level.arrows.Length; i++)
		{
			Assert.Same(level.quiver.transform, level.arrows[i].transform.parent);
			Near(new Vector3(0.05f * i, 0, 0), level.arrows[i].transform.localPosition);
			Assert.True(Quaternion.Angle(Quaternion.identity, level.arrows[i].transform.localRotation) < 0.1f);
		}
	}

	[Fact]
	public void PlayerSwordKillsAnOxAndWithSkullOrMaceWoundsThenKillsASpider ()
	{
		Build(3);
		Object.Destroy(level.enemyArrow);
		level.Wait(Level.FrameTime);
		int coins = StatsControl.noOfCoins;
		// One unit below the sword's position is where the test places each enemy to meet the
		// blade.
		Vector3 onSword = level.sword.transform.position - Vector3.up;
		level.ox.transform.position = onSword;
		level.Wait(Level.FrameTime);
		Assert.Equal(coins + 100, StatsControl.noOfCoins);
		Assert.Equal(coins + 100, PlayerPrefs.GetInt("totalCoins"));
		Assert.True(level.ox.GetComponent<Animation>().IsPlaying("ARCH_Dying"));
		Assert.False(level.ox.GetComponent<Collider>().enabled);

		lastFight.SpiderHealth = 2;
		ArcherEnemyAI spiderAi = level.spider.GetComponent<ArcherEnemyAI>();
		// An untagged sword leaves the spider's health at 2, while a "skull" tag takes 1 per
		// contact. Between hits the spider is moved away to x = 10 and brought back, so each hit
		// is a fresh contact.
		level.sword.tag = "Untagged";
		level.spider.transform.position = onSword;
		level.Wait(Level.FrameTime);
		Assert.Equal(2, lastFight.SpiderHealth);
		level.sword.tag = "skull";
		level.spider.transform.position = new Vector3(10, 0, 0);
		level.Wait(Level.FrameTime);
		level.spider.transform.position = onSword;
		level.Wait(Level.FrameTime);
		Assert.Equal(1, lastFight.SpiderHealth);
		Assert.True(spiderAi.enabled);
		level.spider.transform.position = new Vector3(10, 0, 0);
		level.Wait(Level.FrameTime);
		level.spider.transform.position = onSword;
		level.Wait(Level.FrameTime);
		Assert.False(spiderAi.enabled);
		Assert.True(level.spider.GetComponent<Animation>().IsPlaying("deathAggressive"));
		level.Wait(3);
		Assert.True(level.ox == null);
		Assert.Null(GameObject.Find("Blood(Clone)"));
	}

	[Fact]
	public void HorseWalksThenRunsAndAfterDismountThePlayerWalksThenRunsOnTheGround ()
	{
		Build(3);
		level.Wait(2);
		// The horse covers about 3 units in its first 2 s and another 8 in the next 2 s, which
		// shows it walking and then running.
		Near(3, level.horse.transform.position.z, 0.1f);
		level.Wait(2);
		Near(11, level.horse.transform.position.z, 0.1f);

		level.player.GetComponent<PlayerMove>().check = true;
		level.Wait(Level.FrameTime);
		Assert.Null(level.player.transform.parent);
		Assert.Contains("sound jump", Seen());
		Assert.True(level.playerAnimation.IsPlaying("archerHorseGetOff"));
		float z = level.player.transform.position.z;
		level.Wait(1.5f);
		Assert.Equal(0, level.player.transform.position.y);
		// After dismounting, the player is expected at ground height and z − 1 + 1.5. Two seconds
		// later the expected z is z − 1 + 6 + 2.5 = z + 7.5.
		Near(z - 1 + 1.5f, level.player.transform.position.z, 0.1f);
		Assert.Contains("sound step", Seen());
		level.Wait(2);
		Near(z - 1 + 2 * 3 + 0.5f * 5, level.player.transform.position.z, 0.1f);
		// Setting SoundOn to "False" is expected to disable the player's AudioSource by the next
		// frame.
		PlayerPrefs.SetString("SoundOn", "False");
		level.Wait(Level.FrameTime);
		Assert.False(level.player.GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void RotateJoystickTurnsThePlayerAndPitchesTheCamera ()
	{
		Build(3);
		level.Wait(0.1f);
		Quaternion start = level.player.transform.localRotation;
		level.Wait(0.5f);
		// Without input, the player's rotation must not change over the half second.
		Assert.Equal(start, level.player.transform.localRotation);
		for(int i = 0; i < 60; i++)
			level.Touch(1190, 450);
		level.Wait(Level.FrameTime);
		Near(25, level.player.transform.localEulerAngles.y, 0.1f);
		// The pitch of −12.5° reads back as 347.5, because eulerAngles wraps angles into [0, 360).
		Near(360 - 12.5f, level.cameraPivot.transform.localEulerAngles.x, 0.1f);
	}
}
