/*
 * Plays the scene that GrillScene builds through Program.Run, as if each command were typed. Each
 * test checks the shown and hidden objects reported, along with printed lines such as Sound:, Ad:
 * and Analytics:. xUnit makes a new instance per test, so the constructor gives PlayerPrefs a
 * fresh temporary file before Load resets Host and rebuilds the scene. BuildBurger and Serve play
 * the current tray's order as a player would. StartFirstLevel enters level 0 so the first tray is
 * a known one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scene that the example builds, through the example's own typed commands.
/// </summary>
public class GrillTests
{
	static GrillManager GM => GrillManager.Instance;
	static GrillCameraManager GCM => GM.GetComponent<GrillCameraManager>();

	public GrillTests()
	{
		// Setting FilePath drops the cached values. The new temporary file is empty, so every key
		// reads 0 until set.
		PlayerPrefs.FilePath = Path.GetTempFileName();
		Load();
	}

	static void Load()
	{
		// Reset clears the tray builders as well, so Build must register them again.
		Host.Reset();
		GrillScene.Build();
		Host.Step(Program.Frame);
	}

	/// <summary>What the commands showed or hid, with what the game printed meanwhile.</summary>
	static string Run(params string[] Commands)
	{
		TextWriter Console_Out = Console.Out;
		StringWriter Out = new StringWriter();
		// Capturing the console interleaves the game's printed lines with the change lists. The
		// finally block restores it even when a command throws.
		Console.SetOut(Out);
		try
		{
			foreach (string Command in Commands)
			{
				Out.Write(Program.Run(Command));
			}
		}
		finally
		{
			Console.SetOut(Console_Out);
		}
		return Out.ToString();
	}

	/// <summary>
	/// Uses activeInHierarchy, so an object under a hidden parent does not count as showing.
	/// </summary>
	static bool Shows(string Name) => Host.Objects.Any(G => G.name == Name && G.activeInHierarchy);

	static ItemInfo Item(string Name) => Host.Objects.First(G => G.name == Name).GetComponent<ItemInfo>();

	static string Arrows() => string.Join(" ", Host.Objects.Where(G => G.name.StartsWith("Arrow_") && G.activeSelf).Select(G => G.name).OrderBy(N => N));

	/// <summary>Bakes the current tray's meat and stacks its burger, as a player would.</summary>
	static void BuildBurger()
	{
		Tray T = GM.CurrentTray;
		string Meat = T.MeatType.ToString();
		// For Grill_Tray_1 this grills a Burger, waits past the bake, lays the bottom bun, and
		// then moves the baked Burger from its spot to the tray.
		Run("press Grill_Bowl_" + Meat, "release Grill", "wait 5.1", "press Grill_Bowl_Buns", "release Tray", "press Grill_Ready_" + Meat, "release Tray");
		// Skip(2) passes the bun and meat already placed. Cheese and Lettuce follow, and Bun_Top
		// comes from the Buns bowl.
		foreach (Tray.TrayItem Layer in T.Burger.Skip(2))
		{
			Run("press Grill_Bowl_" + (Layer.Type == GrillManager.AllTypes.Bun_Top ? "Buns" : Layer.Type.ToString()), "release Tray");
		}
	}

	static void Serve()
	{
		Tray T = GM.CurrentTray;
		BuildBurger();
		Run("press SideOrder_" + T.Order[0].Type, "release Tray", "press SideOrder_" + T.Order[1].Type, "release Tray");
	}

	/// <summary>
	/// Passing true chooses level mode, whose level 0 brings a known tray instead of a random one.
	/// </summary>
	static void StartFirstLevel() => Run("click HidePOP_Start true", "click StartLevel 0");

	[Fact]
	public void StartUp_WaitsPausedBehindTheStartPopup()
	{
		Assert.True(GM.Paused && GM.AM != null && GM.GAM != null && GCM.CameraPosition == 1);
		Assert.True(Shows("POP_Start") && Shows("UnlockSideOrders"));
		Assert.False(Shows("TrayTimerGO") || Shows("POP_Finish") || Shows("Arrow_Buns"));
		Assert.Equal("", Run("press Grill_Bowl_Burger"));

		// The saved unlock is read when the scene loads, so UnlockSideOrders starts hidden.
		PlayerPrefs.SetInt("SideOrdersUnlocked", 1);
		Load();
		Assert.False(Shows("UnlockSideOrders"));
	}

	[Fact]
	public void Endless_TimerFailsATrayAndTheFinishPopupShowsEverySecondSpawn()
	{
		string Out = Run("click HidePOP_Start false");
		Assert.Matches("\\+Grill_Tray_[1-7]\n", Out);
		Assert.Contains("Analytics: gameplay/Trays/Spawn 1", Out);
		Tray First = GM.CurrentTray;
		// At 15 seconds the timer's fill reads about 0.5, and 16 seconds later the tray has
		// failed.
		Run("wait 15");
		Assert.InRange(GM.TrayTimerGO.transform.Find("FillCircle").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.49f, 0.52f);

		Run("wait 16");
		Assert.True(First == null && GM.CurrentTray != null);
		Assert.True(Shows("POP_Finish_2") && !Shows("POP_Finish"));

		Run("click HidePOP_Finish_2");
		// Spawn 3 opens no popup. Spawn 4 does, and the saved count of finished trays reads 4.
		Serve();
		Run("wait 1");
		Assert.False(GM.Paused || Shows("POP_Finish"));
		Serve();
		Run("wait 1");
		Assert.True(Shows("POP_Finish"));
		Assert.Equal(4, PlayerPrefs.GetInt("TraysFinished"));
	}

	[Fact]
	public void LevelMode_PlaysAnUnlockedLevelsDishesAndSavesProgress()
	{
		Run("click HidePOP_Start true");
		Assert.True(Shows("LevelSelection") && GM.Paused);
		// Level 1 is still locked, so the click only plays a sound.
		Assert.Equal("Sound: ClickSound\n", Run("click StartLevel 1"));

		Assert.Contains("+Grill_Tray_1", Run("click StartLevel 0"));
		Assert.False(Shows("LevelSelection") || GM.Paused || Shows("TrayTimerGO"));
		Serve();
		Assert.Equal("Grill_Tray_2", GM.CurrentTray.gameObject.name);
		Serve();
		Run("wait 1");
		Assert.True(Shows("POP_Finish_LevelMode"));
		Assert.Equal(1, PlayerPrefs.GetInt("Game_LevelsUnlocked"));

		Assert.Contains("+Grill_Tray_3", Run("click NextLevel"));
		Assert.False(Shows("POP_Finish_LevelMode"));
		// Level 2 is the last of three, so NextLevel replays it instead of moving past the end.
		GM.CurrentLevel = 2;
		Assert.Contains("+Grill_Tray_6", Run("click NextLevel"));
		Assert.Equal(2, GM.CurrentLevel);
		Run("click ShowLevelSelection");
		Assert.True(Shows("LevelSelection") && GM.Paused);
	}

	[Fact]
	public void Grill_BakesRawMeatOnTheFirstFreeSpotUntilFull()
	{
		StartFirstLevel();
		string Out = Run("press Grill_Bowl_HotDog", "release Grill");
		Assert.True(Shows("Spot1_HotDog") && Shows("Spot1_Timer") && Shows("Spot1_Particles"));
		Assert.Contains("Sound: BakingSound", Out);
		ItemInfo HotDog = Item("Spot1_HotDog");
		// At 4.9 seconds the meat is still raw and cannot be picked up. It is baked 0.2 seconds
		// later.
		Assert.DoesNotContain("DragObject", Run("wait 4.9", "press Spot1_HotDog"));

		Out = Run("wait 0.2");
		Assert.True(HotDog.Baked && Shows("Spot1_Arrow") && !Shows("Spot1_Timer"));
		Assert.Equal("Baked", HotDog.GetComponent<MeshRenderer>().material.name);
		Assert.Contains("Sound: BakingDone", Out);

		// Spots 2 to 4 take the next three meats. The fifth finds no free spot, so the FishBurger
		// count stays at 1.
		Run("press Grill_Bowl_Burger", "release Grill", "press Grill_Bowl_FishBurger", "release Grill", "press Grill_Bowl_Burger", "release Grill");
		Out = Run("press Grill_Bowl_FishBurger", "release Grill");
		Assert.Contains("Grill is full!", Out);
		Assert.DoesNotContain("+Spot", Out);
		Assert.Equal(1, GM.ItemsOnGrill_FishBurger);
	}

	[Fact]
	public void Burger_StacksOnTheTrayThenTheCameraMovesToTheSideOrders()
	{
		StartFirstLevel();
		BuildBurger();
		Assert.True(GM.CurrentTray.CheckBurger());
		Assert.Equal(2, GCM.CameraPosition);
		Assert.False(Shows("Spot1_Burger"));
		Assert.Equal(0, GM.GrillSpots[0].CurrentItemID + GM.ItemsOnGrill_Burger);
	}

	[Fact]
	public void Burger_RefusesWhatDoesNotComeNext()
	{
		StartFirstLevel();
		Run("press Grill_Bowl_Cheese", "release Tray");
		// Cheese before the bottom bun is refused, and the HotDog baked here is the wrong meat for
		// Grill_Tray_1.
		Run("press Grill_Bowl_HotDog", "release Grill", "wait 5.1", "press Grill_Bowl_Buns", "release Tray");
		Run("press Grill_Bowl_Burger", "release Tray");
		Run("press Spot1_HotDog", "release Tray");
		// Dropped where nothing is hit (no collider at the manager), then raw meat of the tray's kind.
		Run("press Spot1_HotDog", "release GrillManager", "press Grill_Bowl_Burger", "release Tray");
		// A second bottom bun is refused too, so only the first shows and the hot dog stays baked
		// on spot 1.
		Run("press Grill_Bowl_Buns", "release Tray");

		Assert.Equal(new[] { GrillManager.AllTypes.Bun_Bottom }, GM.CurrentTray.Burger.Where(L => L.Object.activeSelf).Select(L => L.Type));
		Assert.True(Shows("Spot1_HotDog") && Item("Spot1_HotDog").Baked);
		Assert.Equal(2, GM.GrillSpots[0].CurrentItemID);
	}

	[Fact]
	public void SideOrders_TakeTheOrderedDrinkAndSideThenTheTrayIsServed()
	{
		StartFirstLevel();
		BuildBurger();
		// Coffee and Rings are not in the order and are refused, while Soda is taken. The camera
		// stays on the side orders until the order is complete.
		Run("press SideOrder_Coffee", "release Tray", "press SideOrder_Rings", "release Tray", "press SideOrder_Soda", "release Tray");
		Assert.True(Shows("Soda") && !Shows("Coffee") && !Shows("Rings"));
		Assert.Equal(2, GCM.CameraPosition);

		string Out = Run("press SideOrder_Fries", "release Tray");
		Assert.Contains("Sound: TrayFinish", Out);
		Assert.Contains("-Grill_Tray_1", Out);
		Assert.Contains("+Grill_Tray_2", Out);
		Assert.Equal(1, GCM.CameraPosition);
		Assert.DoesNotContain("DragObject", Run("press SideOrder_Milk"));
	}

	[Fact]
	public void Arrows_PointAtTheNextStep()
	{
		StartFirstLevel();
		// Each command runs in turn, and the arrows shown afterwards must match. Fries and Soda
		// stay lit while the tray still lacks them.
		foreach (var (Command, Expected) in new[]
		{
			("press Grill_Bowl_Buns", "Arrow_Tray"),
			("release Tray", "Arrow_Burger Arrow_Fries Arrow_Soda"),
			("press Grill_Bowl_Burger", "Arrow_Grill"),
			("release Grill", "Arrow_Fries Arrow_Soda"),
			("wait 5.1", "Arrow_Fries Arrow_Soda"),
			("press Spot1_Burger", "Arrow_Tray"),
			("release Tray", "Arrow_Cheese Arrow_Fries Arrow_Lettuce Arrow_Soda"),
			("press Grill_Bowl_Cheese", "Arrow_Tray"),
			("release Tray", "Arrow_Fries Arrow_Lettuce Arrow_Soda"),
			("press Grill_Bowl_Lettuce", "Arrow_Tray"),
			("release Tray", "Arrow_Buns Arrow_Fries Arrow_Soda"),
			("press Grill_Bowl_Buns", "Arrow_Tray"),
			("release Tray", "Arrow_Fries Arrow_Soda"),
		})
		{
			Run(Command);
			Assert.Equal(Expected, Arrows());
		}
	}

	[Fact]
	public void Camera_EasesToTheChosenViewWithAClick()
	{
		Transform Camera = GCM.MainCamera;
		Assert.Equal("Sound: ClickSound\n", Run("click SwitchCameraPosition 2"));
		// One 0.05-second frame moves the camera about a twentieth of the way to x = 10.
		Assert.InRange(Camera.position.x, 0.4f, 0.6f);
		Run("wait 10");
		Assert.InRange(Camera.position.x, 9.9f, 10f);
		Assert.InRange(Camera.eulerAngles.y, 29.9f, 30f);
		Run("click SwitchCameraPosition 1", "wait 10");
		Assert.InRange(Camera.position.x, 0f, 0.1f);
	}

	[Fact]
	public void Sounds_EachPlaysItsClipOnce()
	{
		foreach (string Pair in new[] { "Click ClickSound", "Baking BakingSound", "BakingDone BakingDone", "TrayFinish TrayFinish", "Dragged DraggedSound", "NewTray NewTray", "Finish FinishSound" })
		{
			string[] Sound = Pair.Split(' ');
			Assert.Equal("Sound: " + Sound[1] + "\n", Run("click Play_" + Sound[0]));
		}
	}

	[Fact]
	public void Popups_OpenAndCloseAndTheFinishPopupOpensBehindTheFader()
	{
		Run("click HidePOP_Start false", "click ShowPOP_Quit");
		Assert.True(Shows("POP_Quit") && GM.Paused);
		Run("click HidePOP_Quit");
		Assert.False(Shows("POP_Quit") || GM.Paused);

		string Out = Run("click ShowPOP_Finish");
		Assert.True(Shows("Fader") && GM.Paused && !Shows("POP_Finish"));
		Assert.DoesNotContain("Ad:", Out);
		// FadeTime is 0.5 seconds, so by 0.6 seconds the overlay is full and the popup opens. A
		// further second hides the fader.
		Out = Run("wait 0.6");
		Assert.Contains("Ad: interstitial", Out);
		Assert.Contains("+POP_Finish", Out);
		Assert.Contains("-Fader", Run("wait 1"));
		Run("click HidePOP_Finish");
		Assert.False(Shows("POP_Finish") || GM.Paused);

		Run("click QuitGame");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void UnlockSideOrders_ShowsARewardedVideoOnlyWhileLocked()
	{
		// The rewarded video reports itself watched at once. That saves the unlock and hides the
		// button.
		string Out = Run("click HidePOP_Start false", "press UnlockSideOrders");
		Assert.Contains("Ad: rewarded video", Out);
		Assert.Contains("-UnlockSideOrders", Out);
		Assert.Equal(1, PlayerPrefs.GetInt("SideOrdersUnlocked"));
		Assert.DoesNotContain("Ad:", Run("click UnlockSideOrdersNow"));
	}

	[Fact]
	public void RateAndMoreGames_ReachTheirServices()
	{
		Assert.Contains("Rate me:", Run("click RateGame"));
		Assert.Contains("More games:", Run("click ShowMoreGames"));
	}

	[Fact]
	public void Billboard_FacesItsTargetAndShakerRocksBetweenItsBands()
	{
		LookAtCamera Billboard = UnityEngine.Object.FindObjectOfType<LookAtCamera>();
		Billboard.LOOK = new GameObject("Target").transform;
		Billboard.LOOK.position = Billboard.transform.position + new Vector3(10, 0, 0);
		Run("wait 0.05");
		// A target 10 units along +x gives a yaw of 270 degrees.
		Assert.Equal(270f, Billboard.transform.eulerAngles.y, 0.01f);

		Transform Shaker = UnityEngine.Object.FindObjectOfType<PE_UIShaker>().transform;
		// Sixty frames make three seconds. Because eulerAngles keep z within 0..360, tilts below
		// zero read above 294, and the rocking must reach both bands.
		float[] Z = Enumerable.Range(0, 60).Select(i => { Host.Step(Program.Frame); return Shaker.eulerAngles.z; }).ToArray();
		Assert.All(Z, z => Assert.True(z < 66 || z > 294));
		Assert.Contains(Z, z => z > 30 && z < 66);
		Assert.Contains(Z, z => z > 294 && z < 330);
	}

	[Fact]
	public void Tray_ChecksLayersBySecondaryTypeAndTheWholeOrder()
	{
		// Grill_Tray_2: a hot dog with tomato and a top bun, coffee and rings.
		Tray T = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Grill_Tray_2"))).GetComponent<Tray>();
		// NeedType counts layers whether shown or not. Only Baked_Meat carries HotDog, and
		// Grill_Tray_2 has no cheese.
		Assert.True(T.CheckBurgerNeedType(GrillManager.AllTypes.Baked_Meat, GrillManager.SecondaryType.HotDog));
		Assert.False(T.CheckBurgerNeedType(GrillManager.AllTypes.Baked_Meat, GrillManager.SecondaryType.Burger));
		Assert.False(T.CheckBurgerNeedType(GrillManager.AllTypes.Cheese, GrillManager.SecondaryType.None));
		Assert.False(T.CheckBurgerHasType(GrillManager.AllTypes.Baked_Meat, GrillManager.SecondaryType.None));
		// Burger[1] is the Baked_Meat layer, which HasType counts only once it shows.
		T.Burger[1].Object.SetActive(true);
		Assert.True(T.CheckBurgerHasType(GrillManager.AllTypes.Baked_Meat, GrillManager.SecondaryType.None));
		Assert.False(T.CheckBurgerHasType(GrillManager.AllTypes.Baked_Meat, GrillManager.SecondaryType.FishBurger));

		Array.ForEach(T.Burger, L => L.Object.SetActive(true));
		Assert.True(T.CheckBurger());
		T.Order[0].Object.SetActive(true);
		// CheckOrder needs the whole burger and both ordered items showing, so the drink alone is
		// not enough.
		Assert.False(T.CheckOrder());
		T.Order[1].Object.SetActive(true);
		Assert.True(T.CheckOrder());
	}

	[Fact]
	public void EnumLibraries_BuildWithTheGame()
	{
		Assert.Equal(10, (int)Prism.Utils.SampleCount.High);
		Assert.Equal(1, (int)Prism.Utils.AOBlurType.Fast);
		Assert.Equal(2, (int)FyberPlugin.UserGender.other);
	}
}
