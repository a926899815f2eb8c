// Does Unity's part of loading: builds the scene that Unity would load, with only the objects and
// fields that the scripts look up or bind, and a Resources builder for each tray.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class GrillScene
{
	/// <summary>
	/// Each name becomes a Grill_Bowl_ object tagged with its own name, at x = index × 2 and y =
	/// -2. For example, Bacon has index 2 and sits at (4, -2). A spacing of 2 keeps the unit
	/// colliders apart, so a press hits one bowl.
	/// </summary>
	static readonly string[] Bowls = { "Buns", "Cheese", "Bacon", "Tomato", "Burger", "HotDog", "FishBurger", "Lettuce" };
	/// <summary>The four drinks, then the seven sides.</summary>
	static readonly string[] SideOrders = { "Slush", "Milk", "Coffee", "Soda", "Fries", "Rings", "Nuggets", "Muffin", "Bagel", "IcecreamChocolate", "IcecreamVanilla" };
	/// <summary>Grill_Tray_1..7: the meat, the layers above it (the top bun where there is one) | drink | side.</summary>
	static readonly string[] Trays =
	{
		"Burger Cheese Lettuce Bun_Top|Soda|Fries",
		"HotDog Tomato Bun_Top|Coffee|Rings",
		"FishBurger Lettuce Tomato Bun_Top|Milk|Nuggets",
		"Burger Bacon Cheese Bun_Top|Slush|Muffin",
		"HotDog Bacon|Soda|Bagel",
		"FishBurger Cheese Bun_Top|Coffee|IcecreamChocolate",
		"Burger Tomato Lettuce Bacon Bun_Top|Milk|IcecreamVanilla",
	};

	/// <summary>
	/// Registers a builder for each tray first, so a later Resources.Load of Grill_Tray_N can build
	/// it. It then builds the whole scene inside one Host.Load.
	/// </summary>
	public static void Build()
	{
		for (int i = 0; i < Trays.Length; i++)
		{
			// These are fresh locals on each pass, and each lambda captures them instead of i. The
			// for loop shares i, which reads 7 by the time a builder runs.
			string Name = "Grill_Tray_" + (i + 1), Order = Trays[i];
			Host.Register(Name, () => MakeTray(Name, Order));
		}
		// Inside Host.Load no Awake runs until the lambda returns, so every script wakes with its
		// fields bound and its scene objects made.
		Host.Load(() =>
		{
			GameObject Manager = new GameObject("GrillManager");
			GrillManager GM = Manager.AddComponent<GrillManager>();
			GrillAudioManager AM = Manager.AddComponent<GrillAudioManager>();
			GrillCameraManager GCM = Manager.AddComponent<GrillCameraManager>();
			// All four managers are added before Bind, so their public fields are filled before
			// anything wakes.
			Bind(GM, AM, GCM, Manager.AddComponent<GrillArrowManager>());
			foreach (GameObject Popup in new[] { GM.POP_Finish_2, GM.POP_Finish_LevelMode, GM.POP_Quit, GM.LevelSelection })
			{
				Popup.SetActive(false);
			}
			Clickable(GM.UnlockSideOrders, 0, -6);
			// Parenting it under the timer lets transform.Find("FillCircle") find it, and it shows
			// or hides with the timer.
			new GameObject("FillCircle").AddComponent<UnityEngine.UI.Image>().transform.parent = GM.TrayTimerGO.transform;
			GM.Customers = new GameObject[0];
			// The tests expect level 0 to bring Grill_Tray_1 and then Grill_Tray_2, level 1 to
			// bring Grill_Tray_3, and level 2 to start with Grill_Tray_6.
			GM.Levels = new[] { new Level { Dishes = new[] { 1, 2 } }, new Level { Dishes = new[] { 3, 4, 5 } }, new Level { Dishes = new[] { 6, 7 } } };

			// Camera.main looks for an active Camera tagged MainCamera, so the bound object needs
			// both the tag and the component.
			GCM.MainCamera.gameObject.tag = "MainCamera";
			GCM.MainCamera.gameObject.AddComponent<Camera>();
			GCM.CameraPosition_Grill.position = new Vector3(0, 5, -10);
			GCM.CameraPosition_SideOrders.position = new Vector3(10, 5, -10);
			GCM.CameraPosition_SideOrders.eulerAngles = new Vector3(0, 30, 0);

			for (int i = 0; i < Bowls.Length; i++)
			{
				Clickable(new GameObject("Grill_Bowl_" + Bowls[i]), i * 2, -2);
			}
			for (int i = 0; i < SideOrders.Length; i++)
			{
				Clickable(new GameObject("SideOrder_" + SideOrders[i]), i * 2, -4);
			}
			Clickable(new GameObject("Grill"), 0, 2);
			GM.GrillSpots = Enumerable.Range(1, 4).Select(MakeGrillSpot).ToArray();

			ScreenFader Fader = new GameObject("ScreenFader").AddComponent<ScreenFader>();
			Fader.Overlay = new GameObject("Fader").AddComponent<CanvasGroup>();
			Fader.Overlay.alpha = 0;
			Fader.Overlay.gameObject.SetActive(false);
			new GameObject("VideoAdHandler").AddComponent<VideoAdHandler>();
			new GameObject("GoogleAnalyticsV4").AddComponent<GoogleAnalyticsV4>();
			new GameObject("MoreGamesButton").AddComponent<MoreGamesButton>();
			LookAtCamera Billboard = new GameObject("Billboard").AddComponent<LookAtCamera>();
			Billboard.transform.position = new Vector3(5, 5, 5);
			Billboard.LOOK = GCM.MainCamera;
			new GameObject("Shaker").AddComponent<PE_UIShaker>();
			return Manager;
		});
	}

	/// <summary>Each object, clip, sound source and transform field gets an object named after it.</summary>
	static void Bind(params Component[] Components)
	{
		// GetFields with no flags returns only public fields, and fields of any other type are
		// left as they were.
		foreach (Component C in Components)
		{
			foreach (FieldInfo F in C.GetType().GetFields())
			{
				if (F.FieldType == typeof(GameObject))
				{
					F.SetValue(C, new GameObject(F.Name));
				}
				else if (F.FieldType == typeof(Transform))
				{
					F.SetValue(C, new GameObject(F.Name).transform);
				}
				else if (F.FieldType == typeof(AudioSource))
				{
					F.SetValue(C, new GameObject(F.Name).AddComponent<AudioSource>());
				}
				else if (F.FieldType == typeof(AudioClip))
				{
					// The clip is named after its field, so playing it prints that name, as in
					// "Sound: ClickSound".
					F.SetValue(C, new AudioClip { name = F.Name });
				}
			}
		}
	}

	/// <summary>Tagged after its name, with a collider at (X, Y).</summary>
	static GameObject Clickable(GameObject G, float X, float Y)
	{
		// The tag equals the name, so commands can name the object either way. A caller that needs
		// another tag sets it afterwards.
		G.tag = G.name;
		G.transform.position = new Vector3(X, Y, 0);
		G.AddComponent<BoxCollider>();
		return G;
	}

	static GameObject Hidden(string Name)
	{
		GameObject G = new GameObject(Name);
		G.SetActive(false);
		return G;
	}

	static GrillSpot MakeGrillSpot(int N)
	{
		GrillSpot Spot = new GameObject("GrillSpot_" + N).AddComponent<GrillSpot>();
		Spot.GrillSpotArrow = Hidden("Spot" + N + "_Arrow");
		Spot.GrillSpotTimer = Hidden("Spot" + N + "_Timer");
		Spot.PS = Hidden("Spot" + N + "_Particles").AddComponent<ParticleSystem>();
		// All three meats of a spot lie hidden at (N × 2, 4); spot 2's lie at (4, 4). Only a
		// showing one can be hit, since Raycast skips inactive objects.
		Spot.ItemsInSpot = new[] { "Burger", "HotDog", "FishBurger" }.Select(Meat =>
		{
			GameObject Item = Clickable(Hidden("Spot" + N + "_" + Meat), N * 2, 4);
			// This overrides the name tag that Clickable set. With the shared tag, "press
			// Grill_Ready_Burger" finds whichever spot shows a burger.
			Item.tag = "Grill_Ready_" + Meat;
			Item.AddComponent<MeshRenderer>();
			ItemInfo Info = Item.AddComponent<ItemInfo>();
			Info.Mats = new[] { new Material { name = "Raw" }, new Material { name = "Baked" } };
			return Info;
		}).ToArray();
		return Spot;
	}

	static GameObject MakeTray(string Name, string Order)
	{
		string[] Parts = Order.Split('|'), Layers = Parts[0].Split(' ');
		GameObject Root = new GameObject(Name) { tag = "Tray" };
		Root.AddComponent<BoxCollider>();
		Tray T = Root.AddComponent<Tray>();
		T.MeatType = Enum.Parse<GrillManager.SecondaryType>(Layers[0]);
		// For "HotDog Tomato Bun_Top", the layers are Bun_Bottom, Baked_Meat, Tomato and Bun_Top.
		// Skip(1) drops the meat's name, and only Baked_Meat carries the meat type.
		T.Burger = new[] { "Bun_Bottom", "Baked_Meat" }.Concat(Layers.Skip(1)).Select(L => TrayItem(Root, L, L == "Baked_Meat" ? T.MeatType : GrillManager.SecondaryType.None)).ToArray();
		T.DrinkOrder = SideOrders.Take(4).Select(D => TrayItem(Root, D, GrillManager.SecondaryType.None)).ToArray();
		T.SideOrder = SideOrders.Skip(4).Select(S => TrayItem(Root, S, GrillManager.SecondaryType.None)).ToArray();
		// The ordered drink and side are picked by name from the tray's own objects. First throws
		// if the order names an item that is not in SideOrders.
		T.Order = new[] { T.DrinkOrder.First(D => D.Type.ToString() == Parts[1]), T.SideOrder.First(S => S.Type.ToString() == Parts[2]) };
		return Root;
	}

	static Tray.TrayItem TrayItem(GameObject Root, string Type, GrillManager.SecondaryType Secondary)
	{
		GameObject G = Hidden(Type);
		// Parenting to the tray means destroying the tray takes its items with it, and hiding the
		// tray hides them.
		G.transform.parent = Root.transform;
		return new Tray.TrayItem { Type = Enum.Parse<GrillManager.AllTypes>(Type), SecondaryType = Secondary, Object = G };
	}
}
