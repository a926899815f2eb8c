/*
 * Opens the shared more-games screen when hooked to a UI button.
 */
using UnityEngine;
using WelbeVel.Common;

public class MoreGamesButton : MonoBehaviour
{
	public void ShowMoreGames()
	{
		Singleton<MoreGamesManager>.Instance.Show();
	}
}
