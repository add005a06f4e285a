/*
 * Runs built levels through simulated time and checks how the ox, dragon, archer, skeleton and
 * enemy arrow act, reading the log of sights and sounds, static flags and animation state. Each
 * test starts with Build, which builds a fresh level and sends the log to the shared writer. It
 * then alternates level.Wait with asserts. Seen empties the log on each call, so a count of a line
 * covers only the stretch since the previous call.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EnemyTests : LevelTest
{
	/// <summary>
	/// Regex.Escape makes a line such as "clip Ox: 2HitComboSpecialWeapon" match as plain text. The
	/// result is the number of non-overlapping occurrences.
	/// </summary>
	static int Count (string text, string line) { return Regex.Matches(text, Regex.Escape(line)).Count; }

	[Fact]
	public void OxGruntsEveryFiveSecondsShowsItsTipAttacksOnceWithinReachAndChasesBeyond ()
	{
		Build(3);
		PatrolBehaviornewlivemenu patrol = level.ox.GetComponent<PatrolBehaviornewlivemenu>();
		// At x = 2 the ox is within its attack reach, so by 0.9 s its patrol is expected to be
		// off, with exactly one attack clip and one grunt logged.
		level.ox.transform.position = new Vector3(2, 0, 0);
		level.Wait(0.9f);
		Assert.False(patrol.enabled);
		string seen = Seen();
		Assert.Equal(1, Count(seen, "clip Ox: 2HitComboSpecialWeapon"));
		Assert.Equal(1, Count(seen, "sound oxGrunt"));

		// The horse walks off at 1 s, and the ox chases.
		level.Wait(1.2f);
		Assert.True(level.oxTip.activeSelf);
		Assert.True(patrol.enabled);
		Assert.True(level.ox.GetComponent<Animation>().IsPlaying("runWeapon"));
		// At 5.1 s the tip has been hidden again, and the log since 0.9 s holds one more grunt,
		// which fits one grunt at the start and one at 5 s.
		level.Wait(3);
		Assert.False(level.oxTip.activeSelf);
		Assert.Equal(1, Count(Seen(), "sound oxGrunt"));
		// With MusicOn set to "False", the next five seconds, which would hold another grunt, are
		// expected to log none.
		PlayerPrefs.SetString("MusicOn", "False");
		level.Wait(5);
		Assert.Equal(0, Count(Seen(), "sound oxGrunt"));
	}

	[Fact]
	public void DragonSlowsTimeWithItsCameraThenDestroysTheCamera ()
	{
		Build(3);
		level.ox.name = "DRAGONIDE4";
		// The renamed ox is expected to start the dragon's slow motion within 0.25 s, at time
		// scale 0.2 with the GUI off. By 6.35 s the camera is expected to be destroyed, the GUI
		// back on and time scale at 1.
		level.Wait(0.25f);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.False(GameController.isGUI);
		Assert.True(level.swordmanCam.activeSelf);
		level.Wait(6.1f);
		Assert.True(level.swordmanCam == null);
		Assert.True(GameController.isGUI);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ArcherSlowsTimeExceptOnLevelThreeWhereItChasesWithinEighteenAndAttacksWithinTwo ()
	{
		Build(1);
		// On level 1 the archer's slow motion starts on the first frame and has ended, with its
		// camera gone, by about 6.1 s later.
		level.Wait(Level.FrameTime);
		Assert.Equal(0.2f, Time.timeScale);
		level.Wait(6.1f);
		Assert.True(level.swordmanCam == null);
		Assert.Equal(1, Time.timeScale);

		Build(3);
		PatrolBehaviornewlivemenu patrol = level.archer.GetComponent<PatrolBehaviornewlivemenu>();
		// Patrol is switched off by hand, so seeing it on again after the move to z = 17 shows
		// that the chase started at that distance.
		patrol.enabled = false;
		level.Wait(0.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(level.swordmanCam.activeSelf);
		Assert.False(patrol.enabled);
		level.archer.transform.position = new Vector3(0, 0, 17);
		level.Wait(Level.FrameTime);
		Assert.True(patrol.enabled);
		Assert.True(level.archer.GetComponent<Animation>().IsPlaying("ARCH_Run"));
		Assert.Equal(1.3f, level.archer.GetComponent<Animation>()["ARCH_Run"].speed);
		level.archer.transform.position = new Vector3(-1, 0, 0);
		level.Wait(0.5f);
		Assert.False(patrol.enabled);
		Assert.Equal(1, Count(Seen(), "clip swordMan: ARCH_thrust"));
	}

	[Fact]
	public void SkeletonRattlesQuietlyChasesWithinDist1AndAttacksWithinTwo ()
	{
		Build(3);
		PatrolBehaviornewlivemenu patrol = level.skeleton.GetComponent<PatrolBehaviornewlivemenu>();
		patrol.enabled = false;
		// Within 0.5 s the rattle is expected at a volume of 0.07. The last check, after 4.5 more
		// seconds (about 5.5 s in all), expects another rattle.
		level.Wait(0.5f);
		Assert.Contains("sound skeletonRattle from Skeleton at 0.07", Seen());
		Assert.False(patrol.enabled);
		level.skeleton.transform.position = new Vector3(0, 0, 14);
		level.Wait(Level.FrameTime);
		Assert.True(patrol.enabled);
		Assert.True(level.skeleton.GetComponent<Animation>().IsPlaying("run_normal"));
		level.skeleton.transform.position = new Vector3(1.5f, 0, 0);
		level.Wait(0.5f);
		Assert.False(patrol.enabled);
		Assert.Equal(1, Count(Seen(), "clip Skeleton: attack_1_2handed"));
		level.Wait(4.5f);
		Assert.Contains("sound skeletonRattle", Seen());
	}

	[Fact]
	public void SkeletonSwordOnThePlayerCountsAHitThatPlayerHitFalseClears ()
	{
		Build(3);
		// The enemy arrow is destroyed first, so any getHit that follows can only come from the
		// skeleton's sword. Zeroing the shoot clip's speed shows whether the hit restores it to 1.
		Object.Destroy(level.enemyArrow);
		level.Wait(Level.FrameTime);
		GameController.getHit = false;
		level.playerAnimation["shoot"].speed = 0;
		level.skeleton.transform.position = new Vector3(1, 0, 0);
		level.Wait(Level.FrameTime);
		Assert.True(swordHit.playerHi);
		Assert.True(GameController.getHit);
		Assert.Contains("sound playerHit", Seen());
		Near(level.player.transform.position + Vector3.up, GameObject.Find("Blood(Clone)").transform.position);
		// Within 0.95 s of the hit, playerHi is expected to clear and the shoot clip to run at
		// speed 1 again.
		level.Wait(0.95f);
		Assert.False(swordHit.playerHi);
		Assert.Equal(1, level.playerAnimation["shoot"].speed);
	}

	[Fact]
	public void EnemyArrowFliesAtThePlayerHitsHimAfterHalfASecondAndIsGoneAfterFour ()
	{
		Build(3);
		GameController.isSnipper = true;
		GameController.getHit = false;
		Collider arrow = level.enemyArrow.GetComponent<Collider>();
		level.Wait(0.25f);
		// After 0.25 s the arrow is expected at x ≈ 20 − 27 × 0.25 = 13.25, within 0.05, with its
		// collider still off.
		Near(20 - 27 * 0.25f, level.enemyArrow.transform.position.x, 0.05f);
		Assert.False(arrow.enabled);
		level.Wait(0.5f);
		Assert.True(EnemyProjectile.playerHit);
		Assert.True(GameController.getHit);
		Assert.False(GameController.isSnipper);
		Assert.False(level.enemyArrow.GetComponent<Renderer>().enabled);
		Near(level.player.transform.position + Vector3.up, GameObject.Find("Blood(Clone)").transform.position);
		// Timeline: the hit by 0.75 s, the flags clear by 1.65 s, the blood is gone by 1.75 s, and
		// the arrow still exists at 3.95 s but is destroyed by 4.05 s.
		level.Wait(0.9f);
		Assert.False(EnemyProjectile.playerHit);
		Assert.False(GameController.getHit);
		level.Wait(0.1f);
		Assert.Null(GameObject.Find("Blood(Clone)"));
		level.Wait(2.2f);
		Assert.False(level.enemyArrow == null);
		level.Wait(0.1f);
		Assert.True(level.enemyArrow == null);

		// One that meets another collider is hidden, and the player is not hit.
		Build(3);
		GameController.getHit = false;
		// With the ox at x = 5, the arrow is expected to be hidden by 0.6 s, before the 0.75 s hit
		// seen above, and no hit follows.
		level.ox.transform.position = new Vector3(5, 0, 0);
		level.Wait(0.6f);
		Assert.False(level.enemyArrow.GetComponent<Renderer>().enabled);
		Assert.False(level.enemyArrow.GetComponent<Collider>().enabled);
		level.Wait(0.5f);
		Assert.False(GameController.getHit);
	}
}
