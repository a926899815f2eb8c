using UnityEngine;
using System;

/// <summary>
/// A customer's tray: the burger layers, the drink and side that were ordered, and every drink and
/// side object it can show. Once the whole order is on it, the tray is served and the next
/// customer comes.
/// </summary>
public class Tray : MonoBehaviour
{
	[Serializable]
	public class TrayItem
	{
		public GrillManager.AllTypes Type;
		public GrillManager.SecondaryType SecondaryType;
		public GameObject Object;
	}

	public GrillManager.SecondaryType MeatType;
	/// <summary>
	/// Layers bottom to top; the last is the top bun where the order has one.
	/// </summary>
	public TrayItem[] Burger;
	/// <summary>
	/// [0] the drink and [1] the side; their objects are the DrinkOrder and SideOrder entries of
	/// that type.
	/// </summary>
	public TrayItem[] Order;
	public TrayItem[] DrinkOrder;
	public TrayItem[] SideOrder;

	[HideInInspector]public bool TrayInPlace;

	void Start()
	{
		TrayInPlace = true;
	}

	void Update()
	{
		if(TrayInPlace == true && CheckOrder() == true)
		{
			GrillManager.Instance.AM.Play_TrayFinish();
			LeaveScene();
		}
	}

	/// <summary>
	/// A showing layer of that type, and of that secondary type unless None.
	/// </summary>
	public bool CheckBurgerHasType(GrillManager.AllTypes Type, GrillManager.SecondaryType Secondary)
	{
		return FindLayer(Type, Secondary, true);
	}

	public bool CheckBurgerNeedType(GrillManager.AllTypes Type, GrillManager.SecondaryType Secondary)
	{
		return FindLayer(Type, Secondary, false);
	}

	bool FindLayer(GrillManager.AllTypes Type, GrillManager.SecondaryType Secondary, bool OnlyShowing)
	{
		for (int i = 0; i < Burger.Length; i++)
		{
			if(Burger[i].Type == Type && (Secondary == GrillManager.SecondaryType.None || Burger[i].SecondaryType == Secondary) && (OnlyShowing == false || Burger[i].Object.activeSelf == true))
			{
				return true;
			}
		}
		return false;
	}

	public bool CheckBurger()
	{
		for (int i = 0; i < Burger.Length; i++)
		{
			if(Burger[i].Object.activeSelf == false)
			{
				return false;
			}
		}
		return true;
	}

	public bool CheckOrder()
	{
		return CheckBurger() && Order[0].Object.activeSelf && Order[1].Object.activeSelf;
	}

	/// <summary>
	/// The tray's time ran out: the next finish popup tells so.
	/// </summary>
	public void TrayFailed()
	{
		GrillManager.Instance.LastMenuFailed = true;
		LeaveScene();
	}

	void LeaveScene()
	{
		Destroy(gameObject);
		GrillManager.Instance.SpawnCustomer();
	}
}
