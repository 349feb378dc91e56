/*
 * Serializable per-level progress record holding unlock and completion flags, the star count, one
 * flag per star and the coin count. Clone copies every field into a new object, which LevelControl
 * uses for checkpoints.
 */
using System;
using UnityEngine;


[Serializable]
public class LevelData{

	public bool isActive;
	public bool isCompleted;

	public int levelNumber;

	public bool isLocked;
	public int numStars;
	/// <summary>
	/// True while the star is still uncollected; LevelControl sets it false when the star is picked
	/// up.
	/// </summary>
	public bool isStar1 = true;
	public bool isStar2 = true;
	public bool isStar3 = true;
	public int numCoins;

	public LevelData Clone(){
		return new LevelData(){
			isActive = isActive,
			isCompleted = isCompleted,
			levelNumber = levelNumber,
			numStars = numStars,
			isStar1 = isStar1,
			isStar2 = isStar2,
			isStar3 = isStar3,
			numCoins = numCoins,
			isLocked = isLocked
		};
	}
}
