// Jobs 17-22, 26, 27: achievements, bike catalogue, prefab manager, object pool, rider animation, animation speed, build stamp, Awake setups.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PartsTests
{
	static void Fresh()
	{
		StandIn.Reset();
		Achievements.LoadAll();
		AVGooglePlayInterface.Steps.Clear();
		AVGooglePlayInterface.Unlocked.Clear();
	}

	static T Private<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	[Fact]
	public void Achievements_ProgressByTypeExactAndIndex_ResetSaveLoadAndReport()
	{
		Fresh();
		Achievements[] a = Achievements.AchievementsArray;
		Achievements.AddProgressToAchievements(AchievementType.Crash, 1f); // [12] Crash Test Dummy, incremental 100 steps
		Assert.Equal(1f, a[12].Progress);
		Assert.Equal(1, AVGooglePlayInterface.Steps["CgkIh7O04PIPEAIQDg"]);
		Achievements.AddExactProgressToAchievements(AchievementType.CollectExactCoins, 434f);
		Assert.Equal(434f, a[9].Progress); // Best Since Day One: completed, unlocked, saved
		Assert.Equal(0f, a[8].Progress);
		Assert.Equal(new[] { "CgkIh7O04PIPEAIQCQ" }, AVGooglePlayInterface.Unlocked);
		Assert.Equal(434, PlayerData.GetIntSecure("AchievBest Since Day One"));
		Achievements.AddProgressToSpecificAchievements(0, 500f); // Point Horde: one run, goal 100000
		Assert.Equal(500f, a[0].Progress);
		Assert.DoesNotContain("CgkIh7O04PIPEAIQAA", AVGooglePlayInterface.Unlocked);
		Achievements.ResetOneRunAchievements();
		Assert.Equal(new[] { 0f, 434f, 1f }, new[] { a[0].Progress, a[9].Progress, a[12].Progress });
		Achievements.AddProgressToAchievements(AchievementType.RankUp, 2f); // rank-up steps count one ahead
		Assert.Equal(3, AVGooglePlayInterface.Steps["CgkIh7O04PIPEAIQGw"]);

		Achievements.SaveAll();
		Achievements.AddProgressToAchievements(AchievementType.Crash, 5f);
		Achievements.LoadAll();
		Assert.Equal(1f, a[12].Progress);
		Assert.Equal(434f, a[9].Progress);
		AVGooglePlayInterface.Unlocked.Clear();
		Achievements.MakeSureCompleteOnServer();
		Assert.Contains("CgkIh7O04PIPEAIQCQ", AVGooglePlayInterface.Unlocked);
		Assert.DoesNotContain("CgkIh7O04PIPEAIQAA", AVGooglePlayInterface.Unlocked);
	}

	[Fact]
	public void BikeData_LookupsOrderUnlockSelectShowAndScrambledSave()
	{
		Fresh();
		Assert.Same(BikeData.DaredevilBike, BikeData.GetDataForID(5));
		Assert.Same(BikeData.DaredevilBike, BikeData.GetDataForType(5));
		Assert.Null(BikeData.GetDataForID(99));
		Assert.Throws<Exception>(() => BikeData.GetDataForType(99));
		Assert.Same(BikeData.NinjaBike, BikeData.GetDataForName("Storm"));
		Assert.Null(BikeData.GetDataForName("Nope"));
		Assert.Equal(new[] { 150000, -1 }, new[] { BikeData.GetPriceForType(4), BikeData.GetPriceForType(99) });
		BikeData.SamBike.IsSpecial = true;
		Assert.True(BikeData.GetIsSpecialCostume(8));
		BikeData.SamBike.IsSpecial = false;
		Assert.False(BikeData.GetIsSpecialCostume(8));
		Assert.Equal(new[] { "Old Red", "Envy", "Low Low", "Trax", "Wild", "Daredevil", "Storm", "Bolt" }, BikeData.GetOrderedCharacters().Select(b => b.Name));

		BikeData.NinjaBike.SetAsSelected(); // locked: not selected
		Assert.Equal(0, PlayerData.BikeSelected);
		BikeData.NinjaBike.UnlockAndSelect();
		Assert.True(BikeData.NinjaBike.IsUnlocked && BikeData.NinjaBike.IsEquipped);
		Assert.Equal(3, PlayerData.BikeSelected);
		Assert.NotEqual("1", PlayerPrefs.GetString("BikeNinjaUnlocked"));
		PlayerPrefs.SetInt("BikeSamUnlock", 1); // a hand-edited unlock does not count
		PlayerPrefs.SetString("BikeCoreyUnlocked", PlayerPrefs.GetString("BikeNinjaUnlocked"));
		Assert.False(BikeData.SamBike.IsUnlocked || BikeData.CoreyBike.IsUnlocked);

		BikeData.NinjaBike.GameObjectData = new GameObject("NinjaBikeModel");
		BikeData.NinjaBike.HideGameObject();
		Assert.False(BikeData.NinjaBike.GameObjectData.activeSelf);
		BikeData.NinjaBike.ShowGameObject();
		Assert.True(BikeData.NinjaBike.GameObjectData.activeSelf);
		BikeData.NinjaBike.GameObjectData = null;
		BikeData.NinjaBike.ShowGameObject();
	}

	[Fact]
	public void CharaceBikeManager_GetLoadUnloadCostumesAndMissingPrefab()
	{
		BikeBlastScene.Build("http://127.0.0.1:1", "player1", null);
		BMXCharaceBikeManager m = BMXCharaceBikeManager.Instance;
		Assert.Equal(new[] { 2, 1, 2, 0 }, new[] { m.GetCharacterCostumeCount(0), m.GetCharacterCostumeCount(1), m.GetCharacterCostumeCount(3), m.GetCharacterCostumeCount(99) });
		Assert.Null(m.GetCharacter(99, 0));
		BMXCharacterAssetData dino = m.GetCharacter(0, 1), bike = m.GetBike(5, 0), glider = m.GetGlider(6, 0);
		Assert.Equal("Gliders/Handglider_Hipster", glider.Path);
		StandIn.TakeHappened();
		Assert.Null(dino.ObjectData);
		Assert.Contains(StandIn.TakeHappened(), l => l.StartsWith("error: ") && l.Contains("Characters/MaxCostume1"));
		dino.Load();
		bike.Load();
		glider.Load();
		Assert.Equal("MaxCostume1", dino.ObjectData.name);
		Assert.True(bike.IsLoaded() && glider.IsLoaded());
		m.DestroyAll();
		Assert.False(dino.IsLoaded() || bike.IsLoaded() || glider.IsLoaded());

		BMXCharacterAssetData missing = new BMXCharacterAssetData { Path = "Characters/Nobody" };
		StandIn.TakeHappened();
		missing.Load();
		Assert.False(missing.IsLoaded());
		Assert.Contains(StandIn.TakeHappened(), l => l.StartsWith("error: ") && l.Contains("Characters/Nobody"));
	}

	[Fact]
	public void PoolingManager_CreateReusesIdleOrMakesOne_RecycleRandomNuke()
	{
		StandIn.Reset();
		GameObject pool = new GameObject("Pool");
		pool.AddComponent<PoolingManager>();
		GameObject coin = new GameObject("Coin"), gem = new GameObject("Gem"), loose = new GameObject("Loose");
		AVManagedGameObject a = PoolingManager.Create(coin, new Vector3(1f, 2f, 3f));
		AVManagedGameObject b = PoolingManager.Create(coin);
		Assert.NotSame(a.gameObject, b.gameObject);
		Assert.True(a.activeInScene && a.gameObject.activeSelf && a.gameObject != coin);
		Assert.Equal(new Vector3(1f, 2f, 3f), a.transform.position);
		Assert.Same(pool.transform, a.transform.parent);
		Assert.False(PoolingManager.GetIsOneInPool(coin));
		PoolingManager.Recycle(a);
		Assert.False(a.activeInScene || a.gameObject.activeSelf);
		Assert.True(PoolingManager.GetIsOneInPool(coin));
		Assert.Same(a, PoolingManager.Create(coin));
		Assert.Same(gem, PoolingManager.CreateRandom(new[] { gem }).prefab);

		PoolingManager.Recycle(loose);
		PoolingManager._NUKE();
		StandIn.Frame(0.1f);
		Assert.True(loose == null && a.gameObject == null && b.gameObject == null);
		Assert.False(PoolingManager.GetIsOneInPool(coin));
		Assert.NotSame(a, PoolingManager.Create(coin));
	}

	// The rider csGranRun makes for a run, its animation driver, and the bike, glider and rocket beside it.
	static PlayerAnimation StartRun(out Animation rider, out Animation bike, out GameObject glider, out GameObject rocket)
	{
		BikeBlastScene.Build("http://127.0.0.1:1", "player1", null);
		BikeBlastScene.Step(0.05f);
		csGranRun.Instance.StartNewGame();
		rider = Private<GameObject>(csGranRun.Instance, "m_Rider").GetComponent<Animation>();
		bike = Private<GameObject>(csGranRun.Instance, "m_Bike").GetComponent<Animation>();
		glider = Private<GameObject>(csGranRun.Instance, "m_Glider");
		rocket = Private<GameObject>(csGranRun.Instance, "m_Rocket");
		return Private<PlayerAnimation>(csGranRun.Instance, "m_PlayerAnimation");
	}

	[Fact]
	public void PlayerAnimation_SteeringJumpsAndSlideInARun()
	{
		Animation rider, bike;
		GameObject glider, rocket;
		PlayerAnimation anim = StartRun(out rider, out bike, out glider, out rocket);
		BikeBlastScene.Step(0.1f);
		Assert.True(rider.IsPlaying("Start") && bike.IsPlaying("Start"));
		StandIn.PressKey(KeyCode.LeftArrow);
		BikeBlastScene.Step(0.05f);
		Assert.True(rider.IsPlaying("MoveLeft") && bike.IsPlaying("MoveLeft"));
		StandIn.PressKey(KeyCode.UpArrow);
		BikeBlastScene.Step(0.05f);
		Assert.Equal(PlayerAnimation.AnimationState.JUMPING, anim.m_playerAnimationState);
		Assert.Contains(new[] { "Jump", "Sumersault", "JumpSpin" }, rider.IsPlaying);
		BikeBlastScene.Step(1.1f); // the trick ends in the air: the drop plays
		Assert.True(rider.IsPlaying("JumpDrop"));
		BikeBlastScene.Step(0.4f); // lands
		Assert.Equal(PlayerAnimation.AnimationState.RUNNING, anim.m_playerAnimationState);
		Assert.True(rider.IsPlaying("JumpLand"));
		BikeBlastScene.Step(1f); // rides on
		Assert.True(rider.IsPlaying("Ride"));
		StandIn.PressKey(KeyCode.DownArrow);
		BikeBlastScene.Step(0.05f);
		Assert.Equal(PlayerAnimation.AnimationState.SLIDING, anim.m_playerAnimationState);
		Assert.True(rider.IsPlaying("DuckSlide"));
		BikeBlastScene.Step(1.1f);
		Assert.Equal(PlayerAnimation.AnimationState.RUNNING, anim.m_playerAnimationState);

		anim.Jump(true);
		Assert.True(rider.IsPlaying("Jetpack"));
		var tricks = new HashSet<string>();
		for (int i = 0; i < 40; i++)
		{
			anim.Jump(false);
			tricks.Add(new[] { "Jump", "Sumersault", "JumpSpin" }.First(rider.IsPlaying));
		}
		Assert.Equal(3, tricks.Count);
		anim.UpdateAnimationSpeeds(0.5f); // slow motion slows tricks and slides, not the ride
		Assert.Equal(new[] { 0.5f, 0.5f, 0.35f, 1f }, new[] { rider["Jump"].speed, rider["Jetpack"].speed, rider["DuckSlide"].speed, rider["Ride"].speed });
		anim.UpdateAnimationSpeeds(2f);
		Assert.Equal(new[] { 1f, 0.7f }, new[] { rider["JumpSpin"].speed, rider["DuckSlide"].speed });
	}

	[Fact]
	public void PlayerAnimation_StumbleHelmetRampLandingAndDeaths()
	{
		Animation rider, bike;
		GameObject glider, rocket;
		PlayerAnimation anim = StartRun(out rider, out bike, out glider, out rocket);
		anim.Stumble(true);
		Assert.True(rider.IsPlaying("Stumble"));
		Assert.Equal(PlayerAnimation.AnimationState.STUMBLE_RIGHT, anim.m_playerAnimationState);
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

		GameData.HelmetQuantity = 1;
		BikeBlastScene.Hit("HIT_DUCK"); // the helmet takes the hit
		Assert.True(rider.IsPlaying("HelmetHit") && anim.m_playerAnimationState == PlayerAnimation.AnimationState.HELMET_HIT);
		Assert.Equal(0, PlayerData.Helmet);
		BikeBlastScene.Hit("HIT_DUCK");
		Assert.True(rider.IsPlaying("HitDuck") && anim.m_playerAnimationState == PlayerAnimation.AnimationState.HIT_DUCK);

		var deaths = new[] { ("DEFAULT", "HitLarge", "HIT_LARGE"), ("HIT_LARGE", "HitLarge", "HIT_LARGE"), ("HIT_JUMP", "HitJump", "HIT_JUMP"),
			("HIT_MOVING", "HitMoving", "HIT_MOVING"), ("HIT_BANANA", "Slide", "HIT_MOVING"), ("SWIM", "Swim", "HIT_MOVING") };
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
	}

	[Fact]
	public void PlayerAnimation_GliderHelicopterDeathRocketAndGrinding()
	{
		Animation rider, bike;
		GameObject glider, rocket;
		PlayerAnimation anim = StartRun(out rider, out bike, out glider, out rocket);
		BikeBlastScene.Step(0.1f);
		anim.OpenGlider();
		Assert.True(glider.activeSelf && glider.GetComponent<Animation>().IsPlaying("Open") && rider.IsPlaying("MegaRampLaunch"));
		Assert.Equal(PlayerAnimation.AnimationState.FLYING, anim.m_playerAnimationState);
		anim.StopGlide();
		Assert.True(glider.GetComponent<Animation>().IsPlaying("Close") && rider.IsPlaying("MegaRampFly2Drop"));
		Assert.Equal(PlayerAnimation.AnimationState.FALLING, anim.m_playerAnimationState);
		BikeBlastScene.Step(1.1f);
		Assert.False(glider.activeSelf); // folded away once closed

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

		anim.StartDeathRocket();
		Assert.True(rocket.activeSelf && rocket.GetComponent<Animation>().IsPlaying("DeathRocketStart") && rider.IsPlaying("DeathRocketStart"));
		anim.CheckSlide();
		Assert.False(rider.IsPlaying("Ride"));
		StandIn.Frame(1.1f);
		anim.CheckRightAnimationPlaying(true, PlayerState.DeathRocket);
		Assert.True(rider.IsPlaying("DeathRocketRide") && rocket.GetComponent<Animation>().IsPlaying("DeathRocketRide"));
		anim.StopDeathRocket();
		Assert.True(rider.IsPlaying("DeathRocketEnd") && rocket.GetComponent<Animation>().IsPlaying("DeathRocketEnd"));

		anim.StopHelicopter();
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
		AnimationSpeedController.AnimationPauseList.Clear();
		new GameObject("Speeds").AddComponent<AnimationSpeedController>();
		Animation[] anims = new Animation[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject go = new GameObject("Animated" + i);
			anims[i] = go.AddComponent<Animation>();
			anims[i].Play("Ride");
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
			GameData.GameState = GameState.MainMenu;
			GameData.UpdateTimeMultiplier = GameData.TutorialSpeed = 1f;
		}
	}

	[Fact]
	public void CompileTimeChecker_RewritesTheStampInTheProjectFolder()
	{
		string old = Directory.GetCurrentDirectory();
		string dir = Path.Combine(Path.GetTempPath(), "bbstamp" + Guid.NewGuid().ToString("N"));
		string file = Path.Combine(dir, "Assets", "Scripts", "Config", "CurrentCompileTime.cs");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, "stale");
		try
		{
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
		Assert.DoesNotContain(CurrentCompileTime.Time, code);
	}

	[Fact]
	public void Awake_SetsUIRootHeightAndPooledObjectRenderers()
	{
		StandIn.Reset();
		GameObject ui = new GameObject("UIRoot");
		ui.AddComponent<UIRoot>();
		ui.AddComponent<NGUIResolutionManager>();
		Assert.Equal(1133, ui.GetComponent<UIRoot>().manualHeight);

		GameObject go = new GameObject("Pooled"), child = new GameObject("Part");
		child.transform.parent = go.transform;
		go.AddComponent<MeshRenderer>();
		child.AddComponent<MeshRenderer>();
		PooledObject pooled = go.AddComponent<PooledObject>();
		Assert.Same(go, pooled.gameObjCached);
		Assert.Same(go.transform, pooled.transformCached);
		Assert.Equal(new[] { go.GetComponent<MeshRenderer>(), child.GetComponent<MeshRenderer>() }, pooled.Renderers);
	}
}
