using UnityEngine;
using Xunit;

public class PlayerTests : LevelTest
{
	[Fact]
	public void CameraPivotFollowsThePlayersPositionAndOnlyWithFaceForwardItsForward ()
	{
		Build(1);
		level.Wait(0.1f);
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
		StatsControl.noOfArrows = 10;
		Animation player = level.playerAnimation;
		level.Wait(3.2f);
		level.Hold(KeyCode.T);
		level.Wait(0.5f);
		Assert.True(player.IsPlaying("shoot"));
		Assert.Same(level.hand.transform, level.arrows[0].transform.parent);
		level.Wait(0.5f);
		Assert.Equal(0, player["shoot"].speed);
		Assert.True(FireButton.isZero);
		Assert.Equal(0, FireButton.SS4Cam);
		Assert.InRange(player["shoot"].normalizedTime, 0.7f, 0.75f);

		level.Hold(KeyCode.T);
		level.Wait(Level.FrameTime);
		Assert.Equal(1, player["shoot"].speed);
		Assert.Equal(9, StatsControl.noOfArrows);
		Assert.True(FireButton.general);
		Assert.True(FireButton.ShootAnim);
		level.Wait(1);
		Assert.False(FireButton.ShootAnim);
		Assert.False(FireButton.general);
	}
}
