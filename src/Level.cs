/*
 * Serializable holder for one level's dishes as plain integers.
 */
using System;

[Serializable]
public class Level {
	public int[] Dishes;
}
