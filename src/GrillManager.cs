/*
 * Runs a drag-and-drop burger game. While unpaused, Update raycasts on mouse press to spawn a drag
 * prefab from the clicked station, then raycasts again on release to place that item on the
 * current Tray or the grill. GCM.CameraPosition decides which stations respond: 1 is the grill and
 * burger, 2 is drinks and side food. Finished stages switch the camera between them. The press and
 * release share DraggingObjectID, DraggingObjectSecondaryID, CurrentDraggedItemType and
 * OriginalGrilledObject. SpawnCustomer and SpawnTray create trays from a Level's dish list or at
 * random, and the start, finish and quit popups toggle Paused.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using WelbeVel.Common;
using Fyber;
using WelbeVel.Rateme;
using UnityEngine.SceneManagement;

public class GrillManager : MonoBehaviour
{

	/// <summary>
	/// Static handle assigned in Awake, so it stays null until this component has woken.
	/// </summary>
	public static GrillManager Instance;

	/// <summary>
	/// Fetched from this same GameObject in Awake, so the camera, arrow and audio managers must sit
	/// beside this component.
	/// </summary>
	GrillCameraManager GCM;
	[HideInInspector]public GrillArrowManager GAM;
	[HideInInspector]public GrillAudioManager AM;

	public GameObject LevelSelection;

	/// <summary>
	/// Member names are turned into resource paths with ToString() in SpawnDragObject, so renaming
	/// one changes which prefab loads. None marks that no drag is in progress.
	/// </summary>
	public enum AllTypes
	{
		None		= 0,
		Bun_Bottom	= 1,
		Bun_Top		= 2,
		Cheese		= 3,
		Bacon		= 4,
		Tomato		= 5,
		Raw_Meat	= 6,
		Baked_Meat  = 7,
		Lettuce		= 8,
		Slush		= 9,
		Soda		= 10,
		Milk		= 11,
		Coffee		= 12,
		Fries		= 13,
		Rings		= 14,
		Nuggets		= 15,
		Muffin		= 16,
		Bagel		= 17,
		IcecreamChocolate = 18,
		IcecreamVanilla = 19
	}
	/// <summary>
	/// The integer value is passed to GrillSpot.ActivateItem, which shows ItemsInSpot[ID-1]. Burger
	/// picks slot 0, HotDog slot 1 and FishBurger slot 2, so each spot's array must follow this
	/// order.
	/// </summary>
	public enum SecondaryType
	{
		None		= 0,
		Burger 		= 1,
		HotDog 		= 2,
		FishBurger 	= 3,
	}

	/// <summary>
	/// A spot's index is stored in ItemInfo.GrillSpotIndex, which is how a baking item finds its
	/// arrow, timer and particles again.
	/// </summary>
	public GrillSpot[] GrillSpots;

	/// <summary>
	/// Per-kind patty counts: raised in Grill_AddBurger and lowered when a baked patty is dropped
	/// onto a tray.
	/// </summary>
	public int ItemsOnGrill_Burger;
	public int ItemsOnGrill_HotDog;
	public int ItemsOnGrill_FishBurger;

	/// <summary>
	/// Holds the instance spawned on press. DestroyDragObject checks DraggingObjectID instead of
	/// this reference to decide whether there is anything to destroy.
	/// </summary>
	GameObject DragObject;
	public AllTypes DraggingObjectID;
	public SecondaryType DraggingObjectSecondaryID;


	/// <summary>
	/// The baked patty hidden on its grill spot while a copy of it is dragged. On release it is
	/// either reset (placed) or shown again.
	/// </summary>
	ItemInfo OriginalGrilledObject;

	/// <summary>
	/// Resource prefix of the current drag ("Grill", "SideOrder_Drinks" or "SideOrder_Food"),
	/// compared on release to route side orders.
	/// </summary>
	string CurrentDraggedItemType;

	public Tray CurrentTray;

	/// <summary>
	/// Index into Levels: StartLevel sets it straight from the button index and NextLevel clamps it
	/// to Levels.Length-1.
	/// </summary>
	public int CurrentLevel = 1;
	public int CurrentDish;

	public GameObject POP_Finish;
	public GameObject POP_Finish_2;
	public GameObject POP_Finish_LevelMode;
	public GameObject POP_Start;
	public GameObject POP_Quit;
	public GameObject UnlockSideOrders;

	public GameObject TrayTimerGO;
	public GameObject[] Customers;
	[HideInInspector]public DriveTroughCustomers CurrentCustomer;
	/// <summary>
	/// Starts at -1 so that, in SpawnCustomer's endless branch, the finish popup appears on every
	/// second spawn: -1 goes to 0 with no popup, then 0 goes to 1, which shows the popup and resets
	/// the counter to -1.
	/// </summary>
	private int TraysFinished = -1;
	/// <summary>
	/// Seconds the current endless-mode tray has been waiting, measured against a 30-second limit.
	/// </summary>
	public float TrayTimer;
	/// <summary>
	/// Chooses POP_Finish_2 over POP_Finish in ShowPOP_Finish_IE, and is cleared there after every
	/// finish popup.
	/// </summary>
	[HideInInspector]public bool LastMenuFailed;

	/// <summary>
	/// While true, Update ignores input and the tray timer does not run.
	/// </summary>
	public bool Paused = true;

	public bool LevelMode;
	public Level[] Levels;

	private void Awake()
	{
		Instance = this;

		AM 		= GetComponent<GrillAudioManager>();
		GCM 	= GetComponent<GrillCameraManager>();
		GAM		= GetComponent<GrillArrowManager>();
	}
	
	void Start () 
	{
		// A missing key reads as 0, so the unlock prompt stays visible until the flag has been
		// saved as 1.
		if(PlayerPrefs.GetInt("SideOrdersUnlocked") == 1)
		{
			UnlockSideOrders.SetActive(false);
		}

		DragObject = null;
		HidePOP_Finish();

		TrayTimerGO.SetActive(false);

		// Re-pauses after HidePOP_Finish above set Paused to false, so nothing responds until the
		// start popup chooses a mode.
		Paused = true;
	}
	
	void Update ()
	{
		if(Paused)
		{
			return;
		}
		// The press raycasts 100 units. The clicked object's tag selects the drag prefab, and the
		// camera position limits which stations are checked.
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, 100 ))
			{

				if(hit.transform.CompareTag("UnlockSideOrders"))
				{
					UnlockSideOrdersNow();
				}

				if(GCM.CameraPosition == 1)
				{
					if(hit.transform.CompareTag("Grill_Bowl_Buns"))
					{
						// Needs CurrentTray to be set. The bun prefab follows the tray's meat
						// kind; for example, a HotDog tray loads
						// Grill_DragObject_Bun_Bottom_HotDog.
						SpawnDragObject(hit,"Grill",AllTypes.Bun_Bottom,CurrentTray.MeatType);
					}
					if(hit.transform.CompareTag("Grill_Bowl_Cheese"))
					{
						SpawnDragObject(hit,"Grill",AllTypes.Cheese);
					}
					if(hit.transform.CompareTag("Grill_Bowl_Bacon"))
					{
						SpawnDragObject(hit,"Grill",AllTypes.Bacon);
					}
					if(hit.transform.CompareTag("Grill_Bowl_Tomato"))
					{
						SpawnDragObject(hit,"Grill",AllTypes.Tomato);
					}
					if(hit.transform.CompareTag("Grill_Bowl_Burger"))
					{
						SpawnDragObject(hit,"Grill",AllTypes.Raw_Meat,SecondaryType.Burger);
					}
					if(hit.transform.CompareTag("Grill_Bowl_HotDog"))
					{
						SpawnDragObject(hit,"Grill",AllTypes.Raw_Meat,SecondaryType.HotDog);
					}
					if(hit.transform.CompareTag("Grill_Bowl_FishBurger"))
					{
						SpawnDragObject(hit,"Grill",AllTypes.Raw_Meat,SecondaryType.FishBurger);
					}
					if(hit.transform.CompareTag("Grill_Bowl_Lettuce"))
					{
						SpawnDragObject(hit,"Grill",AllTypes.Lettuce);
					}
				}
				if(GCM.CameraPosition == 2)
				{
					// Drinks
					if(hit.transform.CompareTag("SideOrder_Slush"))
					{
						SpawnDragObject(hit,"SideOrder_Drinks",AllTypes.Slush);
					}
					if(hit.transform.CompareTag("SideOrder_Milk"))
					{
						SpawnDragObject(hit,"SideOrder_Drinks",AllTypes.Milk);
					}
					if(hit.transform.CompareTag("SideOrder_Coffee"))
					{
						SpawnDragObject(hit,"SideOrder_Drinks",AllTypes.Coffee);
					}
					if(hit.transform.CompareTag("SideOrder_Soda"))
					{
						SpawnDragObject(hit,"SideOrder_Drinks",AllTypes.Soda);
					}
					// Food
					if(hit.transform.CompareTag("SideOrder_Fries"))
					{
						SpawnDragObject(hit,"SideOrder_Food",AllTypes.Fries);
					}
					if(hit.transform.CompareTag("SideOrder_Rings"))
					{
						SpawnDragObject(hit,"SideOrder_Food",AllTypes.Rings);
					}
					if(hit.transform.CompareTag("SideOrder_Nuggets"))
					{
						SpawnDragObject(hit,"SideOrder_Food",AllTypes.Nuggets);
					}
					if(hit.transform.CompareTag("SideOrder_Muffin"))
					{
						SpawnDragObject(hit,"SideOrder_Food",AllTypes.Muffin);
					}
					if(hit.transform.CompareTag("SideOrder_Bagel"))
					{
						SpawnDragObject(hit,"SideOrder_Food",AllTypes.Bagel);
					}
					// Ice Cream
					if(hit.transform.CompareTag("SideOrder_IcecreamChocolate"))
					{
						SpawnDragObject(hit,"SideOrder_Food",AllTypes.IcecreamChocolate);
					}
					if(hit.transform.CompareTag("SideOrder_IcecreamVanilla"))
					{
						SpawnDragObject(hit,"SideOrder_Food",AllTypes.IcecreamVanilla);
					}
				}
				// Grill Manager
				if(hit.transform.CompareTag("Grill_Ready_Burger"))
				{
					if(hit.transform.GetComponent<ItemInfo>().Baked == true)
					{
						OriginalGrilledObject = hit.transform.GetComponent<ItemInfo>();
						OriginalGrilledObject.HideItem();

						SpawnDragObject(hit,"Grill",AllTypes.Baked_Meat,SecondaryType.Burger);
					}
				}
				if(hit.transform.CompareTag("Grill_Ready_HotDog"))
				{
					if(hit.transform.GetComponent<ItemInfo>().Baked == true)
					{
						OriginalGrilledObject = hit.transform.GetComponent<ItemInfo>();
						OriginalGrilledObject.HideItem();

						SpawnDragObject(hit,"Grill",AllTypes.Baked_Meat,SecondaryType.HotDog);
					}
				}
				if(hit.transform.CompareTag("Grill_Ready_FishBurger"))
				{
					if(hit.transform.GetComponent<ItemInfo>().Baked == true)
					{
						OriginalGrilledObject = hit.transform.GetComponent<ItemInfo>();
						OriginalGrilledObject.HideItem();

						SpawnDragObject(hit,"Grill",AllTypes.Baked_Meat,SecondaryType.FishBurger);
					}
				}
			}
		}
		// The release raycasts again. Whatever it hits, the drag object is destroyed afterwards,
		// and an unplaced grill patty is shown again.
		if(Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, 100 ))
			{

				if(hit.transform.CompareTag("Tray"))
				{
					Tray T = hit.transform.GetComponent<Tray>();

					// ADD BURGER
					if(GCM.CameraPosition == 1)
					{
						// BOTTOM BUN
						if(DraggingObjectID == AllTypes.Bun_Bottom)
						{
							Burger_AddBuns(hit);
						}
						// PATTY
						else if(T.CheckBurgerHasType(AllTypes.Bun_Bottom,SecondaryType.None) == true && T.CheckBurgerHasType(AllTypes.Baked_Meat,DraggingObjectSecondaryID) == false)
						{
							if(DraggingObjectSecondaryID == T.MeatType)
							{
								if(OriginalGrilledObject != null)
								{
									// Add Item
									Burger_AddItem(hit,DraggingObjectID,DraggingObjectSecondaryID);
									// Move Item Off the Grill
									GrillSpots[OriginalGrilledObject.GrillSpotIndex].ResetGrillSpot();
									// ResetItem must follow the spot reset because it sets
									// GrillSpotIndex to -1. It also turns off the spot's arrow,
									// timer and particles and restores the raw material. Clearing
									// the field stops the release cleanup below from showing the
									// placed patty again.
									OriginalGrilledObject.ResetItem();
									OriginalGrilledObject = null;

									// Lowers the count for the placed kind, undoing the increment
									// made in Grill_AddBurger.
									if(DraggingObjectSecondaryID == SecondaryType.Burger)
									{
										ItemsOnGrill_Burger--;
									}
									if(DraggingObjectSecondaryID == SecondaryType.HotDog)
									{
										ItemsOnGrill_HotDog--;
									}
									if(DraggingObjectSecondaryID == SecondaryType.FishBurger)
									{
										ItemsOnGrill_FishBurger--;
									}
								}
							}
						}
						// Other Ingredients
						else if(T.CheckBurgerHasType(AllTypes.Bun_Bottom,SecondaryType.None) == true && T.CheckBurgerHasType(AllTypes.Baked_Meat,DraggingObjectSecondaryID) == true)
						{
							if(DraggingObjectID == AllTypes.Bacon || DraggingObjectID == AllTypes.Tomato || DraggingObjectID == AllTypes.Cheese || DraggingObjectID == AllTypes.Lettuce)
							{
								Burger_AddItem(hit,DraggingObjectID,SecondaryType.None);
							}
						}
					}
					// A drop counts only when it equals the tray's order entry: Order[0] is
					// compared with drinks and Order[1] with side food, so Order needs at least
					// two entries.
					if(GCM.CameraPosition == 2)
					{
						// DRINKS
						if(CurrentDraggedItemType == "SideOrder_Drinks" && DraggingObjectID == AllTypes.Coffee && T.Order[0].Type == AllTypes.Coffee)
						{
							Tray_AddDrinksItem(hit,AllTypes.Coffee);
						}
						if(CurrentDraggedItemType == "SideOrder_Drinks" && DraggingObjectID == AllTypes.Milk && T.Order[0].Type == AllTypes.Milk)
						{
							Tray_AddDrinksItem(hit,AllTypes.Milk);
						}
						if(CurrentDraggedItemType == "SideOrder_Drinks" && DraggingObjectID == AllTypes.Slush && T.Order[0].Type == AllTypes.Slush)
						{
							Tray_AddDrinksItem(hit,AllTypes.Slush);
						}
						if(CurrentDraggedItemType == "SideOrder_Drinks" && DraggingObjectID == AllTypes.Soda && T.Order[0].Type == AllTypes.Soda)
						{
							Tray_AddDrinksItem(hit,AllTypes.Soda);
						}
						// FOOD
						if(CurrentDraggedItemType == "SideOrder_Food" && DraggingObjectID == AllTypes.Fries && T.Order[1].Type == AllTypes.Fries)
						{
							Tray_AddSideOrderItem(hit,AllTypes.Fries);
						}
						if(CurrentDraggedItemType == "SideOrder_Food" && DraggingObjectID == AllTypes.Nuggets && T.Order[1].Type == AllTypes.Nuggets)
						{
							Tray_AddSideOrderItem(hit,AllTypes.Nuggets);
						}
						if(CurrentDraggedItemType == "SideOrder_Food" && DraggingObjectID == AllTypes.Rings && T.Order[1].Type == AllTypes.Rings)
						{
							Tray_AddSideOrderItem(hit,AllTypes.Rings);
						}
						if(CurrentDraggedItemType == "SideOrder_Food" && DraggingObjectID == AllTypes.Muffin && T.Order[1].Type == AllTypes.Muffin)
						{
							Tray_AddSideOrderItem(hit,AllTypes.Muffin);
						}
						if(CurrentDraggedItemType == "SideOrder_Food" && DraggingObjectID == AllTypes.Bagel && T.Order[1].Type == AllTypes.Bagel)
						{
							Tray_AddSideOrderItem(hit,AllTypes.Bagel);
						}
						// ICE CREAM
						if(CurrentDraggedItemType == "SideOrder_Food" && DraggingObjectID == AllTypes.IcecreamChocolate && T.Order[1].Type == AllTypes.IcecreamChocolate)
						{
							Tray_AddSideOrderItem(hit,AllTypes.IcecreamChocolate);
						}
						if(CurrentDraggedItemType == "SideOrder_Food" && DraggingObjectID == AllTypes.IcecreamVanilla && T.Order[1].Type == AllTypes.IcecreamVanilla)
						{
							Tray_AddSideOrderItem(hit,AllTypes.IcecreamVanilla);
						}
					}

				}
				// Start Cooking
				if(hit.transform.CompareTag("Grill"))
				{
					// Dropping raw meat onto the grill from the grill view starts it baking in the
					// first free spot.
					if(GCM.CameraPosition == 1)
					{
						if(DraggingObjectID == AllTypes.Raw_Meat)
						{
							Grill_AddBurger();
						}
					}
				}
			}
			// Runs for every release, hit or miss, so a patty dragged off the grill and dropped
			// elsewhere reappears on its spot.
			if(OriginalGrilledObject != null)
			{
				OriginalGrilledObject.ShowItem();
				OriginalGrilledObject = null;
			}
			DestroyDragObject();
			if(CurrentTray != null)
			{
				GAM.ShowArrows();
				Debug.Log("2");
			}
		}
		if(CurrentTray != null)
		{
			// Only endless mode times trays. The timer runs while the tray is in place and none of
			// the four listed popups is open.
			if(LevelMode == false)
			{
				// TIMER ON CURRENT TRAY
				if(CurrentTray.TrayInPlace == true)
				{
					if(POP_Finish_LevelMode.activeSelf == false && POP_Finish.activeSelf == false && POP_Start.activeSelf == false && POP_Quit.activeSelf == false)
					{
						TrayTimer += Time.deltaTime;
						if(TrayTimerGO.activeSelf == false)
						{
							TrayTimerGO.SetActive(true);
						}
						// The fill is the share of the 30-second limit used; 15 s gives 0.5. Past
						// 30 s the timer resets to 0 and the tray fails.
						TrayTimerGO.transform.Find("FillCircle").GetComponent<UnityEngine.UI.Image>().fillAmount = TrayTimer/30f;

						if(TrayTimer > 30f)
						{
							TrayTimer = 0f;
							TrayTimerGO.SetActive(false);
							CurrentTray.TrayFailed();
							Debug.Log("Tray Failed!");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the resource path as Type + "_DragObject_" + Types, plus "_" + Secondary when that is
	/// not None. For example, ("Grill", Raw_Meat, HotDog) loads "Grill_DragObject_Raw_Meat_HotDog".
	/// If the prefab is missing, Resources.Load returns null and Instantiate throws.
	/// </summary>
	void SpawnDragObject(RaycastHit hit, string Type, AllTypes Types, SecondaryType Secondary = SecondaryType.None)
	{
		DestroyDragObject();

		Debug.Log(Type+"_DragObject_"+Types.ToString());
		Debug.Log(Type+"_DragObject_"+Types.ToString()+"_"+Secondary.ToString());

		if(Secondary != SecondaryType.None)
		{
			DragObject = Instantiate(Resources.Load(Type+"_DragObject_"+Types.ToString()+"_"+Secondary.ToString()) as GameObject);
		}
		else
		{
			DragObject = Instantiate(Resources.Load(Type+"_DragObject_"+Types.ToString()) as GameObject);
		}
		DragObject.transform.position = hit.point;

		// These are set only after instantiation, so DestroyDragObject never sees an ID without an
		// object.
		DraggingObjectID = Types;
		DraggingObjectSecondaryID = Secondary;
		CurrentDraggedItemType = Type;

		GAM.HideAllArrows();
		GAM.ShowDragArrows();

		AM.Play_Click();
	}

	/// <summary>
	/// Resets the ID after destroying, which makes a second call a no-op even though DragObject
	/// still holds the destroyed reference.
	/// </summary>
	void DestroyDragObject()
	{
		if(DraggingObjectID != AllTypes.None)
		{
			Destroy(DragObject.gameObject);
		}
		DraggingObjectID = AllTypes.None;
		DraggingObjectSecondaryID = SecondaryType.None;
	}

	/// <summary>
	/// Fills the first spot whose CurrentItemID is 0. When every spot is busy it only logs, but the
	/// baking sound still plays.
	/// </summary>
	public void Grill_AddBurger()
	{
		bool FoundSpot = false;
		for (int i = 0; i < GrillSpots.Length; i++) 
		{
			if(GrillSpots[i].CurrentItemID == 0)
			{
				if(DraggingObjectSecondaryID == SecondaryType.Burger)
				{
					GrillSpots[i].ActivateItem(i,(int)SecondaryType.Burger);
					ItemsOnGrill_Burger++;
				}
				if(DraggingObjectSecondaryID == SecondaryType.HotDog)
				{
					GrillSpots[i].ActivateItem(i,(int)SecondaryType.HotDog);
					ItemsOnGrill_HotDog++;
				}
				if(DraggingObjectSecondaryID == SecondaryType.FishBurger)
				{
					GrillSpots[i].ActivateItem(i,(int)SecondaryType.FishBurger);
					ItemsOnGrill_FishBurger++;
				}
				FoundSpot = true;
				break;
			}
		}

		if(FoundSpot == false)
		{
			Debug.Log("Grill is full!");
		}
		AM.Play_Baking();

	}

	/// <summary>
	/// A later drop shows the top bun only when all Burger entries except the last are active; with
	/// 5 entries, indices 0 to 3 must be active. It then moves the camera to the side-order view.
	/// </summary>
	public void Burger_AddBuns(RaycastHit hit)
	{
		if(CurrentTray.CheckBurgerHasType(AllTypes.Bun_Bottom,SecondaryType.None) == false)
		{
			for (int i = 0; i < CurrentTray.Burger.Length; i++) 
			{
				if(CurrentTray.Burger[i].Type == AllTypes.Bun_Bottom)
				{
					CurrentTray.Burger[i].Object.SetActive(true);
					break;
				}
			}
		}
		else if(CurrentTray.CheckBurgerHasType(AllTypes.Bun_Bottom,SecondaryType.None) == true)
		{
			bool HasBunsSet = true;
			for (int i = 0; i < CurrentTray.Burger.Length-1; i++) 
			{
				if(CurrentTray.Burger[i].Object.active == false)
				{
					HasBunsSet = false;
				}
			}
			if(HasBunsSet == true)
			{
				for (int i = 0; i < CurrentTray.Burger.Length; i++) 
				{
					if(CurrentTray.Burger[i].Type == AllTypes.Bun_Top)
					{
						CurrentTray.Burger[i].Object.SetActive(true);
						break;
					}
				}

				Debug.Log("Burger Finished");
				Debug.Log("Tray Finished: "+CurrentTray.CheckOrder());

				GCM.SwitchCameraPosition(2);
			}
		}

		AM.Play_Dragged();
	}

	/// <summary>
	/// Activates the first inactive entry matching both type and meat kind, so repeated toppings
	/// fill in array order. When no entry is free, only the sound plays. If CheckBurger reports the
	/// burger complete, the camera moves to the side-order view.
	/// </summary>
	public void Burger_AddItem(RaycastHit hit, AllTypes ID, SecondaryType SecondaryID = SecondaryType.None)
	{
		for (int i = 0; i < CurrentTray.Burger.Length; i++) 
		{
			if(CurrentTray.Burger[i].Type == ID && CurrentTray.Burger[i].SecondaryType == SecondaryID)
			{
				if(CurrentTray.Burger[i].Object.activeSelf == false)
				{
					CurrentTray.Burger[i].Object.SetActive(true);	
					break;
				}
			}
		}

		AM.Play_Dragged();

		bool TrayFinished = CurrentTray.CheckBurger();
		if(TrayFinished == true)
		{
			GCM.SwitchCameraPosition(2);
		}
		Debug.Log("Tray Finished: "+TrayFinished);
	}

	/// <summary>
	/// Shows the matching side-food entry. Once CheckOrder reports the whole tray done, the camera
	/// returns to the grill view.
	/// </summary>
	public void Tray_AddSideOrderItem(RaycastHit hit, AllTypes ID)
	{
		for (int i = 0; i < CurrentTray.SideOrder.Length; i++) 
		{
			if(CurrentTray.SideOrder[i].Type == ID)
			{
				CurrentTray.SideOrder[i].Object.SetActive(true);
				break;
			}
		}

		bool TrayFinished = CurrentTray.CheckOrder();
		if(TrayFinished == true)
		{
			GCM.SwitchCameraPosition(1);
		}
		Debug.Log("Tray Finished: "+TrayFinished);

		AM.Play_Dragged();
	}

	/// <summary>
	/// Works the same way as Tray_AddSideOrderItem, but over DrinkOrder.
	/// </summary>
	public void Tray_AddDrinksItem(RaycastHit hit, AllTypes ID)
	{
		for (int i = 0; i < CurrentTray.DrinkOrder.Length; i++) 
		{
			if(CurrentTray.DrinkOrder[i].Type == ID)
			{
				CurrentTray.DrinkOrder[i].Object.SetActive(true);
				break;
			}
		}

		bool TrayFinished = CurrentTray.CheckOrder();
		if(TrayFinished == true)
		{
			GCM.SwitchCameraPosition(1);
		}
		Debug.Log("Tray Finished: "+TrayFinished);

		AM.Play_Dragged();
	}
		
	/// <summary>
	/// In level mode the level ends once CurrentDish reaches the dish count. The save then rises to
	/// CurrentLevel+1 only when CurrentLevel is at least the saved value minus 1. For example, with
	/// 3 saved, finishing level 3 saves 4, while finishing level 1 leaves 3 in place.
	/// </summary>
	public void SpawnCustomer()
	{
		if(LevelMode == true)
		{
			if(CurrentDish >= Levels[CurrentLevel].Dishes.Length)
			{
				Debug.Log("level Finsihed!: "+CurrentLevel);
				if(CurrentLevel >= PlayerPrefs.GetInt("Game_LevelsUnlocked")-1)
				{
					PlayerPrefs.SetInt("Game_LevelsUnlocked", CurrentLevel+1);
				}
				// ALL TRAYS FINISHED
				ShowPOP_Finish();
			}
			else
			{
				SpawnTray();
			}
		}
		else
		{
			SpawnTray();
			// Adds one to the saved lifetime tray total (a missing key counts as 0). The session
			// counter then decides whether to show the finish popup.
			PlayerPrefs.SetInt("TraysFinished",PlayerPrefs.GetInt("TraysFinished")+1);
			if(PlayerPrefs.GetInt("TraysFinished") > 0)
			{
				TraysFinished++;
				if(TraysFinished >= 1)
				{
					TraysFinished = -1;
					// ALL TRAYS FINISHED
					ShowPOP_Finish();
				}
			}
		}
	}

	/// <summary>
	/// Both modes place the tray at the same fixed world position. Level mode loads "Grill_Tray_" +
	/// the current dish name and advances CurrentDish. Endless mode uses Random.Range(1,8), which
	/// for ints gives Grill_Tray_1 to Grill_Tray_7, and restarts the timer.
	/// </summary>
	public void SpawnTray()
	{
		if(LevelMode == true)
		{
			GameObject G = Instantiate(Resources.Load("Grill_Tray_"+Levels[CurrentLevel].Dishes[CurrentDish]) as GameObject);
			G.transform.position = new Vector3(5.925f,1.044f,6.300f);
			CurrentTray = G.GetComponent<Tray>();

			CurrentDish ++;

			AM.Play_NewTray();
		}
		else
		{
			GameObject G = Instantiate(Resources.Load("Grill_Tray_"+Random.Range(1,8)) as GameObject);
			G.transform.position = new Vector3(5.925f,1.044f,6.300f);
			CurrentTray = G.GetComponent<Tray>();

			TrayTimer = 0;
			TrayTimerGO.SetActive(true);

			AM.Play_NewTray();
		}

		// The analytics event is sent only when its singleton exists in the scene.
		if(GoogleAnalyticsV4.instance != null)
		{
			GoogleAnalyticsV4.instance.LogEvent("gameplay", "Trays", "Spawn", 1);
		}
	}


	/// <summary>
	/// Clamping replays the last level once the list runs out: with 5 levels, index 4 becomes 5 and
	/// is clamped back to 4.
	/// </summary>
	public void NextLevel()
	{
		HidePOP_Finish_LevelMode();

		CurrentDish = 0;
		CurrentLevel ++;
		if(CurrentLevel >= Levels.Length)
		{
			CurrentLevel = Levels.Length-1;
		}
		SpawnTray();
	}

	/// <summary>
	/// Level mode stays paused and opens level selection. Endless mode unpauses and spawns the
	/// first tray at once.
	/// </summary>
	public void HidePOP_Start(bool IsLevelMode)
	{
		POP_Start.SetActive(false);

		LevelMode = IsLevelMode;
		AM.Play_Click();
		if(IsLevelMode == true)
		{
			ShowLevelSelection();
		}
		else
		{
			Paused = false;
			SpawnCustomer();
		}

	}

	public void RateGame()
	{
		Singleton<RatemeHandler>.Instance.SecureShowNow();

		AM.Play_Click();
	}

	/// <summary>
	/// Pauses immediately, but the popup itself appears only after the coroutine's fade-in
	/// completes.
	/// </summary>
	public void ShowPOP_Finish()
	{
		Paused = true;

		StartCoroutine(ShowPOP_Finish_IE());

		AM.Play_Finish();

		GCM.SwitchCameraPosition(1);
	}
	/// <summary>
	/// Each Hide popup method unpauses input and plays the click sound.
	/// </summary>
	public void HidePOP_Finish()
	{
		Paused = false;

		POP_Finish.SetActive(false);

		AM.Play_Click();
	}
	public void HidePOP_Finish_2()
	{
		Paused = false;

		POP_Finish_2.SetActive(false);

		AM.Play_Click();
	}
	public void HidePOP_Finish_LevelMode()
	{
		Paused = false;

		POP_Finish_LevelMode.SetActive(false);

		AM.Play_Click();
	}
	/// <summary>
	/// Needs a ScreenFader in the scene. It waits frame by frame for FadingInDone, shows the
	/// fader's ad, opens the popup for the current mode, and then fades back out.
	/// </summary>
	IEnumerator ShowPOP_Finish_IE()
	{

		ScreenFader Sf = FindObjectOfType<ScreenFader>();

		Sf.StartFadeIn();
		while(Sf.FadingInDone == false)
		{
			yield return null;
		}

		Sf.ShowAdvertisement();

		if(LevelMode == true)
		{
			POP_Finish_LevelMode.SetActive(true);

		}
		else
		{
			if(LastMenuFailed == true)
			{
				POP_Finish_2.SetActive(true);
			}
			else
			{
				POP_Finish.SetActive(true);
			}
		}
		LastMenuFailed = false;

		Sf.StartFadeOut();
	}

	public void ShowPOP_Quit()
	{
		Paused = true;

		POP_Quit.SetActive(true);

		AM.Play_Click();
	}
	public void HidePOP_Quit()
	{
		Paused = false;

		POP_Quit.SetActive(false);


		AM.Play_Click();
	}

	public void ShowLevelSelection()
	{
		// Closing the popup also sets Paused to false, so Paused is set back to true afterwards,
		// while the selection screen is up.
		HidePOP_Finish_LevelMode();
		Paused = true;

		LevelSelection.SetActive(true);
	}

	/// <summary>
	/// Called by the level-selection buttons with an index into Levels. A level above the saved
	/// Game_LevelsUnlocked stays locked; any other starts from its first dish.
	/// </summary>
	public void StartLevel(int LevelIndex)
	{
		AM.Play_Click();
		// A missing key reads as 0, so only index 0 is allowed before any level has been saved.
		if(LevelIndex > PlayerPrefs.GetInt("Game_LevelsUnlocked"))
		{
			return;
		}
		LevelSelection.SetActive(false);

		CurrentLevel = LevelIndex;
		CurrentDish = 0;
		Paused = false;
		SpawnCustomer();
	}

	public void QuitGame()
	{
		Application.Quit();
	}

	public void UnlockSideOrdersNow()
	{
		Debug.Log("Unlock Side Orders");

		// The video ad is requested only while the saved flag reads 0, which includes a missing
		// key.
		if(PlayerPrefs.GetInt("SideOrdersUnlocked") == 0)
		{
			VideoAdHandler.instance.ShowAdvertisement();
		}
	}

}
