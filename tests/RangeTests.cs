/*
 * Exercises the shooting range: distinct targets and a third after a minute, what a hit plays and
 * scores, the empty-magazine sign and two ways to reload, and the zombies demo's help labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RangeTests : Play
{
	static GameObject[] Targets { get { return GameObject.FindGameObjectsWithTag("Enemy"); } }

	// Spawns are random and a shot target goes 0.1 s later, so this waits frame by frame until one is up.
	static GameObject Target
	{
		get
		{
			// Up to 50 steps; if there is still none, Targets[0] throws and the test fails.
			for (int i = 0; i < 50 && Targets.Length == 0; i++) Host.Frames(Host.step);
			return Targets[0];
		}
	}

	[Fact]
	public void TwoDistinctTargetsUpAndOneMoreAfterAMinute()
	{
		Host.Start("range");
		Host.Frames(1);
		Assert.Equal(2, Targets.Select(t => t.name).Distinct().Count());
		for (int i = 0; i < 2900; i++)
		{
			Host.Frames(Host.step);
			Assert.InRange(Targets.Length, 0, 2);
			// A count of distinct names that equals the count of targets shows that no target is
			// up twice.
			Assert.Equal(Targets.Length, Targets.Select(t => t.name).Distinct().Count());
		}
		// Past the minute named in the test, a third distinct target must stand.
		Host.Frames(2);
		Assert.Equal(3, Targets.Select(t => t.name).Distinct().Count());
	}

	// A respawn repeats the standing target one time in four, so forty rounds all but surely meet one.
	[Fact]
	public void ARepeatedSpawnLeavesTheStandingTargetUp()
	{
		Host.Start("range");
		for (int i = 0; i < 40; i++)
		{
			for (int k = 0; k < 50 && Targets.Length < 2; k++) Host.Frames(Host.step);
			GameObject[] up = Targets;
			if (Variables.bullets == 0) Host.Key("a");
			Click(up[0].name);
			Host.Frames(0.2f);
			// The target that was not shot must still be up, since Unity compares a destroyed
			// object equal to null.
			Assert.True(up[1] != null);
		}
	}

	[Fact]
	public void HitPlaysBamAndOutAndScores()
	{
		Host.Start("range");
		Host.Frames(1.5f);
		GameObject target = Target;
		Click(target.name);
		Assert.True(Find<AudioSource>("metalBam").isPlaying);
		Assert.True(target.GetComponent<Animation>().IsPlaying("target_out"));
		// A hit about 1.5 seconds in scores 340 to 360, and the score text must match once the
		// target is gone.
		Assert.InRange(ShootingRangeScore.score, 340, 360);
		Host.Frames(0.2f);
		Assert.True(target == null);
		Assert.Equal(ShootingRangeScore.score.ToString(), Find<TextMesh>("score").text);
	}

	[Fact]
	public void ScoreIsTenAfterFiveSeconds()
	{
		Host.Start("range");
		Host.Frames(5.2f);
		Click(Target.name);
		Assert.Equal(10, ShootingRangeScore.score);
	}

	[Fact]
	public void EmptyClickPlaysTheShakeSignAndReloadRefills()
	{
		Host.Start("range");
		Host.Frames(0.5f);
		// Six shots empty the magazine, so the seventh click only plays the shake sign.
		for (int i = 0; i < 6; i++) Click(Target.name);
		Assert.Equal(0, Variables.bullets);
		Assert.False(Find<Animation>("shakeSign").isPlaying);
		Click(Target.name);
		Assert.True(Find<Animation>("shakeSign").isPlaying);
		// Tilting one way and then back reloads to six, as the a key does after one shot.
		Host.Tilt(0.5f);
		Host.Tilt(-0.5f);
		Assert.Equal(6, Variables.bullets);
		Click(Target.name);
		Host.Key("a");
		Assert.Equal(6, Variables.bullets);
	}

	[Fact]
	public void DemoSceneShowsTheThreeHelpLabels()
	{
		Host.Start("zombies");
		Host.Frames(Host.step);
		string shown = Host.Show();
		Assert.Contains("label: Use the WASD keys  to move", shown);
		Assert.Contains("label: Hold 'Shift' to run", shown);
		Assert.Contains("label: Press the keys 1-5 to test extra animations", shown);
	}
}
