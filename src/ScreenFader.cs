using UnityEngine;
using Fyber;

/// <summary>
/// A full-screen overlay that covers the screen while a finish popup opens. StartFadeIn raises it
/// over FadeTime seconds, then sets FadingInDone; StartFadeOut lowers and hides it.
/// </summary>
public class ScreenFader : MonoBehaviour
{
	public CanvasGroup Overlay;
	public float FadeTime = 0.5f;
	[HideInInspector]public bool FadingInDone;

	/// <summary>
	/// 1 while fading in, -1 while fading out, 0 when still.
	/// </summary>
	int FadeDirection;

	public void StartFadeIn()
	{
		FadingInDone = false;
		FadeDirection = 1;
		Overlay.gameObject.SetActive(true);
	}

	public void StartFadeOut()
	{
		FadeDirection = -1;
	}

	void Update()
	{
		if(FadeDirection == 0)
		{
			return;
		}
		Overlay.alpha += FadeDirection*Time.deltaTime/FadeTime;
		if(Overlay.alpha >= 1)
		{
			Overlay.alpha = 1;
			FadeDirection = 0;
			FadingInDone = true;
		}
		if(Overlay.alpha <= 0)
		{
			Overlay.alpha = 0;
			FadeDirection = 0;
			Overlay.gameObject.SetActive(false);
		}
	}

	public void ShowAdvertisement()
	{
		AdNetwork.ShowInterstitial();
	}
}
