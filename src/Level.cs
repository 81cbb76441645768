/*
 * A Unity asset holding one level's data: grid size, cell arrays, balloon sets, tutorial hints,
 * score thresholds, game-mode flags with their limits, and which boosters are enabled.
 */
using UnityEngine;

public class Level : ScriptableObject 
{
	/// <summary>
	/// HideInInspector only hides fields in the Inspector; Unity still serializes these public
	/// fields, so their values stay in the asset.
	/// </summary>
	[HideInInspector]public int maxRow, maxCol;
	public int color;

	[HideInInspector]public int[] world, block, vir;
	public int[] balloons, balloonsBonus;
	[HideInInspector]public int[] balloonsExtra;
	[HideInInspector]public int[] tutorialBalloon, tutorialHandPosition,tutorialHandAnimation, tutorialBoosterPosition, tutorialBoosterAnimation;

	public int minScore, midScore, maxScore;

	[HideInInspector]public bool checkBallon, tutorial, tutorialMode, tutorialBooster, moveMode, timeMode, blocksMode, defineBalloons;
	[HideInInspector]public int blocksCount;
	public int time, move;

	[HideInInspector]public bool escapeMode, fallMode;
	public int escOrFallCount;
	public bool defineFallObj;
	public int croissant, sandwich;

	[HideInInspector]public bool wrap;
	
	[HideInInspector]public bool boosterPin, boosterSpectrum, boosterSlingshot, boosterSwap, boosterScissors, boosterFan, boosterDynamite, boosterShuffle, addPropperler;
	[HideInInspector] public int[] tutorialTxt;
}
