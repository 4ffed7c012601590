/*
 * Drives the sovhoz ride through Host to check level flow. The camera stops at Keeper.array
 * waypoints and moves on, and waypoint 4 saves slot 1 under the sovhoz key, which only paid
 * players resume from. Events fire at set waypoints, and the game-over and pause menus restart the
 * level or switch scenes. Tests steer by clicking objects by name and read Keeper.index,
 * PlayerPrefs and Host.scene.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests : Play
{
	static void AtWaypoint(int k)
	{
		// The Main Camera counts as at the waypoint when it is within 0.1 units of it.
		Assert.InRange(Vector3.Distance(Keeper.array[k].transform.position, GameObject.Find("Main Camera").transform.position), 0, 0.1f);
	}

	[Fact]
	public void RideStopsForZombiesAndGoesOnOnceAllAreDead()
	{
		Host.Start("sovhoz");
		Assert.Equal(GameHardSetup.NORMAL, PlayerPrefs.GetInt("GameType"));
		// By 3 seconds the ride has stopped at waypoint 1 with a walker out.
		Host.Frames(3);
		Assert.Equal(1, Keeper.index);
		AtWaypoint(1);
		Assert.NotNull(GameObject.Find("walker(Clone)"));
		RideTo(2);
		Host.Frames(1);
		Assert.NotNull(GameObject.Find("shooter(Clone)"));
		AtWaypoint(2);
	}

	[Fact]
	public void CheckpointSavesItsSlotAndShowsTheUnpaidBanner()
	{
		Host.Start("sovhoz");
		// Waypoint 4 stores 1 under sovhoz; for an unpaid player the disabled banner is gone
		// within 6 seconds, and restart goes back to waypoint 0.
		RideTo(4);
		Assert.Equal(1, PlayerPrefs.GetInt("sovhoz"));
		Assert.NotNull(GameObject.Find("checkpoint_disabled(Clone)"));
		Host.Frames(6);
		Assert.Null(GameObject.Find("checkpoint_disabled(Clone)"));
		Click("pause");
		Host.Frames(1);
		Click("restart");
		Host.Frames(1);
		Click("restart yes");
		Assert.Equal(0, Keeper.index);
		AtWaypoint(0);
	}

	[Fact]
	public void PaidPlayerResumesAtTheCheckpointAfterRestartAndContinue()
	{
		// For a paid player the same slot sends both restart and quit-then-continue from the start
		// screen back to waypoint 4.
		MyIAPManager.IsPaid = true;
		Host.Start("sovhoz");
		RideTo(4);
		Assert.NotNull(GameObject.Find("checkpoint(Clone)"));
		Click("pause");
		Host.Frames(1);
		Click("restart");
		Host.Frames(1);
		Click("restart yes");
		Assert.Equal(4, Keeper.index);
		AtWaypoint(4);
		Host.Frames(1);
		Click("pause");
		Host.Frames(1);
		Click("quit");
		Host.Frames(1);
		Click("quit yes");
		Host.Frames(6);
		Click("Start");
		Host.Frames(1);
		Click("Continue_Start");
		Host.Frames(1);
		Click("StartButton");
		Assert.Equal("sovhoz", Host.scene);
		Assert.Equal(4, Keeper.index);
		AtWaypoint(4);
	}

	[Fact]
	public void GetIndexMapsTheSavedSlotForPaidPlayersOnly()
	{
		// IsPaid is read at each call, so slot 1 maps to 0 unpaid and to 4 paid, and no saved slot
		// maps to 0.
		PlayerPrefs.SetInt("sovhoz", 1);
		Host.Start("sovhoz");
		Assert.Equal(0, Keeper.getIndex());
		MyIAPManager.IsPaid = true;
		Assert.Equal(4, Keeper.getIndex());
		PlayerPrefs.DeleteKey("sovhoz");
		Assert.Equal(0, Keeper.getIndex());
	}

	[Fact]
	public void CinematicShowsThePhraseWithNoiseAndNoUiForFiveSeconds()
	{
		Host.Start("sovhoz");
		RideTo(7);
		// Waypoint 7 turns on the noise effect, hides the UI and moves pause onto the DisabledUI
		// layer; all of this is undone by 5.1 seconds, when the phrase box is gone too.
		Assert.True(Find<NoiseAndScratches>("Main Camera").enabled);
		Assert.False(UiChanger.isEnabled);
		Assert.Equal(LayerMask.NameToLayer("DisabledUI"), GameObject.Find("pause").layer);
		Host.Frames(1);
		Assert.Contains("box: Sovhoz. Morning.", Host.Show());
		Host.Frames(4.1f);
		Assert.False(Find<NoiseAndScratches>("Main Camera").enabled);
		Assert.True(UiChanger.isEnabled);
		Assert.DoesNotContain("box:", Host.Show());
	}

	[Fact]
	public void ScriptedEventsRunAtTheirWaypointsAndTheEndIsWon()
	{
		Host.Start("sovhoz");
		// Crows play at 102 and the three ExtraAudio sounds at 178, 180 and 188. Mia1 is removed
		// one step after 188, and the win screen shows one second after 229.
		RideTo(102);
		Assert.True(Find<Animation>("Crows").isPlaying);
		RideTo(178);
		AudioSource[] sounds = GameObject.Find("ExtraAudio").GetComponents<AudioSource>();
		Assert.True(sounds[0].isPlaying);
		RideTo(180);
		Assert.True(sounds[1].isPlaying);
		RideTo(188);
		Assert.True(sounds[2].isPlaying);
		Host.Frames(Host.step);
		Assert.Null(GameObject.Find("Mia1"));
		Assert.False(Shown("Game Won"));
		RideTo(229);
		Host.Frames(1);
		Assert.True(Shown("Game Won") && Shown("Won Exit"));
	}

	[Fact]
	public void GameOverMenuRestartsFromCheckpointRestartsLevelOrExits()
	{
		Host.Start("sovhoz");
		WaitForGameOver();
		Assert.Equal(0f, Time.timeScale);
		// With no slot saved, Restart Checkpoint restores time, health 5 and bullets 6 at waypoint
		// 0; Restart Level deletes the slot, and Exit loads start.
		Click("Restart Checkpoint");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(5, Variables.health);
		Assert.Equal(6, Variables.bullets);
		AtWaypoint(0);
		Host.Frames(1);
		Assert.False(Shown("Exit"));
		PlayerPrefs.SetInt("sovhoz", 1);
		WaitForGameOver();
		Click("Restart Level");
		Assert.False(PlayerPrefs.HasKey("sovhoz"));
		Assert.Equal(5, Variables.health);
		WaitForGameOver();
		Click("Exit");
		Assert.Equal("start", Host.scene);
	}

	[Fact]
	public void PauseStopsPlayAndItsMenuQuitsRestartsOrCancels()
	{
		Host.Start("sovhoz");
		Host.Frames(1);
		Vector3 walker = GameObject.Find("walker(Clone)").transform.position;
		// Escape freezes the walker and stops camera sound and shooting; quit and restart can both
		// be cancelled, resume undoes the pause, and quit yes loads boot, not start.
		Host.Key("Escape");
		Host.Frames(1);
		Assert.False(Find<AudioSource>("Main Camera").isPlaying);
		Assert.False(Find<ShootControl>("gm").enabled);
		Assert.True(Shown("pauseMenu") && Shown("resume") && Shown("premium"));
		Assert.Equal(walker, GameObject.Find("walker(Clone)").transform.position);
		Click("quit");
		Host.Frames(1);
		Click("quit cancel");
		Host.Frames(1);
		Assert.False(Shown("quit yes"));
		Click("restart");
		Host.Frames(1);
		Click("restart cancel");
		Host.Frames(1);
		Assert.True(Shown("resume"));
		Click("resume");
		Host.Frames(1);
		Assert.True(Find<AudioSource>("Main Camera").isPlaying);
		Assert.False(Shown("pauseMenu"));
		Assert.NotEqual(walker, GameObject.Find("walker(Clone)").transform.position);
		Click("pause");
		Host.Frames(1);
		Click("quit");
		Host.Frames(1);
		Click("quit yes");
		Assert.Equal("boot", Host.scene);
	}

	[Fact]
	public void PauseToggleWorksAgainAfterResumeAndRestart()
	{
		Host.Start("sovhoz");
		Host.Frames(0.5f);
		// The pause button opens and closes the menu; Escape opens it after a resume, and the
		// button opens it again after a restart.
		Click("pause");
		Assert.True(Shown("pauseMenu"));
		Host.Frames(1);
		Click("pause");
		Assert.False(Shown("pauseMenu"));
		Host.Frames(1);
		Host.Key("Escape");
		Host.Frames(1);
		Click("resume");
		Assert.False(Shown("pauseMenu"));
		Host.Frames(1);
		Host.Key("Escape");
		Assert.True(Shown("pauseMenu"));
		Host.Frames(1);
		Click("restart");
		Host.Frames(1);
		Click("restart yes");
		Assert.False(Shown("pauseMenu"));
		Host.Frames(1);
		Click("pause");
		Assert.True(Shown("pauseMenu"));
	}
}
