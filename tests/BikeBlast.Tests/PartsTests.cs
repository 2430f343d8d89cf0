// Achievements, prefab manager, object pool, rider animation, animation speed, build stamp, Awake setups.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// StandIn.Reset runs before LoadAll, so achievement progress is read back from the just-reset
	/// player data; the two AVGooglePlayInterface collections are then emptied, so later asserts
	/// see only what this test reports.
	/// </summary>
	static void Fresh()
	{
		StandIn.Reset();
		Achievements.LoadAll();
		AVGooglePlayInterface.Steps.Clear();
		AVGooglePlayInterface.Unlocked.Clear();
	}

	[Fact]
	public void Achievements_ProgressByTypeExactAndIndex_ResetSaveLoadAndReport()
	{
		Fresh();
		// The array is read once and its elements are still checked after LoadAll further down, so
		// LoadAll must update these same instances rather than hand out new ones.
		Achievements[] a = Achievements.AchievementsArray;
		Achievements.AddProgressToAchievements(AchievementType.Crash, 1f); // [12] Crash Test Dummy, incremental 100 steps
		Assert.Equal(1f, a[12].Progress);
		Assert.Equal(1, AVGooglePlayInterface.Steps["CgkIh7O04PIPEAIQDg"]);
		// Exact progress sets a value instead of adding one: index 9 becomes 434 and unlocks,
		// index 8 is expected to stay at 0, and index 9's progress is stored under "Achiev" plus
		// its name.
		Achievements.AddExactProgressToAchievements(AchievementType.CollectExactCoins, 434f);
		Assert.Equal(434f, a[9].Progress); // Best Since Day One: completed, unlocked, saved
		Assert.Equal(0f, a[8].Progress);
		Assert.Equal(new[] { "CgkIh7O04PIPEAIQCQ" }, AVGooglePlayInterface.Unlocked);
		Assert.Equal(434, PlayerData.GetIntSecure("AchievBest Since Day One"));
		Achievements.AddProgressToSpecificAchievements(0, 500f); // Point Horde: one run, goal 100000
		Assert.Equal(500f, a[0].Progress);
		Assert.DoesNotContain("CgkIh7O04PIPEAIQAA", AVGooglePlayInterface.Unlocked);
		// Only one-run achievements are zeroed: index 0 drops from 500 to 0, while index 9 keeps
		// 434 and index 12 keeps 1.
		Achievements.ResetOneRunAchievements();
		Assert.Equal(new[] { 0f, 434f, 1f }, new[] { a[0].Progress, a[9].Progress, a[12].Progress });
		Achievements.AddProgressToAchievements(AchievementType.RankUp, 2f); // rank-up steps count one ahead
		Assert.Equal(3, AVGooglePlayInterface.Steps["CgkIh7O04PIPEAIQGw"]);

		// After the save, 5 more crash progress is added without saving; LoadAll discards it and
		// brings index 12 back to the saved 1.
		Achievements.SaveAll();
		Achievements.AddProgressToAchievements(AchievementType.Crash, 5f);
		Achievements.LoadAll();
		Assert.Equal(1f, a[12].Progress);
		Assert.Equal(434f, a[9].Progress);
		AVGooglePlayInterface.Unlocked.Clear();
		// Only completed achievements are reported again: index 9 (434, completed) is unlocked
		// once more, and index 0 (500 of 100000) is not.
		Achievements.MakeSureCompleteOnServer();
		Assert.Contains("CgkIh7O04PIPEAIQCQ", AVGooglePlayInterface.Unlocked);
		Assert.DoesNotContain("CgkIh7O04PIPEAIQAA", AVGooglePlayInterface.Unlocked);
	}

	[Fact]
	public void CharaceBikeManager_GetLoadUnloadCostumesAndMissingPrefab()
	{
		BikeBlastScene.Build("http://127.0.0.1:1", "player1", null);
		BMXCharaceBikeManager m = BMXCharaceBikeManager.Instance;
		// An unknown character id such as 99 gives a costume count of 0 and a null character
		// instead of throwing.
		Assert.Equal(new[] { 2, 1, 2, 0 }, new[] { m.GetCharacterCostumeCount(0), m.GetCharacterCostumeCount(1), m.GetCharacterCostumeCount(3), m.GetCharacterCostumeCount(99) });
		Assert.Null(m.GetCharacter(99, 0));
		// Assets start unloaded; Load fills ObjectData, and DestroyAll unloads every asset handed
		// out by the manager, bikes and gliders included.
		BMXCharacterAssetData dino = m.GetCharacter(0, 1), bike = m.GetBike(5, 0), glider = m.GetGlider(6, 0);
		dino.Load();
		bike.Load();
		glider.Load();
		Assert.Equal("MaxCostume1", dino.ObjectData.name);
		Assert.True(bike.IsLoaded() && glider.IsLoaded());
		m.DestroyAll();
		Assert.False(dino.IsLoaded() || bike.IsLoaded() || glider.IsLoaded());

		BMXCharacterAssetData missing = new BMXCharacterAssetData { Path = "Characters/Nobody" };
		// Earlier records are drained here, so the assert below sees only the lines written by
		// this Load.
		StandIn.TakeHappened();
		// Loading a path that has no resource leaves the asset unloaded and writes an "error: "
		// line that names the path.
		missing.Load();
		Assert.False(missing.IsLoaded());
		Assert.Contains(StandIn.TakeHappened(), l => l.StartsWith("error: ") && l.Contains("Characters/Nobody"));
	}

	[Fact]
	public void PoolingManager_CreateReusesIdleOrMakesOne_RecycleRandomNuke()
	{
		StandIn.Reset();
		GameObject pool = new GameObject("Pool");
		// Pooled copies are parented under the object that holds the PoolingManager, as the parent
		// assert below checks.
		pool.AddComponent<PoolingManager>();
		GameObject coin = new GameObject("Coin"), gem = new GameObject("Gem"), loose = new GameObject("Loose");
		// With no idle copy, each Create makes a new instance and never returns the prefab itself,
		// so a and b are two distinct active copies.
		AVManagedGameObject a = PoolingManager.Create(coin, new Vector3(1f, 2f, 3f));
		AVManagedGameObject b = PoolingManager.Create(coin);
		Assert.NotSame(a.gameObject, b.gameObject);
		Assert.True(a.activeInScene && a.gameObject.activeSelf && a.gameObject != coin);
		Assert.Equal(new Vector3(1f, 2f, 3f), a.transform.position);
		Assert.Same(pool.transform, a.transform.parent);
		// GetIsOneInPool is true only while an idle copy exists; both copies are active here, so
		// it is false.
		Assert.False(PoolingManager.GetIsOneInPool(coin));
		// Recycle deactivates the copy and marks it idle, so the next Create for the same prefab
		// hands back that same instance.
		PoolingManager.Recycle(a);
		Assert.False(a.activeInScene || a.gameObject.activeSelf);
		Assert.True(PoolingManager.GetIsOneInPool(coin));
		Assert.Same(a, PoolingManager.Create(coin));
		// CreateRandom draws from the given array; with one element the result must come from gem,
		// and its prefab field records that source.
		Assert.Same(gem, PoolingManager.CreateRandom(new[] { gem }).prefab);
		PoolingManager.Recycle(b.gameObject); // an instance goes back to its own pool entry
		StandIn.Frame(0.1f);
		Assert.Same(b, PoolingManager.Create(coin));

		// loose never came from the pool, yet _NUKE destroys it along with every pooled copy;
		// after a frame the destroyed objects compare equal to null.
		PoolingManager.Recycle(loose);
		PoolingManager._NUKE();
		StandIn.Frame(0.1f);
		Assert.True(loose == null && a.gameObject == null && b.gameObject == null);
		// The pool entries are emptied too, so the next Create makes a new instance rather than
		// returning a.
		Assert.False(PoolingManager.GetIsOneInPool(coin));
		Assert.NotSame(a, PoolingManager.Create(coin));
	}

	static void StartRun()
	{
		BikeBlastScene.Build("http://127.0.0.1:1", "player1", null);
		BikeBlastScene.Step(0.05f);
		// StartNewGame is called only after one 0.05 s step of the freshly built scene.
		csGranRun.Instance.StartNewGame();
	}

	// A rider, bike, glider and rocket, and the PlayerAnimation over them handed to the run's GamePlayer as csGranRun hands its own.
	static PlayerAnimation RideInARun(out Animation rider, out Animation bike, out GameObject glider, out GameObject rocket)
	{
		StartRun();
		GameObject[] parts = new[] { "Rider", "Bike", "Glider", "Rocket" }.Select(n => new GameObject(n)).ToArray();
		foreach (GameObject part in parts)
			part.AddComponent<Animation>();
		rider = parts[0].GetComponent<Animation>();
		bike = parts[1].GetComponent<Animation>();
		glider = parts[2];
		rocket = parts[3];
		// The glider and rocket start inactive, so the later asserts show that OpenGlider and
		// StartDeathRocket switch them on.
		glider.SetActive(false);
		rocket.SetActive(false);
		// The particle system sits on the rider object; the grinding check reads the sparks back
		// from there.
		PlayerAnimation anim = new PlayerAnimation(parts[0], parts[1], glider, rocket, parts[0].AddComponent<ParticleSystem>());
		((GamePlayer)UnityEngine.Object.FindObjectOfType(typeof(GamePlayer))).StartRun(anim);
		return anim;
	}

	[Fact]
	public void PlayerAnimation_SteeringJumpSlideAndHelmetHitInARun()
	{
		StartRun();
		Animation rider = ((ParticleSystem)UnityEngine.Object.FindObjectOfType(typeof(ParticleSystem))).GetComponent<Animation>(); // the rider wears the grinding sparks
		BikeBlastScene.Step(0.1f);
		// A new run opens with the "Start" clip before any input is given.
		Assert.True(rider.IsPlaying("Start"));
		StandIn.PressKey(KeyCode.LeftArrow);
		BikeBlastScene.Step(0.05f);
		Assert.True(rider.IsPlaying("MoveLeft"));
		StandIn.PressKey(KeyCode.UpArrow);
		BikeBlastScene.Step(0.05f);
		Assert.Contains(new[] { "Jump", "Sumersault", "JumpSpin" }, rider.IsPlaying);
		BikeBlastScene.Step(1.1f); // the trick ends in the air: the drop plays
		Assert.True(rider.IsPlaying("JumpDrop"));
		BikeBlastScene.Step(0.4f); // lands
		Assert.True(rider.IsPlaying("JumpLand"));
		BikeBlastScene.Step(1f); // rides on
		Assert.True(rider.IsPlaying("Ride"));
		StandIn.PressKey(KeyCode.DownArrow);
		BikeBlastScene.Step(0.05f);
		Assert.True(rider.IsPlaying("DuckSlide"));
		BikeBlastScene.Step(1.1f);
		Assert.True(rider.IsPlaying("Ride"));

		// With one helmet, the first duck hit plays HelmetHit and uses it up, and the second hit
		// plays the normal HitDuck clip.
		GameData.HelmetQuantity = 1;
		BikeBlastScene.Hit("HIT_DUCK"); // the helmet takes the hit
		Assert.True(rider.IsPlaying("HelmetHit"));
		Assert.Equal(0, PlayerData.Helmet);
		BikeBlastScene.Hit("HIT_DUCK");
		Assert.True(rider.IsPlaying("HitDuck"));
	}

	[Fact]
	public void PlayerAnimation_StumbleRampLandingTricksDeathsAndSlowMotion()
	{
		Animation rider, bike;
		GameObject glider, rocket;
		PlayerAnimation anim = RideInARun(out rider, out bike, out glider, out rocket);
		// Stumble(true) plays Stumble in the STUMBLE_LEFT state; 1.1 s later the state is back to
		// RUNNING.
		anim.Stumble(true);
		Assert.True(rider.IsPlaying("Stumble"));
		Assert.Equal(PlayerAnimation.AnimationState.STUMBLE_LEFT, anim.m_playerAnimationState);
		BikeBlastScene.Step(1.1f);
		Assert.Equal(PlayerAnimation.AnimationState.RUNNING, anim.m_playerAnimationState);
		anim.RampJump();
		Assert.True(rider.IsPlaying("RampTrick1") && anim.m_playerAnimationState == PlayerAnimation.AnimationState.RAMP_JUMP);
		anim.JumpDrop(0f, false, 1f); // no drop during the ramp trick
		Assert.False(rider.IsPlaying("JumpDrop"));
		BikeBlastScene.Step(1.1f);
		anim.JumpDrop(0f, false, 1f);
		Assert.True(rider.IsPlaying("JumpDrop") && anim.m_playerAnimationState == PlayerAnimation.AnimationState.FALLING);
		anim.JumpLand();
		Assert.True(rider.IsPlaying("JumpLand") && anim.m_playerAnimationState == PlayerAnimation.AnimationState.RUNNING);

		// Jump(true) plays the Jetpack clip instead of one of the three trick clips.
		anim.Jump(true);
		Assert.True(rider.IsPlaying("Jetpack"));
		var tricks = new HashSet<string>();
		// Forty plain jumps must produce all three tricks; if each trick were equally likely,
		// missing one would have a chance of about 3 × (2/3)^40, roughly 3 in 10 million.
		for (int i = 0; i < 40; i++)
		{
			anim.Jump(false);
			tricks.Add(new[] { "Jump", "Sumersault", "JumpSpin" }.First(rider.IsPlaying));
		}
		Assert.Equal(3, tricks.Count);

		// Each entry holds the obstacle animation type, the clip expected on both rider and bike,
		// and the state left afterwards: DEFAULT falls back to HitLarge, and HIT_BANANA and SWIM
		// play Slide and Swim while still leaving HIT_MOVING.
		var deaths = new[] { ("DEFAULT", "HitLarge", "HIT_LARGE"), ("HIT_LARGE", "HitLarge", "HIT_LARGE"), ("HIT_JUMP", "HitJump", "HIT_JUMP"),
			("HIT_MOVING", "HitMoving", "HIT_MOVING"), ("HIT_BANANA", "Slide", "HIT_MOVING"), ("SWIM", "Swim", "HIT_MOVING") };
		// Records are drained so that only the sounds of the six deaths are counted below.
		StandIn.TakeHappened();
		foreach (var d in deaths)
		{
			anim.PlayDeathAnim((AGObstacleDefinition.AnimationType)Enum.Parse(typeof(AGObstacleDefinition.AnimationType), d.Item1));
			Assert.True(rider.IsPlaying(d.Item2) && bike.IsPlaying(d.Item2), d.Item1);
			Assert.Equal(d.Item3, anim.m_playerAnimationState.ToString());
		}
		List<string> sounds = StandIn.TakeHappened().Where(l => l.StartsWith("sound: ")).ToList();
		Assert.Equal(2, sounds.Count); // car skid, water splash
		Assert.Contains(sounds, s => s.Contains("WaterSplash"));

		anim.UpdateAnimationSpeeds(0.5f); // slow motion slows tricks and slides, not the ride
		// Jump and Jetpack follow the multiplier at 0.5, DuckSlide runs at 0.7 × 0.5 = 0.35, and
		// Ride stays at 1.
		Assert.Equal(new[] { 0.5f, 0.5f, 0.35f, 1f }, new[] { rider["Jump"].speed, rider["Jetpack"].speed, rider["DuckSlide"].speed, rider["Ride"].speed });
		anim.UpdateAnimationSpeeds(1f);
		// At multiplier 1 the tricks run at 1 and DuckSlide at its base speed of 0.7.
		Assert.Equal(new[] { 1f, 0.7f }, new[] { rider["JumpSpin"].speed, rider["DuckSlide"].speed });
	}

	[Fact]
	public void PlayerAnimation_GliderHelicopterDeathRocketAndGrinding()
	{
		Animation rider, bike;
		GameObject glider, rocket;
		PlayerAnimation anim = RideInARun(out rider, out bike, out glider, out rocket);
		BikeBlastScene.Step(0.1f);
		// OpenGlider activates the glider, plays Open on it and MegaRampLaunch on the rider, and
		// puts the state in FLYING.
		anim.OpenGlider();
		Assert.True(glider.activeSelf && glider.GetComponent<Animation>().IsPlaying("Open") && rider.IsPlaying("MegaRampLaunch"));
		Assert.Equal(PlayerAnimation.AnimationState.FLYING, anim.m_playerAnimationState);
		anim.StopGlide();
		Assert.True(glider.GetComponent<Animation>().IsPlaying("Close") && rider.IsPlaying("MegaRampFly2Drop"));
		Assert.Equal(PlayerAnimation.AnimationState.FALLING, anim.m_playerAnimationState);
		BikeBlastScene.Step(1.1f);
		Assert.False(glider.activeSelf); // folded away once closed

		// The helicopter starts in HELICOPTER_START with the Chopper clip; after
		// ContinueHelicopter and 1.1 s it loops Chopper_Idle, and StopHelicopter returns the state
		// to RUNNING.
		anim.StartHelicopter();
		Assert.True(rider.IsPlaying("Chopper") && anim.m_playerAnimationState == PlayerAnimation.AnimationState.HELICOPTER_START);
		anim.CheckRightAnimationPlaying(false, PlayerState.BoostHelicopter);
		anim.Slide(); // nothing but the chopper while boosting
		Assert.False(rider.IsPlaying("DuckSlide"));
		anim.ContinueHelicopter();
		BikeBlastScene.Step(1.1f);
		Assert.True(rider.IsPlaying("Chopper_Idle"));
		anim.StopHelicopter();
		Assert.Equal(PlayerAnimation.AnimationState.RUNNING, anim.m_playerAnimationState);

		// The death rocket activates the rocket object and plays the same clip names on the rocket
		// and the rider; CheckSlide must not fall back to Ride while it lasts.
		anim.StartDeathRocket();
		Assert.True(rocket.activeSelf && rocket.GetComponent<Animation>().IsPlaying("DeathRocketStart") && rider.IsPlaying("DeathRocketStart"));
		anim.CheckSlide();
		Assert.False(rider.IsPlaying("Ride"));
		StandIn.Frame(1.1f);
		// Once the start clip has run, a true DeathRocket check moves both rider and rocket to
		// DeathRocketRide.
		anim.CheckRightAnimationPlaying(true, PlayerState.DeathRocket);
		Assert.True(rider.IsPlaying("DeathRocketRide") && rocket.GetComponent<Animation>().IsPlaying("DeathRocketRide"));
		anim.StopDeathRocket();
		Assert.True(rider.IsPlaying("DeathRocketEnd") && rocket.GetComponent<Animation>().IsPlaying("DeathRocketEnd"));

		// StopHelicopter, which left the state RUNNING above, comes before the grinding checks.
		anim.StopHelicopter();
		// Entering Grinding starts the rider's sparks and GrindRearStart and sets GRINDING;
		// leaving it stops the sparks.
		anim.CheckRightAnimationPlaying(true, PlayerState.Grinding);
		ParticleSystem sparks = rider.GetComponent<ParticleSystem>();
		Assert.True(sparks.isPlaying && rider.IsPlaying("GrindRearStart"));
		Assert.Equal(PlayerAnimation.AnimationState.GRINDING, anim.m_playerAnimationState);
		anim.CheckRightAnimationPlaying(false, PlayerState.Grinding);
		Assert.False(sparks.isPlaying);
	}

	[Fact]
	public void AnimationSpeedController_PauseResumeSlowMoAndTutorialSpeed()
	{
		StandIn.Reset();
		// The pause list is static, so it is cleared to drop animations registered by earlier
		// tests.
		AnimationSpeedController.AnimationPauseList.Clear();
		new GameObject("Speeds").AddComponent<AnimationSpeedController>();
		Animation[] anims = new Animation[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject go = new GameObject("Animated" + i);
			anims[i] = go.AddComponent<Animation>();
			anims[i].Play("Ride");
			// Each AnimationSpeed component registers its object's Animation with the controller;
			// a disabled object is taken off the list again, as checked at the end.
			go.AddComponent<AnimationSpeed>();
		}
		Func<float[]> speeds = () => anims.Select(a => a["Ride"].speed).ToArray();
		try
		{
			GameData.GameState = GameState.Pause;
			StandIn.Frame(0.03f);
			Assert.Equal(new[] { 0f, 0f }, speeds());
			GameData.GameState = GameState.Playing;
			GameData.UpdateTimeMultiplier = 0.5f;
			StandIn.Frame(0.03f);
			Assert.Equal(new[] { 0.5f, 0.5f }, speeds()); // resumed at the current speed
			GameData.UpdateTimeMultiplier = 0.25f;
			StandIn.Frame(0.03f);
			Assert.Equal(new[] { 0.25f, 0.25f }, speeds());
			// A tutorial speed other than 1 replaces the multiplier rather than scaling it: 0.7,
			// not 0.25 × 0.7 = 0.175.
			GameData.TutorialSpeed = 0.7f;
			StandIn.Frame(0.03f);
			Assert.Equal(new[] { 0.7f, 0.7f }, speeds());
			GameData.TutorialSpeed = 1f;
			StandIn.Frame(0.03f);
			Assert.Equal(new[] { 0.25f, 0.25f }, speeds());
			anims[1].gameObject.SetActive(false); // unregistered while disabled
			GameData.GameState = GameState.Pause;
			StandIn.Frame(0.03f);
			Assert.Equal(new[] { 0f, 0.25f }, speeds());
		}
		finally
		{
			// These GameData values are static, so they are restored even if an assert fails,
			// keeping other tests unaffected.
			GameData.GameState = GameState.MainMenu;
			GameData.UpdateTimeMultiplier = GameData.TutorialSpeed = 1f;
		}
	}

	[Fact]
	public void CompileTimeChecker_RewritesTheStampInTheProjectFolder()
	{
		string old = Directory.GetCurrentDirectory();
		// A fresh temporary folder holds a copy of the project path that CompileTimeChecker writes
		// to.
		string dir = Path.Combine(Path.GetTempPath(), "bbstamp" + Guid.NewGuid().ToString("N"));
		string file = Path.Combine(dir, "Assets", "Scripts", "Config", "CurrentCompileTime.cs");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		// The file starts with "stale" so the asserts can tell that it was rewritten.
		File.WriteAllText(file, "stale");
		try
		{
			// The stamp path is resolved against the current directory, which is process-wide, so
			// it is switched here and always restored in finally.
			Directory.SetCurrentDirectory(dir);
			new CompileTimeChecker();
		}
		finally
		{
			Directory.SetCurrentDirectory(old);
		}
		string code = File.ReadAllText(file);
		Directory.Delete(dir, true);
		Assert.Contains("public static class CurrentCompileTime", code);
		Assert.Contains("public static readonly string Time = \"", code);
		// The written time differs from the compiled-in CurrentCompileTime.Time, so a new stamp
		// was produced.
		Assert.DoesNotContain(CurrentCompileTime.Time, code);
	}

	[Fact]
	public void Awake_SetsTheSceneResolutionAndAPooledCopysOwnRenderers()
	{
		BikeBlastScene.Build("http://127.0.0.1:1", "player1", null);
		Assert.Equal(1133, ((UIRoot)UnityEngine.Object.FindObjectOfType(typeof(UIRoot))).manualHeight);

		GameObject prefab = new GameObject("Pickup"), part = new GameObject("Part");
		// The prefab is inactive so its own PooledObject Awake does not run; only the activated
		// copy made by the pool wakes.
		prefab.SetActive(false); // a prefab is not woken; its copy is
		part.transform.parent = prefab.transform;
		prefab.AddComponent<MeshRenderer>();
		part.AddComponent<MeshRenderer>();
		prefab.AddComponent<PooledObject>();
		GameObject made = PoolingManager.Create(prefab).gameObject;
		// Awake on the copy collects the renderers on itself and its children: the root and Part
		// give 2.
		Assert.Equal(made.GetComponentsInChildren<MeshRenderer>(), made.GetComponent<PooledObject>().Renderers);
		Assert.Equal(2, made.GetComponent<PooledObject>().Renderers.Length);
	}
}
