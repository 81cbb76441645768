/*
 * Holds the serializable inspector references that the game scene uses. These are the obstacle
 * prefabs, the player with its two cameras, the color switcher and star, the game container, a
 * color palette, the particle objects for collecting a star or color, and the two collect sound
 * clips. It holds no logic, only the fields Unity fills in from the inspector.
 */
using UnityEngine;

[System.Serializable]
public class GameComponents
{
	/// <summary>
	/// Both headers appear stacked above the first obstacle field in the inspector.
	/// </summary>
	[Header("Preabs GameObj")]
	[Header("Game Obstacles")]
	public GameObject _goFinishLine;
	public GameObject _goCircle;
	public GameObject _goSquare;
	public GameObject _goCrossLeft;
	public GameObject _goLine;

	public GameObject _goCircleDots;
	public GameObject _goSquareDots;
	public GameObject _goCircleDouble;
	public GameObject _goSquareDotMoveable;
	public GameObject _goCircleTripple;
	
	public GameObject _goCircleSmall;
	public GameObject _goCircleBig;
	public GameObject _goCircleDoubleH;
	public GameObject _goCircleDoubleV;
	public GameObject _goCrossRight;
	public GameObject _goSquareBig;
	public GameObject _goSquareSmall;
	public GameObject _goSquareDotBig;
	public GameObject _goSquareDotSmall;

	public GameObject _goSquareDotCircle;
	public GameObject _goCircleDotDouble;
	public GameObject _goCircleDoubleSmallBigH;
	public GameObject _goCircleDoubleBigSmallH;
	public GameObject _goCrossDouble;

	public GameObject _goCircleDotScale;
	public GameObject _goCircleDotTripple;
	[Header("Game PLayer")]
	public GameObject _goPlayer;
	public GameObject _goCamera;
	public GameObject _goCameraSecond;

	[Header("Game Other")]
	public GameObject _goColorSwitcher;
	public GameObject _goStar;

	[Header("Scene GameObj")]
	public GameObject _goGameContainer;
	
	[Header("Colors")]
	public Color[] _colors;
	
	[Header("ParticleSystems")]
	public GameObject _goPsGetStar;
	public GameObject _goPsGetColor;
	
	[Header("Audio Effects")]
	public AudioClip _auxCollectStar;
	public AudioClip _auxCollectSwitcher;
}
