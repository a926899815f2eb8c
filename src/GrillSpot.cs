/*
 * Manages one grill slot: ActivateItem records a SecondaryType value, shows only ItemsInSpot[ID-1]
 * and starts it baking, and ResetGrillSpot frees the slot by setting ID 0.
 */
using UnityEngine;

public class GrillSpot : MonoBehaviour 
{
	public int CurrentItemID;
	public ItemInfo[] ItemsInSpot;

	public GameObject GrillSpotArrow;
	public GameObject GrillSpotTimer;

	public ParticleSystem PS;

	public void ActivateItem(int Index, int ID)
	{
		CurrentItemID = ID;
		for (int i = 0; i < ItemsInSpot.Length; i++) 
		{
			ItemsInSpot[i].gameObject.SetActive(false);
		}
		ItemsInSpot[ID-1].gameObject.SetActive(true);
		ItemsInSpot[ID-1].GrillSpotIndex = Index;
		ItemsInSpot[ID-1].StartBaking();
	}

	public void ResetGrillSpot()
	{
		CurrentItemID = 0;
	}
}
