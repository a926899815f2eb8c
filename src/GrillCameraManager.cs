/*
 * Eases the main camera toward one of two preset transforms, grill or side orders, chosen by
 * SwitchCameraPosition. Update lerps position and each Euler angle by Time.deltaTime every frame.
 */
using UnityEngine;

public class GrillCameraManager : MonoBehaviour {

	private GrillManager GM;

	public Transform MainCamera;
	public Transform CameraPosition_Grill;
	public Transform CameraPosition_SideOrders;
	
	private Transform CurrentCameraTarget;
	public int CameraPosition = 1;

	public GameObject Button_GoToSideOrders;
	public GameObject Button_GoToGrill;

	void Start () {
		GM = GetComponent<GrillManager>();

		SwitchCameraPosition(1);
	}

	public void SwitchCameraPosition(int ID) {
		CameraPosition = ID;

		if(ID == 1) {
			CurrentCameraTarget = CameraPosition_Grill;
		} 
		// An ID other than 1 or 2 keeps the previous target but still stores the ID and plays the
		// click.
		if(ID == 2) {
			CurrentCameraTarget = CameraPosition_SideOrders;
		} 
		GM.AM.Play_Click();
	}

	void Update () {
		// Each frame covers about deltaTime of the remaining gap, roughly 1/60 at 60 fps, so the
		// camera slows as it nears the target.
		MainCamera.position = Vector3.Lerp(MainCamera.position, CurrentCameraTarget.position, Time.deltaTime);
		Vector3 From = MainCamera.eulerAngles, To = CurrentCameraTarget.eulerAngles;
		MainCamera.eulerAngles = new Vector3(Mathf.LerpAngle(From.x, To.x, Time.deltaTime), Mathf.LerpAngle(From.y, To.y, Time.deltaTime), Mathf.LerpAngle(From.z, To.z, Time.deltaTime));
	}
}
