using UnityEngine;
using Fyber;

/// <summary>
/// Unlocks the side orders for a watched rewarded video.
/// </summary>
public class VideoAdHandler : MonoBehaviour
{
	public static VideoAdHandler instance;

	void Awake()
	{
		instance = this;
	}

	public void ShowAdvertisement()
	{
		AdNetwork.ShowRewardedVideo(VideoWatched);
	}

	void VideoWatched()
	{
		PlayerPrefs.SetInt("SideOrdersUnlocked", 1);
		GrillManager.Instance.UnlockSideOrders.SetActive(false);
	}
}
