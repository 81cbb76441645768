// Palette entries 0-3 in this order (Element, Game.GetColor).
public enum eColor
{
	_eRed,
	_eYellow,
	_eBlue,
	_eGreen,
}

public enum eDotState
{
	_eWait,
	_eRise,
	_eFall,
}

public enum eMessageType
{
	_eNoStars,
	_eLockedLevel,
	_eMoney,
}

// Obstacle kinds; the numbers are what the level files store.
public enum eElementEditor
{
	_eCircle					= 0,
	_eSquare					= 1,
	_eCrossLeft					= 2,
	_eLine						= 3,
	_eCircleDots				= 4,
	_eSquareDots				= 5,
	_eCircleDouble				= 6,
	_eCircleTripple				= 7,
	_eCircleSmall				= 8,
	_eCircleBig					= 9,
	_eCircleDoubleH				= 10,
	_eCircleDoubleV				= 11,
	_eCrossRight				= 12,
	_eSquareBig					= 13,
	_eSquareSmall				= 14,
	_eSquareDotBig				= 15,
	_eSquareDotSmall			= 16,
	_eSquareDotCircle			= 17,
	_eCircleDotDouble			= 18,
	_eCircleDoubleSmallBigH		= 19,
	_eCircleDoubleBigSmallH		= 20,
	_eCrossDouble				= 21,
	_eCircleDotScale			= 22,
	_eCircleDotTripple			= 23,
}

public enum eBevSpeed
{
	_eNormal,
	_eSlow,
	_eHigh,
}

public enum eBehavior
{
	_eLeft,
	_eRight,
	_eRandom,
	_eMoveLeft,
	_eMoveRight,
	_eDots,
}

public enum eRotateType
{
	_eRotation,
	_eStop,
	_eReversedRotation,
	_eMoveRotation,
}

public enum eAnimationType
{
	_eUnityAnimation,
}

// Element types of level-data arrays that nothing reads.
public enum eSpeed
{
}

public enum eRotation
{
}

public enum eColorLevel
{
}
