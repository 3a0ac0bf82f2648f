/*
 * xUnit tests run the game scripts on the stub engine, checking return values, object state and
 * captured console output. Each test gets a fresh initialized map. NewAds rebuilds the ad objects
 * and their statics, and Engine.Pass moves the shared clock behind the ad timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts keep statics, as in Unity: tests run one at a time, each on its own part of the map.
public class GameTests
{
	private readonly GameMapPositionConvertor map = new GameObject("Map").AddComponent<GameMapPositionConvertor>();

	public GameTests()
	{
		map.Init();
	}

	/// <summary>
	/// Points Console at a new writer, runs the action and counts text in its output: "x\nx\n"
	/// split on "\n" gives three pieces, so 2.
	/// </summary>
	private static int Logged(Action action, string text)
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		action();
		return log.ToString().Split(text).Length - 1;
	}

	private static Vector3 V(float x, float y, float z)
	{
		return new Vector3(x, y, z);
	}

	private static Build NewBuild(string tag = "")
	{
		// Tag is empty unless given, unlike a fresh object's "Untagged".
		return new GameObject("b") { tag = tag }.AddComponent<Build>();
	}

	private static void NewAds()
	{
		if (AppodealInitialize.instance)
			UnityEngine.Object.Destroy(AppodealInitialize.instance.gameObject);
		AppodealInitialize.instance = null;
		AppodealShowEvery.instance = null;
		GameObject ads = new GameObject("Ads");
		ads.AddComponent<GoogleAnalytics>();
		ads.AddComponent<AppodealInitialize>();
		ads.AddComponent<AppodealShowEvery>();
		Engine.RunStart();
	}

	[Fact]
	public void AnAdIsShownEveryMinuteAndReloaded()
	{
		NewAds();
		// Not even a newline is logged in the first 59 s.
		Assert.Equal(0, Logged(() => Engine.Pass(59), "\n"));
		// The text spans an analytics line end and the stub's interstitial line. 130 s in total
		// passes the marks at 60 and 120, so two shows.
		Assert.Equal(2, Logged(() => Engine.Pass(71), "show ad, show ad\nInterstitial ad shown"));
	}

	[Fact]
	public void OnlyALoadedAdIsShownAndASecondAdsObjectDestroysItself()
	{
		NewAds();
		AppodealInitialize first = AppodealInitialize.instance;
		GameObject second = new GameObject("Ads");
		second.AddComponent<AppodealInitialize>();
		Engine.RunStart();
		// The second object destroys itself in RunStart, so it converts to false.
		Assert.False(second);
		Assert.Same(first, AppodealInitialize.instance);
		// Three calls in a row log two shows, so one finds no loaded ad.
		Assert.Equal(2, Logged(() => { AppodealInitialize.Show(); AppodealInitialize.Show(); AppodealInitialize.Show(); }, "ad shown"));
	}

	[Fact]
	public void SetBuildStoresAndSnapsTheBuild()
	{
		Build b = NewBuild();
		// -100.4, 0.3, 0.2 snaps to cell -100, 0, 0 and moves the build there.
		Assert.True(map.SetBuild(V(-100.4f, 0.3f, 0.2f), b));
		Assert.Equal(V(-100, 0, 0), b.transform.position);
		Assert.Same(b.gameObject, map.GetObject(V(-100, 0, 0)));
		Assert.False(map.SetBuild(V(-100, 0, 0), NewBuild()));
		Assert.False(map.SetBuild(V(-128.5f, 0, 0), NewBuild()));
		// This map object sits at z 5; 5.2 snaps to world z 5.
		GameMapPositionConvertor moved = new GameObject("Map") { transform = { position = V(0, 0, 5) } }.AddComponent<GameMapPositionConvertor>();
		moved.Init();
		Assert.True(moved.SetBuild(V(-99, 0, 5.2f), b));
		Assert.Equal(V(-99, 0, 5), b.transform.position);
	}

	[Fact]
	public void CanSetBuildFollowsTheLayerRules()
	{
		map.SetBuild(V(-80, 0, 0), NewBuild());
		Assert.True(map.CanSetBuild(V(-80, 1, 0), BuildType.Normal));
		Assert.True(map.CanSetBuild(V(-80, 2, 0), BuildType.Ground));
		map.SetBuild(V(-80, 1, 0), NewBuild());
		map.SetBuild(V(-79, 1, 1), NewBuild("Col"));
		// With -80,1,0 and a "Col" build at -79,1,1 placed, -80,2,0 is now refused for Ground too.
		Assert.False(map.CanSetBuild(V(-70, 1, 0), BuildType.Ground));
		Assert.False(map.CanSetBuild(V(-80, 2, 0), BuildType.Normal));
		Assert.False(map.CanSetBuild(V(-80, 2, 0), BuildType.Ground));
		Assert.False(map.CanSetBuild(V(-70, 1, 0), BuildType.Normal));
		Assert.False(map.CanSetBuild(V(-80, 0, 0), BuildType.Ground));
		Assert.False(map.CanSetBuild(V(127.6f, 0, 0), BuildType.Ground));
	}

	[Fact]
	public void ABigObjectTakesAllItsCellsOrNone()
	{
		Build t = NewBuild();
		// Size 2,1,3 from -60,0,0 spans x -60..-59 and z 0..2, so -59,0,2 is the far corner.
		Assert.True(map.SetBigObject(V(-60, 0, 0), V(2, 1, 3), t));
		Assert.Same(t.gameObject, map.GetObject(V(-59, 0, 2)));
		// Needs -61 and the taken -60 at z 2, so -61 stays empty too.
		Assert.False(map.SetBigObject(V(-61, 0, 2), V(2, 1, 1), NewBuild()));
		Assert.Null(map.GetObject(V(-61, 0, 2)));
		Assert.False(map.SetBigObject(V(-50, 0, 0), V(0, 1, 1), NewBuild()));
		// From 126, three cells would reach x 128, beyond sbyte's 127.
		Assert.False(map.SetBigObject(V(126, 0, 0), V(3, 1, 1), NewBuild()));
	}

	[Fact]
	public void TryDestroyObjectFreesTheCells()
	{
		map.SetBigObject(V(-40, 0, 0), V(2, 1, 1), NewBuild());
		// Either cell frees both; a second try finds nothing.
		Assert.True(map.TryDestroyObject(V(-39, 0, 0)));
		Assert.Null(map.GetObject(V(-40, 0, 0)));
		Assert.False(map.TryDestroyObject(V(-39, 0, 0)));
	}

	[Fact]
	public void MenuStartPlaysTheThemeAndAppliesTheSavedLevelElseTheCurrent()
	{
		QualitySettings.SetQualityLevel(2);
		new GameObject("Menu").AddComponent<UIPanelController>();
		Assert.Equal(1, Logged(Engine.RunStart, "Playing: MenuTheme"));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		File.WriteAllText("PlayerPrefs.txt", "Sound=1\nGraphicLevel=3");
		new GameObject("Menu").AddComponent<UIPanelController>();
		Engine.RunStart();
		// Deleted before the assert so a failing check leaves no file for other tests.
		File.Delete("PlayerPrefs.txt");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void MenuClicksSwitchThePanelsAndStartTheSoundtrack()
	{
		UIPanelController menu = new GameObject("Menu").AddComponent<UIPanelController>();
		// Named after the private fields so each is set by its own name.
		GameObject[] panels = { new GameObject("_mainMenu"), new GameObject("_loading"), new GameObject("_settings") };
		foreach (GameObject p in panels)
			typeof(UIPanelController).GetField(p.name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(menu, p);
		Func<bool[]> active = () => panels.Select(p => p.activeSelf).ToArray();
		panels[1].SetActive(false);
		panels[2].SetActive(false);
		menu.OnSettingsClick();
		Assert.Equal(new[] { false, false, true }, active());
		menu.OnSettingClose();
		Assert.Equal(new[] { true, false, false }, active());
		Assert.Equal(1, Logged(menu.OnStartClick, "Playing: Soundtrack"));
		Assert.Equal(new[] { false, true, false }, active());
		panels[0].SetActive(true);
		panels[1].SetActive(false);
		Assert.Equal(1, Logged(menu.OnExitClick, "Playing: Soundtrack"));
		Assert.Equal(new[] { false, true, false }, active());
	}

	[Fact]
	public void ItemCloneHasItsOwnRequirementListAndNeedsOne()
	{
		Item item = new Item { ID = 7, Name = "Axe", Discription = "d", Type = 1, Requires = new List<Require> { new Require() } };
		Item copy = item.Clone();
		// The original keeps its one entry, so Clone gives the copy its own list.
		copy.Requires.Clear();
		Assert.Single(item.Requires);
		Assert.Equal((7, "Axe", "d", (byte)1), (copy.ID, copy.Name, copy.Discription, copy.Type));
		item.Requires = null;
		Assert.Throws<ArgumentNullException>(() => item.Clone());
	}
}
