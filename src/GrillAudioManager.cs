using UnityEngine;

public class GrillAudioManager : MonoBehaviour {

	public AudioSource AS_Music;
	public AudioSource AS_Sounds;

	/// <summary>
	/// Each clip goes through PlayOneShot on AS_Sounds, so overlapping effects layer instead of
	/// cutting each other off; AS_Music is not used here.
	/// </summary>
	public AudioClip ClickSound;		//Clicked Category
	public AudioClip BakingSound;		//Press on baking
	public AudioClip BakingDone;		//Start Baking Button
	public AudioClip TrayFinish;		//Put Food on the tray
	public AudioClip DraggedSound;		//Drag food to tray
	public AudioClip NewTray;			//New TRay
	public AudioClip FinishSound;		//Finish Level


	public void Play_Click() {
		AS_Sounds.PlayOneShot(ClickSound);
	}

	public void Play_Baking() {
		AS_Sounds.PlayOneShot(BakingSound);
	}

	public void Play_BakingDone() {
		AS_Sounds.PlayOneShot(BakingDone);
	}

	public void Play_TrayFinish() {
		AS_Sounds.PlayOneShot(TrayFinish);
	}

	public void Play_Dragged() {
		AS_Sounds.PlayOneShot(DraggedSound);
	}

	public void Play_NewTray() {
		AS_Sounds.PlayOneShot(NewTray);
	}

	public void Play_Finish() {
		AS_Sounds.PlayOneShot(FinishSound);
	}
}
