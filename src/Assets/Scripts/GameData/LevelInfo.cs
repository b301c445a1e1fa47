/*
 * Serializable pair of level number and difficulty type that identifies one level.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
	public int levelNumber;
	public LevelType levelType;
}
