/*
 * Drives the sovhoz scene through Host to check combat: shots spend and reload bullets, zombies
 * strike and die, knives hurt unless shot, an eater grab is shaken off, and hearts follow health
 * to game over. Each test starts the scene, advances time with Host.Frames and feeds in clicks,
 * keys and tilts. It then reads static game state and objects found by name. The polling helpers
 * stop after a fixed number of steps, so a stuck game fails instead of hanging.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Play
{
	/// <summary>
	/// Counts only hearts whose Renderer is enabled, so hidden heart clones are left out.
	/// </summary>
	static int HeartsShown()
	{
		return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Count(o => o.name == "heart(Clone)" && o.GetComponent<Renderer>().enabled);
	}

	static GameObject WaitFor(string name)
	{
		// Gives up after 1000 steps and then returns null, so the caller's next use of the result
		// fails.
		for (int i = 0; i < 1000 && GameObject.Find(name) == null; i++) Host.Frames(Host.step);
		return GameObject.Find(name);
	}

	static void Grabbed()
	{
		// After reaching waypoint 5, waits up to 500 steps for the grab.
		RideTo(5);
		for (int i = 0; i < 500 && !UiChanger.isEaten; i++) Host.Frames(Host.step);
		Assert.True(UiChanger.isEaten);
	}

	[Fact]
	public void ClickCostsABulletAndMarksTheGroundButNotOnPause()
	{
		Host.Start("sovhoz");
		Host.Frames(0.5f);
		// One click at (640, 100) takes the gun to five bullets and leaves a hole that is gone 7
		// seconds later; clicking pause afterwards spends nothing.
		Host.Click(640, 100);
		Assert.Equal(5, Variables.bullets);
		Assert.Equal("bullets5", Find<SpriteRenderer>("BarellSprite").sprite.name);
		Assert.NotNull(GameObject.Find("BulletHole(Clone)"));
		Host.Frames(7);
		Assert.Null(GameObject.Find("BulletHole(Clone)"));
		Click("pause");
		Assert.Equal(5, Variables.bullets);
	}

	[Fact]
	public void EmptyGunShowsReloadSignAndKeyOrShakeRefills()
	{
		Host.Start("sovhoz");
		Host.Frames(0.5f);
		// Six clicks empty the gun; the seventh leaves 0, shows the reload sign and plays the
		// third AudioSource on gm.
		for (int i = 0; i < 6; i++) Host.Click(640, 100);
		Host.Click(640, 100);
		Assert.Equal(0, Variables.bullets);
		Assert.NotNull(GameObject.Find("reload(Clone)"));
		Assert.True(GameObject.Find("gm").GetComponents<AudioSource>()[2].isPlaying);
		// Key a refills the gun to 6, and the sign is gone one step later.
		Host.Key("a");
		Assert.Equal(6, Variables.bullets);
		Host.Frames(Host.step);
		Assert.Null(GameObject.Find("reload(Clone)"));
		Host.Click(640, 100);
		// Tilting to 0.5 alone does not reload; tilting back to -0.5 does (5 to 6).
		Host.Tilt(0.5f);
		Assert.Equal(5, Variables.bullets);
		Host.Tilt(-0.5f);
		Assert.Equal(6, Variables.bullets);
	}

	[Fact]
	public void WalkerWalksAttacksAndDiesAfterTwoShots()
	{
		Host.Start("sovhoz");
		Host.Frames(2);
		ZombieBehavior walker = Find<ZombieBehavior>("walker(Clone)");
		Assert.InRange(Vector3.Distance(walker.endPosition, walker.transform.position), 0, 0.5f);
		// Unshot, the walker strikes once by 4.5 seconds (health 5 to 4), and one shot leaves it
		// at 1 health.
		Host.Frames(2.5f);
		Assert.Equal(4, Variables.health);
		Click("walker(Clone)");
		Assert.Equal(1, walker.health);
		Click("walker(Clone)");
		// After its second shot the walker lingers past 1.5 seconds and is gone by 1.7.
		Host.Frames(1.5f);
		Assert.NotNull(GameObject.Find("walker(Clone)"));
		Host.Frames(0.2f);
		Assert.Null(GameObject.Find("walker(Clone)"));
	}

	[Fact]
	public void HitDuringTheWindupCancelsThatAttack()
	{
		Host.Start("sovhoz");
		Host.Frames(2);
		Click("walker(Clone)");
		// A shot at 2 seconds holds health at 5 through 4 seconds; the next strike lands by 6.
		Host.Frames(2);
		Assert.Equal(5, Variables.health);
		Host.Frames(2);
		Assert.Equal(4, Variables.health);
	}

	[Fact]
	public void FakeDeadZombieIgnoresShotsWhileDownThenStands()
	{
		Host.Start("sovhoz");
		RideTo(3);
		ZombieBehavior zombie = WaitFor("walker(Clone)").GetComponent<ZombieBehavior>();
		Assert.True(zombie.isDownAtStart);
		Click("walker(Clone)");
		// The first shot drops the downed walker to 2 health and clears isDownAtStart; a shot 0.1
		// seconds later drops it to 1.
		Assert.Equal(2, zombie.health);
		Assert.False(zombie.isDownAtStart);
		Host.Frames(0.1f);
		Click("walker(Clone)");
		Assert.Equal(1, zombie.health);
	}

	[Fact]
	public void ShooterThrowsKnivesThatHurtUnlessShot()
	{
		Host.Start("sovhoz");
		RideTo(2);
		Shooter shooter = WaitFor("shooter(Clone)").GetComponent<Shooter>();
		Assert.NotNull(WaitFor("knife(Clone)"));
		Assert.Equal(5, Variables.health);
		// An unshot knife costs one health within 4 seconds; a shot one sets shooter.offset,
		// vanishes within 0.6 seconds and costs nothing.
		Host.Frames(4);
		Assert.Null(GameObject.Find("knife(Clone)"));
		Assert.Equal(4, Variables.health);
		WaitFor("knife(Clone)");
		Host.Frames(0.1f);
		Click("knife(Clone)");
		Assert.NotEqual(Vector3.zero, shooter.offset);
		Host.Frames(0.6f);
		Assert.Null(GameObject.Find("knife(Clone)"));
		Host.Frames(3);
		Assert.Equal(4, Variables.health);
	}

	[Fact]
	public void EaterGrabsDrainsAndIsPushedBackByFourQuickShakes()
	{
		Host.Start("sovhoz");
		Grabbed();
		EatersModel model = Find<EatersModel>("EatersModel");
		Assert.InRange(Vector3.Distance(model.neededPosition, Camera.main.transform.position), 0, 0.05f);
		Assert.True(Shown("Shake Icon") && Shown("Shake Text"));
		Assert.False(UiChanger.isEnabled);
		int health = Variables.health;
		// Held for 2.1 seconds, the player loses one health; four quick presses of a free them and
		// send the eater back to startPosition.
		Host.Frames(2.1f);
		Assert.Equal(health - 1, Variables.health);
		for (int i = 0; i < 4; i++) Host.Key("a");
		Assert.False(UiChanger.isEaten);
		Assert.False(Shown("Shake Icon"));
		ZombieBehavior eater = Find<ZombieBehavior>("Yaku(Clone)");
		Assert.Equal(eater.startPosition, eater.transform.position);
		Click("Yaku(Clone)");
		Click("Yaku(Clone)");
		Host.Frames(2);
		Assert.Null(GameObject.Find("Yaku(Clone)"));
		// Once the eater is dead, the camera faces within 1 degree of waypoint 5's rotation and
		// the ride has moved past it.
		Assert.InRange(Quaternion.Angle(Keeper.array[5].transform.rotation, Camera.main.transform.rotation), 0, 1);
		Assert.True(Keeper.index > 5);
	}

	[Fact]
	public void AGapPastTheTimeoutResetsTheShakesButSteadyShakesFreeThePlayer()
	{
		Host.Start("sovhoz");
		Grabbed();
		Host.Key("a");
		Host.Frames(1);
		// After the 1-second gap, four presses 0.38 seconds apart still leave the player held, and
		// the fifth frees them.
		for (int i = 0; i < 4; i++)
		{
			Host.Key("a");
			Host.Frames(0.38f);
		}
		Assert.True(UiChanger.isEaten);
		Host.Key("a");
		Assert.False(UiChanger.isEaten);
	}

	[Fact]
	public void EachHitCostsOneShownHeartAndDeathEndsTheGame()
	{
		Host.Start("sovhoz");
		Host.Frames(0.1f);
		float height = Camera.main.transform.position.y;
		Assert.Equal(5, HeartsShown());
		// Waits up to 1000 steps for the first hit, which leaves a blood spill and four hearts.
		for (int i = 0; i < 1000 && Variables.health == 5; i++) Host.Frames(Host.step);
		Assert.NotNull(GameObject.Find("bloodspill(Clone)"));
		Assert.Equal(4, HeartsShown());
		Assert.True(Shown("heart(Clone)"));
		WaitForGameOver();
		// Game over hides all hearts, stops time, turns the fog red and lowers the camera.
		Assert.Equal(0, HeartsShown());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Color.red, RenderSettings.fogColor);
		Assert.True(Camera.main.transform.position.y < height);
		Assert.True(Shown("Game Over") && Shown("Restart Level"));
	}

	[Fact]
	public void PropsReactToShotsAndTheCarArrives()
	{
		Host.Start("sovhoz");
		Host.Frames(0.5f);
		// A shot barrel jumps (upward speed at least 3) and plays its sound; a shot survivor plays
		// survivor_die and costs one health, and a second shot costs none.
		Click("barrel");
		Assert.True(Find<Rigidbody>("barrel").velocity.y >= 3);
		Assert.True(Find<AudioSource>("barrel").isPlaying);
		Click("survivor");
		Assert.True(Find<Animation>("survivor").IsPlaying("survivor_die"));
		Assert.Equal(4, Variables.health);
		Click("survivor");
		Assert.Equal(4, Variables.health);
		Host.Frames(0.4f);
		Assert.True(Find<Animation>("bloodspill(Clone)").IsPlaying("SpritefadeOpacity"));
		Host.Frames(0.5f);
		Assert.Null(GameObject.Find("bloodspill(Clone)"));
		// About 3.9 seconds after the shots the car stands at its finish, and a second later the
		// survivor is gone.
		Host.Frames(3);
		Assert.Equal(Find<CarArrive>("car").finish, GameObject.Find("car").transform.position);
		Host.Frames(1);
		Assert.Null(GameObject.Find("survivor"));
	}
}
