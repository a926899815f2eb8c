/*
 * Shows hint arrows that point the player at the next ingredient or station for the current tray's
 * order, driven by the GrillManager on the same object. ShowArrows hides every arrow, then lights
 * arrows for a missing drink, a missing side, and the next burger step in order: bottom bun, meat,
 * missing toppings, then the top bun. ShowDragArrows instead marks where a dragged item may be
 * dropped. Both read GM's tray state; ShowArrows fetches GM itself if it is called before Start.
 */
using UnityEngine;

public class GrillArrowManager : MonoBehaviour {
	
	private GrillManager GM;

	public GameObject Arrow_Lettuce;
	public GameObject Arrow_Cheese;
	public GameObject Arrow_Burger;
	public GameObject Arrow_Bacon;
	public GameObject Arrow_Tomato;
	public GameObject Arrow_Buns;
	public GameObject Arrow_Soda;
	public GameObject Arrow_Coffee;
	public GameObject Arrow_Milk;
	public GameObject Arrow_Slush;
	public GameObject Arrow_Fries;
	public GameObject Arrow_Nuggets;
	public GameObject Arrow_Rings;
	
	public GameObject Arrow_Tray;
	public GameObject Arrow_Grill;

	public GameObject Arrow_HotDog;
	public GameObject Arrow_FishBurger;

	public GameObject Arrow_Muffin;
	public GameObject Arrow_Bagel;
	public GameObject Arrow_IcecreamChocolate;
	public GameObject Arrow_IcecreamVanilla;

	void Start () {

		GM = GetComponent<GrillManager>();
		HideAllArrows();

		// Arrows appear at startup only when a tray already exists; otherwise they stay hidden
		// until ShowArrows is called.
		if(GM.CurrentTray != null) {
			ShowArrows();
			Debug.Log("3");
		}

	}
	
	/// <summary>
	/// Every arrow field must be assigned, as each one is dereferenced here.
	/// </summary>
	public void HideAllArrows() {
		Arrow_Lettuce.SetActive(false);
		Arrow_Cheese.SetActive(false);
		Arrow_Burger.SetActive(false);
		Arrow_Bacon.SetActive(false);
		Arrow_Tomato.SetActive(false);
		Arrow_Buns.SetActive(false);

		Arrow_Soda.SetActive(false);
		Arrow_Coffee.SetActive(false);
		Arrow_Milk.SetActive(false);
		Arrow_Slush.SetActive(false);
		
		Arrow_Fries.SetActive(false);
		Arrow_Nuggets.SetActive(false);
		Arrow_Rings.SetActive(false);
		
		Arrow_Tray.SetActive(false);
		Arrow_Grill.SetActive(false);

		Arrow_HotDog.SetActive(false);
		Arrow_FishBurger.SetActive(false);
		Arrow_Muffin.SetActive(false);
		Arrow_Bagel.SetActive(false);
		Arrow_IcecreamChocolate.SetActive(false);
		Arrow_IcecreamVanilla.SetActive(false);
	}

