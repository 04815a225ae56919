/*
 * These xUnit tests play the two scenes frame by frame through the same Engine loop the host uses,
 * then check the state the game's scripts leave behind. Engine, Input and Time are static, so
 * parallel runs are disabled and each test's constructor reloads the title and runs one frame. The
 * keys given to Play are held for every frame of its span.
 */
using System;
using System.Linq;
using obvavan.TeaTime;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	const KeyCode Alpha1 = KeyCode.Alpha1, W = KeyCode.W, Space = KeyCode.Space;

	/// <summary>
	/// Begin empties the scene and its coroutines, but Time.time keeps counting, and the last
	/// test's held keys become the first frame's previous input.
	/// </summary>
	public GameTests () {
		Scenes.Begin();
		Play(0.02f, false);
	}

	static void Play (float seconds, bool mouse, params KeyCode[] keys) {
		// Frames are 0.02 s long, so 3.2 s rounds to 160 frames.
		for(int frame = 0; frame < Math.Round(seconds * 50); frame++)
			Engine.Frame(0.02f, keys, mouse);
	}

	static T Find<T> () where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// One frame after loading runs each new script's Start.
	/// </summary>
	static Lock[] Temple () {
		Engine.Load("Temple");
		Play(0.02f, false);
		return Find<LockWatcher>().locks;
	}

	// Holds the first n keys in chain order, one more every 3.2 s, with the mouse moving.
	static void OpenLocks (int n, params KeyCode[] extra) {
		// Step i holds keys 1 to i, so each lock is held together with all the locks before it;
		// OpenLocks(5) lasts 16 s.
		for(int i = 1; i <= n; i++)
			Play(3.2f, true, Scenes.lockKeys.Take(i).Concat(extra).ToArray());
	}

	[Fact]
	public void AnyKeyPlaysWelcomeOnceFadesAndLoadsTemple () {
		AudioSource[] sources = Find<Sounds>().GetComponents<AudioSource>();
		PressAnyKeyStuff press = Find<PressAnyKeyStuff>();
		Play(1, false, Space);
		Play(3.8f, false, W);
		Assert.Equal(1, sources[1].played.Count(c => c.name == "welcome"));
		Assert.InRange(press.whiteboard.color.r, 0.001f, 0.05f);
		Assert.InRange(sources[0].volume, 0.001f, 0.05f);
		Assert.Equal("Title", Engine.level);
		Play(0.3f, false);
		Assert.Equal("Temple", Engine.level);
		// Live searches only the current scene list, which Load rebuilt for the temple, so no
		// Sounds is found.
		Assert.Null(Find<Sounds>());
	}

	[Fact]
	public void AmbientRepeatsAndPlaysGoToTheEffectsSource () {
		Sounds sounds = Find<Sounds>();
		AudioSource[] sources = sounds.GetComponents<AudioSource>();
		Play(9.1f, false);
		Assert.Equal(2, sources[0].played.Count);
		sounds.PlayDoorFail();
		Assert.Equal(sounds.doorFail, sources[1].played.Single());
	}

	[Fact]
	public void TeaTimeResetRestartsAFadeBreakEndsALoopAndWaitIgnoresAdds () {
		AudioSource ambient = Find<Sounds>().GetComponent<AudioSource>();
		Sounds.g.Fade(0, 5);
		Play(1, false);
		Sounds.g.Fade(1, 5);
		Play(2, false);
		Assert.InRange(ambient.volume, 0.85f, 1);

		int calls = 0;
		bool after = false;
		// Break ends the loop on its first call, and the queue goes on to the Add after it.
		Sounds.g.tt("test").Loop(5, h => { calls++; h.Break(); }).Add(() => after = true);
		Play(0.1f, false);
		Assert.Equal(1, calls);
		Assert.True(after);

		bool added = false;
		// Add(1) starts the queue, so running is already true when Wait sets waiting, and the next
		// Add on this queue returns without queuing.
		Sounds.g.tt("wait").Add(1).Wait();
		Sounds.g.tt("wait").Add(() => added = true);
		Play(2, false);
		Assert.False(added);
	}

	[Fact]
	public void LocksOpenInAChainAndTheLastEnablesTheEnding () {
		Lock[] locks = Temple();
		// 2.9 s of Alpha1 leaves the first lock shut, and 0.2 s more opens it.
		Play(2.9f, true, Alpha1);
		Assert.False(locks[0].active);
		Play(0.2f, true, Alpha1);
		Assert.True(locks[0].animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.DoorIsOpen"));
		Assert.True(locks[0].active);
		OpenLocks(5);
		Assert.True(locks[4].active);
		Assert.True(locks[4].ending.active);
	}

	[Fact]
	public void ChainedLockNeedsTheOneBeforeAndStillMouseDrains () {
		Lock[] locks = Temple();
		Play(1, true, Alpha1, W);
		// W gains no time while the lock before it is inactive.
		Assert.Equal(0, locks[1].time);
		// Without mouse movement the held time drains, from about 1 down into 0.7–0.9 within 0.2
		// s.
		Play(0.2f, false, Alpha1);
		Assert.InRange(locks[0].time, 0.7f, 0.9f);
		OpenLocks(1);
		Play(1, true, Alpha1, W);
		Assert.InRange(locks[1].time, 0.9f, 1.1f);
		Play(0.2f, false, Alpha1, W);
		Assert.InRange(locks[1].time, 0.7f, 0.9f);
		// With Alpha1 released, lock 2's time is zero after a single frame even though W is held.
		Play(0.02f, true, W);
		Assert.Equal(0, locks[1].time);
	}

	[Fact]
	public void FillShowsTheLockTimeAndClearsOnRelease () {
		Lock[] locks = Temple();
		FillingBehavior fill = Find<FillingBehavior>();
		Play(1.6f, true, Alpha1);
		// 1.6 s of held time shows 3 of the 6 fill objects.
		Assert.Equal(3, fill.fillObjects.Count(o => o.activeSelf));
		Assert.True(fill.letra.activeSelf);
		Play(0.02f, true);
		Assert.Equal(0, fill.fillObjects.Count(o => o.activeSelf));
		Assert.False(fill.letra.activeSelf);
	}

	[Fact]
	public void StageCountsOnlyTheLeadingRunOfActiveLocks () {
		Lock[] locks = Temple();
		LockWatcher watcher = Find<LockWatcher>();
		OpenLocks(2);
		Assert.Equal(2, watcher.currentStage);
		// The watcher counts before the locks update, so it sees lock 1 cleared and lock 2 active.
		locks[0].active = false;
		Play(0.02f, true, Alpha1, W);
		Assert.Equal(0, watcher.currentStage);
	}

	[Fact]
	public void CameraStopsAtEachDoorGoesOnAndGoesBackOnALowerStage () {
		Lock[] locks = Temple();
		CameraPathAnimator path = Find<CameraPathAnimator>();
		// At 10% a second the camera would reach 10%, but it has stopped near 6%.
		Play(1, false);
		Assert.False(path.isPlaying);
		Assert.InRange(path.percentage, 0.05f, 0.07f);
		OpenLocks(1);
		Play(2.5f, true, Alpha1);
		Assert.False(path.isPlaying);
		Assert.InRange(path.percentage, 0.26f, 0.28f);
		// Forcing the ending active with only lock 1 open sets the camera moving at speed 50 and
		// clears the flag; a second later it is back near 6% at speed 10.
		locks[4].ending.active = true;
		Play(0.2f, true);
		Assert.True(path.isPlaying);
		Assert.Equal(50, path.pathSpeed);
		Assert.False(locks[4].ending.active);
		Play(1, true);
		Assert.Equal(10, path.pathSpeed);
		Assert.False(locks[0].openingDoor);
		Assert.InRange(path.percentage, 0.05f, 0.07f);
	}

	[Fact]
	public void SpaceWithTheMouseMovingAfterTheLastLockEndsTheGame () {
		Temple();
		Ending ending = Find<Ending>();
		OpenLocks(4, Space);
		Assert.False(ending.complete);
		Play(3.2f, true, Scenes.lockKeys);
		// Space without mouse movement does not complete the ending.
		Play(0.5f, false, Scenes.lockKeys.Append(Space).ToArray());
		Assert.False(ending.complete);
		Play(0.02f, true, Scenes.lockKeys.Append(Space).ToArray());
		Assert.True(ending.complete);
		Assert.False(ending.animator.activeSelf);
		Assert.True(ending.message.activeSelf);
	}

	[Fact]
	public void DoorOpensOnOAndClosesOnP () {
		Lock[] locks = Temple();
		// O and P act on every door at once.
		Play(0.04f, false, KeyCode.O);
		Assert.All(locks, l => Assert.Equal("DoorIsOpen", l.animator.state));
		Play(0.04f, false, KeyCode.P);
		Assert.All(locks, l => Assert.Equal("DoorIsClosed", l.animator.state));
	}

	[Fact]
	public void HudListsTheKeysHeldAndTheWinner () {
		Temple();
		UnityEngine.UI.Text text = Find<KeyPressBehavior>().text;
		Play(0.04f, true, Alpha1, W);
		Assert.Equal(" Ok True 1 W", text.text);
		Play(0.04f, true, Scenes.lockKeys.Append(Space).ToArray());
		Assert.Equal(" Winner ", text.text);
	}
}
