// Stand-in for the maker's shared library (WelbeVel.Common, WelbeVel.Rateme), which can't be had
// here: the singleton lookup, and a more-games screen and a rate-me dialog that print what they
// would show.
using System;
using UnityEngine;

namespace WelbeVel.Common
{
	/// <summary>The scene's T, or a new one on an object of its own when there is none.</summary>
	public static class Singleton<T> where T : MonoBehaviour, new()
	{
		public static T Instance => UnityEngine.Object.FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
	}

	public class MoreGamesManager : MonoBehaviour
	{
		public void Show() => Console.WriteLine("More games: the maker's other games");
	}
}

namespace WelbeVel.Rateme
{
	public class RatemeHandler : MonoBehaviour
	{
		public void SecureShowNow() => Console.WriteLine("Rate me: the store page to rate the game");
	}
}
