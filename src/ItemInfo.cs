/*
 * Times one grill item's baking. The component stays disabled until StartBaking; Update then adds
 * frame time until BakingTime seconds pass (5 by default), when BakingComplete swaps to Mats[1],
 * shows the spot's arrow and disables itself. It reaches its spot through the GrillManager found
 * in Awake plus GrillSpotIndex, so that index must be set before baking starts. ResetItem restores
 * Mats[0] and sets the index to -1.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour 
{
	public Material[] Mats;
	[HideInInspector]public bool Baking;
	[HideInInspector]public bool Baked;
	public float BakingTime = 5;
	private float tim;

	MeshRenderer MR;
	GrillManager GM;
	public int GrillSpotIndex = -1;

	void Awake()
	{
		this.enabled = false;
		GM = FindObjectOfType<GrillManager>();
		MR = gameObject.GetComponent<MeshRenderer>();
		ResetItem();
	}
	public void Update()
	{
		if(Baking == false)
		{
			return;
		}
		tim += Time.deltaTime;
		if(tim >= BakingTime)
		{
			BakingComplete();
		}
	}

	public void StartBaking() 
	{
		this.enabled = true;
		Baking = true;
		GM.GrillSpots[GrillSpotIndex].GrillSpotTimer.SetActive(true);
		GM.GrillSpots[GrillSpotIndex].PS.gameObject.SetActive(true);
	}
	public void BakingComplete() 
	{
		this.enabled = false;
		Baking = false;
		Baked = true;
		tim = 0;

		MR.material = Mats[1];

		GM.GrillSpots[GrillSpotIndex].GrillSpotArrow.SetActive(true);
		GM.GrillSpots[GrillSpotIndex].GrillSpotTimer.SetActive(false);

		GM.AM.Play_BakingDone();

		Debug.Log("BakingComplete");
	}

	public void ResetItem()
	{
		if(GrillSpotIndex != -1)
		{
			GM.GrillSpots[GrillSpotIndex].GrillSpotArrow.SetActive(false);
			GM.GrillSpots[GrillSpotIndex].GrillSpotTimer.SetActive(false);
			GM.GrillSpots[GrillSpotIndex].PS.gameObject.SetActive(false);
		}

		MR.material = Mats[0];
		Baked = false;
		tim = 0;
		GrillSpotIndex = -1;
	}

	public void ShowItem()
	{
		gameObject.SetActive(true);
	}
	public void HideItem()
	{
		gameObject.SetActive(false);
	}
}
