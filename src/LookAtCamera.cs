using UnityEngine;

/// <summary>
/// Keeps a billboard facing the LOOK target.
/// </summary>
public class LookAtCamera : MonoBehaviour 
{
	public Transform LOOK;
	// Use this for initialization
	void Start () 
	{
			
	}
	
	// Update is called once per frame
	void Update () 
	{
		this.transform.LookAt(LOOK,Vector3.up);
		// LookAt points +Z at the target; the half turn makes the front face it instead.
		this.transform.Rotate(0,180,0);
	}
}