	/// <summary>
	/// Does not hide other arrows first, so these are added to whatever is already shown. Raw meat
	/// points to the grill. Cooked meat points to the tray only when the burger has a bottom bun
	/// and no cooked meat yet. Any other dragged item points to the tray.
	/// </summary>
	public void ShowDragArrows() {

		if(GM.DraggingObjectID == GrillManager.AllTypes.Raw_Meat) {
			Arrow_Grill.SetActive(true);
		}else if(GM.DraggingObjectID == GrillManager.AllTypes.Baked_Meat) {
			if(GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Bun_Bottom, GrillManager.SecondaryType.None) && !GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Baked_Meat, GrillManager.SecondaryType.None)) {
				Arrow_Tray.SetActive(true);
			}
		}else {
			Arrow_Tray.SetActive(true);
		}
	}
	
	public void ShowArrows() {

		// Cleared when the order needs no top bun or when any needed topping is still missing, so
		// the top-bun arrow is the last burger step.
		bool ShowTopBun = true;

		if(GM == null) {
			GM = GetComponent<GrillManager>();
		}
		if(!GM.CurrentTray.CheckBurgerNeedType(GrillManager.AllTypes.Bun_Top, GrillManager.SecondaryType.None)) {
			ShowTopBun = false;
		}
		
		HideAllArrows();

		// If the drink slot has no object, the method ends with every arrow hidden, including side
		// and burger arrows.
		if(GM.CurrentTray.Order[0].Object == null) {
			return;
		}

		//Check Drink
		if(GM.CurrentTray.Order[0].Object.activeSelf == false) {
			
			// A slot's arrow shows only while its object is inactive, and only the arrow matching
			// the slot's type is lit.
			if(GM.CurrentTray.Order[0].Type == GrillManager.AllTypes.Coffee) {
				Arrow_Coffee.SetActive(true);
			}
			if(GM.CurrentTray.Order[0].Type == GrillManager.AllTypes.Milk) {
				Arrow_Milk.SetActive(true);
			}
			if(GM.CurrentTray.Order[0].Type == GrillManager.AllTypes.Slush) {
				Arrow_Slush.SetActive(true);
			}
			if(GM.CurrentTray.Order[0].Type == GrillManager.AllTypes.Soda) {
				Arrow_Soda.SetActive(true);
			}
			
		}
		
		//Check Sides
		if(GM.CurrentTray.Order[1].Object.activeSelf == false) {

			if(GM.CurrentTray.Order[1].Type == GrillManager.AllTypes.Fries) {
				Arrow_Fries.SetActive(true);
			}
			if(GM.CurrentTray.Order[1].Type == GrillManager.AllTypes.Nuggets) {
				Arrow_Nuggets.SetActive(true);
			}
			if(GM.CurrentTray.Order[1].Type == GrillManager.AllTypes.Rings) {
				Arrow_Rings.SetActive(true);
			}

			if(GM.CurrentTray.Order[1].Type == GrillManager.AllTypes.Muffin) {
				Arrow_Muffin.SetActive(true);
			}
			if(GM.CurrentTray.Order[1].Type == GrillManager.AllTypes.Bagel) {
				Arrow_Bagel.SetActive(true);
			}
			if(GM.CurrentTray.Order[1].Type == GrillManager.AllTypes.IcecreamChocolate) {
				Arrow_IcecreamChocolate.SetActive(true);
			}
			if(GM.CurrentTray.Order[1].Type == GrillManager.AllTypes.IcecreamVanilla) {
				Arrow_IcecreamVanilla.SetActive(true);
			}
			
		}
		
		
		//Buns
		
		if(GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Bun_Bottom, GrillManager.SecondaryType.None) == false) {
			// Without a bottom bun, only the bun arrow is added and the method returns, so meat
			// and topping arrows wait for it.
			Arrow_Buns.SetActive(true);
			return;
		}
		
		// With cooked meat missing, the arrow for the tray's meat type shows only if the grill
		// count for that type is 0 or less. For example, MeatType Burger with ItemsOnGrill_Burger
		// at 1 shows no meat arrow.
		if(GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Baked_Meat, GrillManager.SecondaryType.None) == false) {

			if(GM.CurrentTray.MeatType == GrillManager.SecondaryType.Burger && GM.ItemsOnGrill_Burger <= 0) {
				Arrow_Burger.SetActive(true);
			}

			if(GM.CurrentTray.MeatType == GrillManager.SecondaryType.HotDog && GM.ItemsOnGrill_HotDog <= 0) {
				Arrow_HotDog.SetActive(true);
			}

			if(GM.CurrentTray.MeatType == GrillManager.SecondaryType.FishBurger && GM.ItemsOnGrill_FishBurger <= 0) {
				Arrow_FishBurger.SetActive(true);
			}

		}else if(GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Baked_Meat, GrillManager.SecondaryType.None) == true) {
			
			// Each topping the order needs but the burger lacks gets its arrow. Several can show
			// at once, and any of them suppresses the top-bun arrow.
			if(GM.CurrentTray.CheckBurgerNeedType(GrillManager.AllTypes.Bacon, GrillManager.SecondaryType.None) && GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Bacon, GrillManager.SecondaryType.None) == false) {
				Arrow_Bacon.SetActive(true);
				ShowTopBun = false;
			}
			
			if(GM.CurrentTray.CheckBurgerNeedType(GrillManager.AllTypes.Tomato, GrillManager.SecondaryType.None) && GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Tomato, GrillManager.SecondaryType.None) == false) {
				Arrow_Tomato.SetActive(true);
				ShowTopBun = false;
			}
			
			if(GM.CurrentTray.CheckBurgerNeedType(GrillManager.AllTypes.Cheese, GrillManager.SecondaryType.None) && GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Cheese, GrillManager.SecondaryType.None) == false) {
				Arrow_Cheese.SetActive(true);
				ShowTopBun = false;
			}
			
			if(GM.CurrentTray.CheckBurgerNeedType(GrillManager.AllTypes.Lettuce, GrillManager.SecondaryType.None) && GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Lettuce, GrillManager.SecondaryType.None) == false) {
				Arrow_Lettuce.SetActive(true);
				ShowTopBun = false;
			}

			// Reached only with cooked meat present and no needed topping missing; the bun arrow
			// then stands for the top bun, unless it is already on.
			if(ShowTopBun == true) {
				if(GM.CurrentTray.CheckBurgerHasType(GrillManager.AllTypes.Bun_Top, GrillManager.SecondaryType.None) == false) {
					Arrow_Buns.SetActive(true);
				}
			}
		}
	}
}
