/*
 * Swings its object about the z axis at 120 degrees per second. It reverses when the angle enters
 * 30–60 degrees on one side or 300–330 degrees on the other.
 */
using UnityEngine;

public class PE_UIShaker : MonoBehaviour
{
	float RotateAmount = 45;

	bool RotLeft;

	float start;

	Transform Tr;
	// Use this for initialization
	void Start () 
	{
		Tr = this.transform;

		start = this.transform.eulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(RotLeft == true)
		{
			Tr.Rotate(0,0,120*Time.deltaTime);
			if(Tr.eulerAngles.z > 30)
			if(Tr.eulerAngles.z < 60)
			{
				RotLeft = false;
			}
		}
		else
		{
			Tr.Rotate(0,0,-120*Time.deltaTime);
			if(Tr.eulerAngles.z < 330)
			if(Tr.eulerAngles.z > 300)
			{
				RotLeft = true;
			}
		}
	}
}
