/*
 * Holds one level's layout, copied from a LevelConfigData asset, and turns it into grid positions
 * and batched tk2d sprites for several static layers. loadLevelFromAssetData must run first,
 * because it stores the GameConfig that the position, init and build methods read. It also sets
 * the grid to one column with a row per element and computes the world scale. One of initLevel,
 * initLevelWithShadows or initWithOutBatching then sizes the position tables and fills them
 * through getPositionX and getPositionY; the batching variants also attach sprite arrays to the
 * given objects. The create methods then call a build step that places the layer object, switches
 * off collider generation and builds its batcher. Each per-tile helper writes one
 * tk2dBatchedSprite into a batcher slot indexed by tile position, so that batcher must already be
 * sized by an init or layer method.
 */
using UnityEngine;
using System;

/// <summary>
/// Unity component holding the level's element, speed, rotation and colour arrays, the position
/// tables derived from them, and the batchers each layer is built into.
/// </summary>
public class LevelConfig : MonoBehaviour
{
	public Color _cLight;
	public Color _cDark;
	public int[] _iElements = null;
	public int[] _iColor = null;
	/// <summary>
	/// Set by loadLevelFromAssetData to the number of elements, so each row is one element.
	/// </summary>
	public int _iTOTAL_ROWS;
	/// <summary>
	/// Fixed to 1 by loadLevelFromAssetData, so every grid built here is a single column of
	/// _iTOTAL_ROWS tiles.
	/// </summary>
	public int _iTOTAL_COLS;
	public eElementEditor[] _eElements = null;
	public eSpeed[] _eSpeed = null;
	public eRotation[] _eRotation = null;
	public eColorLevel[] _eColor = null;
	public eColorLevel _eStartColor = 0;
	public bool _bStarChangeColor = false;
	public int _iSavedScore = 0;
	public int[] _iSavedGameObject = null;
	/// <summary>
	/// Allocated as columns by rows by the init methods and indexed [x, y].
	/// </summary>
	public int[,] _iLevelWorld = null;
	/// <summary>
	/// Type of the previous random jewel, kept between calls so that consecutive jewels differ. It
	/// starts at 0, so the first jewel drawn is never type 0.
	/// </summary>
	private int _iLastJewelType = 0;
	/// <summary>
	/// Assigned only by loadLevelFromAssetData; the init, create and position methods dereference
	/// it, so calling them before a successful load throws.
	/// </summary>
	private GameConfig _confGame;

	/// <summary>
	/// True after a successful loadLevelFromAssetData and false after one that rejected a null
	/// argument.
	/// </summary>
	public bool _bLevelWasLoaded
	{
		get; set;
	}

	/// <summary>
	/// Copies the asset's four arrays into fresh arrays owned by this component, so later changes
	/// here do not reach the asset, then derives the grid size and scale. If either argument is
	/// null it returns false and leaves the arrays untouched. Each array in the asset must be
	/// non-null, or reading its Length throws.
	/// </summary>
	[SerializeField]
	public bool loadLevelFromAssetData(LevelConfigData _scrLevelData, GameConfig _scrConfGame)
	{
		// Set before the checks; each null case below clears it again.
		_bLevelWasLoaded = true;
		if (_scrLevelData == null)
		{
			_bLevelWasLoaded = false;
			return _bLevelWasLoaded;
		}
		if (_scrConfGame == null)
		{
			_bLevelWasLoaded = false;
			return _bLevelWasLoaded;
		}

		_confGame = _scrConfGame;
		// Rows come from the element array alone; the colour, rotation and speed arrays are copied
		// at their own lengths and are not checked against it.
		_iTOTAL_ROWS = _scrLevelData._eElements.Length;
		_iTOTAL_COLS = 1;

		_eElements = new eElementEditor[_scrLevelData._eElements.Length];
		_eColor = new eColorLevel[_scrLevelData._eColor.Length];
		_eRotation = new eRotation[_scrLevelData._eRotation.Length];
		_eSpeed = new eSpeed[_scrLevelData._eSpeed.Length];

		// These are element-by-element copies of enum values, so this component's arrays are
		// independent of the asset's.
		for (int i = 0; i < _scrLevelData._eElements.Length; i++)
		{
			_eElements[i] = _scrLevelData._eElements[i];
		}
		for (int i = 0; i < _scrLevelData._eColor.Length; i++)
		{
			_eColor[i] = _scrLevelData._eColor[i];
		}

		for (int i = 0; i < _scrLevelData._eRotation.Length; i++)
		{
			_eRotation[i] = _scrLevelData._eRotation[i];
		}
		for (int i = 0; i < _scrLevelData._eSpeed.Length; i++)
		{
			_eSpeed[i] = _scrLevelData._eSpeed[i];
		}

		// Needs _confGame and both grid sizes, which is why it runs after they are set.
		createScaledVector();
		return _bLevelWasLoaded;
	}

	public bool LoadSavedLevel(bool _bClassic, GameConfig _scrConfGame)
	{
		// Reads the stored string for the current TmpData._iLevelId under the classic or story key
		// prefix.
		string strLevelData = string.Empty;
		if (_bClassic)
		{
			strLevelData = SelectionData.LoadLevel(SelectionData._LEVEL_CLASSIC + TmpData._iLevelId);
		}
		else
		{
			strLevelData = SelectionData.LoadLevel(SelectionData._LEVEL_STORY + TmpData._iLevelId);
		}
		// Returns the flag left by the last loadLevelFromAssetData; the string read above does not
		// change it.
		return _bLevelWasLoaded;
	}

	//========================================================================================================================================
	private bool isBlankTile(int _type)
	{
		// Only -1 marks a blank tile; every other value, including other negatives, is not blank.
		if (_type == -1)
		{
			return true;
		}
		return false;
	}
	//========================================================================================================================================
	public void initLevel(GameObject _goGameStatic, tk2dSpriteCollectionData _tk2dCollection)
	{
		// The level grid is exactly columns by rows, while the position tables below get
		// _iDefIntVal extra slots in each dimension.
		_iLevelWorld = new int[_iTOTAL_COLS, _iTOTAL_ROWS];
		_goGameWorldStatic = _goGameStatic;
		_v3AllGameObjectPosition = new Vector3[(_iTOTAL_COLS + _confGame._iDefIntVal), (_iTOTAL_ROWS + _confGame._iDefIntVal)];
		_v3AllStaticObjectPosition = new Vector3[(_iTOTAL_COLS + _confGame._iDefIntVal), (_iTOTAL_ROWS + _confGame._iDefIntVal)];
		// One batched sprite slot per tile; the per-tile helpers index these arrays by tile
		// position.
		int iTotalTilesCount = _iTOTAL_COLS * _iTOTAL_ROWS;

		// The given object must carry a tk2dStaticSpriteBatcher, and its previous sprite array is
		// replaced.
		_tk2dStaticBatcher = _goGameWorldStatic.GetComponent<tk2dStaticSpriteBatcher>();
		_tk2dStaticBatcher.batchedSprites = new tk2dBatchedSprite[iTotalTilesCount];
		_tk2dSpriteCollection = _tk2dCollection;
		// Runs last because it writes into the tables allocated above.
		initAllPositions();
	}
	//========================================================================================================================================
	public void initLevelWithShadows(GameObject _goGameStatic, GameObject _goGameStaticShadow, tk2dSpriteCollectionData _tk2dCollection)
	{
		// Same setup as initLevel, plus a second, equally sized batcher on the shadow object;
		// createStaticGameWorldObjectShadow and buildStaticBactchWithShadows need it.
		_iLevelWorld = new int[_iTOTAL_COLS, _iTOTAL_ROWS];
		_goGameWorldStatic = _goGameStatic;
		_goGameWorldStaticShadow = _goGameStaticShadow;
		_v3AllGameObjectPosition = new Vector3[(_iTOTAL_COLS + _confGame._iDefIntVal), (_iTOTAL_ROWS + _confGame._iDefIntVal)];
		_v3AllStaticObjectPosition = new Vector3[(_iTOTAL_COLS + _confGame._iDefIntVal), (_iTOTAL_ROWS + _confGame._iDefIntVal)];
		int iTotalTilesCount = _iTOTAL_COLS * _iTOTAL_ROWS;

		_tk2dStaticBatcher = _goGameWorldStatic.GetComponent<tk2dStaticSpriteBatcher>();
		_tk2dStaticBatcherShadow = _goGameWorldStaticShadow.GetComponent<tk2dStaticSpriteBatcher>();
		_tk2dStaticBatcher.batchedSprites = new tk2dBatchedSprite[iTotalTilesCount];
		_tk2dStaticBatcherShadow.batchedSprites = new tk2dBatchedSprite[iTotalTilesCount];
		_tk2dSpriteCollection = _tk2dCollection;
		initAllPositions();
	}
	//========================================================================================================================================
	public void initWithOutBatching()
	{
		// Fills the position tables without attaching any batcher or sprite array.
		_v3AllGameObjectPosition = new Vector3[(_iTOTAL_COLS + _confGame._iDefIntVal), (_iTOTAL_ROWS + _confGame._iDefIntVal)];
		_v3AllStaticObjectPosition = new Vector3[(_iTOTAL_COLS + _confGame._iDefIntVal), (_iTOTAL_ROWS + _confGame._iDefIntVal)];
		_iLevelWorld = new int[_iTOTAL_COLS, _iTOTAL_ROWS];

		createSimpleWorld();
		initAllPositions();
	}
	//========================================================================================================================================
	private void createSimpleWorld()
	{
		// Walks the rows from the top index down and the columns from _iStartValue, advancing a
		// running tile position.
		int iPosition = _confGame._iStartValue;
		for (int y = (_iTOTAL_ROWS - 1); y >= 0; y--)
		{
			for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
			{
				iPosition++;
			}
		}
	}
	//========================================================================================================================================
	public bool setSavedDataToActualLevel()
	{
		// Returns false on every call.
		return false;
	}
	//========================================================================================================================================
	public void setDefaultData()
	{
	}
	//========================================================================================================================================
	private void initAllPositions()
	{
		// The loops start at _iStartValue, so any slots below it and the extra _iDefIntVal slots
		// keep their default zero vectors.
		for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
		{
			for (int y = _confGame._iStartValue; y < _iTOTAL_ROWS; y++)
			{
				// Game-object positions use _fIndexZ as depth and static positions use
				// _iDefNegIntVal. Both are multiplied component-wise by _v3ScalePortrait, which
				// this class never assigns; if nothing else sets it, it stays at its default zero
				// vector and every position collapses to the origin.
				_v3AllGameObjectPosition[x, y] = Vector3.Scale(new Vector3(getPositionX(x), getPositionY(y), _confGame._fIndexZ), _v3ScalePortrait);
				_v3AllStaticObjectPosition[x, y] = Vector3.Scale(new Vector3(getPositionX(x), getPositionY(y), _confGame._iDefNegIntVal), _v3ScalePortrait);
			}
		}
	}
	//========================================================================================================================================
	public void createLevelWarriorBgLayer(GameObject _goWarriorLayerBG, tk2dSpriteCollectionData _tk2dCollection)
	{
		// Reuses the blocks object and batcher for the warrior background, so this,
		// createLevelBlocksLayer and createLevelEscapeLayer each replace the target the others
		// set.
		_goGameWorldBlocksStatic = _goWarriorLayerBG;
		// Holds one warrior type per tile; the background helper fills it and the quick-view
		// helper reads it.
		_iWarrior = new int[(_iTOTAL_ROWS * _iTOTAL_COLS)];
		int iTotalTilesCount = _iTOTAL_COLS * _iTOTAL_ROWS;

		_tk2dStaticBlocksBatcher = _goWarriorLayerBG.GetComponent<tk2dStaticSpriteBatcher>();
		_tk2dStaticBlocksBatcher.batchedSprites = new tk2dBatchedSprite[iTotalTilesCount];
		_tk2dSpriteCollection = _tk2dCollection;
		// Builds at once into the blocks object set above.
		createLevelWarriorQuickViewBg();
	}
	//========================================================================================================================================
	//========================================================================================================================================
	public void createLevelBlocksLayer(GameObject _goBlockLayer, tk2dSpriteCollectionData _tk2dCollection)
	{
		// Points the shared blocks batcher at the given object, sizes it to one slot per tile,
		// then builds it.
		_goGameWorldBlocksStatic = _goBlockLayer;
		int iTotalTilesCount = _iTOTAL_COLS * _iTOTAL_ROWS;

		_tk2dStaticBlocksBatcher = _goBlockLayer.GetComponent<tk2dStaticSpriteBatcher>();
		_tk2dStaticBlocksBatcher.batchedSprites = new tk2dBatchedSprite[iTotalTilesCount];
		_tk2dSpriteCollection = _tk2dCollection;

		// Same top-down walk as createSimpleWorld, run before the build.
		int iPosition = _confGame._iStartValue;
		for (int y = (_iTOTAL_ROWS - 1); y >= 0; y--)
		{
			for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
			{
				iPosition++;
			}
		}
		buildStaticBlockBactch();
	}
	//========================================================================================================================================
	public void createLevelEscapeLayer(GameObject _goEscapeLayer, tk2dSpriteCollectionData _tk2dCollection)
	{
		// Identical setup to createLevelBlocksLayer, aimed at the escape layer object instead.
		_goGameWorldBlocksStatic = _goEscapeLayer;
		int iTotalTilesCount = _iTOTAL_COLS * _iTOTAL_ROWS;

		_tk2dStaticBlocksBatcher = _goEscapeLayer.GetComponent<tk2dStaticSpriteBatcher>();
		_tk2dStaticBlocksBatcher.batchedSprites = new tk2dBatchedSprite[iTotalTilesCount];
		_tk2dSpriteCollection = _tk2dCollection;

		int iPosition = _confGame._iStartValue;
		for (int y = (_iTOTAL_ROWS - 1); y >= 0; y--)
		{
			for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
			{
				iPosition++;
			}
		}
		buildStaticBlockBactch();
	}
	//========================================================================================================================================
	public void createLevelDownfallLayer(GameObject _goEscapeLayer, tk2dSpriteCollectionData _tk2dCollection)
	{
	}
	//========================================================================================================================================
	public void createFilledLayer(GameObject _goJewelLayer, tk2dSpriteCollectionData _tk2dCollection)
	{
		// Uses its own jewel object and batcher, so the blocks and main layers are not disturbed.
		_goGameWorldJewelStatic = _goJewelLayer;
		int iTotalTilesCount = _iTOTAL_COLS * _iTOTAL_ROWS;

		_tk2dStaticJewelBatcher = _goJewelLayer.GetComponent<tk2dStaticSpriteBatcher>();
		_tk2dStaticJewelBatcher.batchedSprites = new tk2dBatchedSprite[iTotalTilesCount];
		_tk2dSpriteCollection = _tk2dCollection;

		int iPosition = _confGame._iStartValue;
		for (int y = (_iTOTAL_ROWS - 1); y >= 0; y--)
		{
			for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
			{
				iPosition++;
			}
		}
		buildStaticJewelBactch();
	}
	//========================================================================================================================================
	//========================================================================================================================================

	//========================================================================================================================================
	//========================================================================================================================================
	public void createWarriorLevel()
	{
		// Builds the main batcher set by initLevel without the shadow layer.
		int iPosition = _confGame._iStartValue;
		for (int y = (_iTOTAL_ROWS - 1); y >= 0; y--)
		{
			for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
			{
				iPosition++;
			}
		}
		buildStaticBactchWithoutShadows();
	}
	//========================================================================================================================================
	public void createLevel()
	{
		// Builds both the main and the shadow batchers, so initLevelWithShadows must have run
		// first.
		int iPosition = _confGame._iStartValue;
		for (int y = (_iTOTAL_ROWS - 1); y >= 0; y--)
		{
			for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
			{
				iPosition++;
			}
		}
		buildStaticBactchWithShadows();
	}
	//========================================================================================================================================
	public void createLevelWarriorQuickViewBg()
	{
		// Builds the blocks object, which createLevelWarriorBgLayer set to the warrior background.
		int iPosition = _confGame._iStartValue;
		for (int y = (_iTOTAL_ROWS - 1); y >= 0; y--)
		{
			for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
			{
				iPosition++;
			}
		}
		buildStaticWarriorBgBactch();
	}
	//========================================================================================================================================
	public void createLevelWarriorQuickView()
	{
		// Same build as createWarriorLevel: the main batcher without shadows.
		int iPosition = _confGame._iStartValue;
		for (int y = (_iTOTAL_ROWS - 1); y >= 0; y--)
		{
			for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
			{
				iPosition++;
			}
		}
		buildStaticBactchWithoutShadows();
	}
	//========================================================================================================================================
	public void createLevel(bool _bEnableShadow)
	{
		// Uses the shadow build only when asked; with true, the shadow object from
		// initLevelWithShadows must exist.
		int iPosition = _confGame._iStartValue;
		for (int y = (_iTOTAL_ROWS - 1); y >= 0; y--)
		{
			for (int x = _confGame._iStartValue; x < _iTOTAL_COLS; x++)
			{
				iPosition++;
			}
		}
		if (_bEnableShadow)
		{
			buildStaticBactchWithShadows();
		}
		else
		{
			buildStaticBactchWithoutShadows();
		}
	}
	//========================================================================================================================================
	public void clearAllData()
	{
		// Destroys the main and shadow objects only; the blocks and jewel layer objects stay in
		// place.
		Destroy(_goGameWorldStatic);
		Destroy(_goGameWorldStaticShadow);
	}

	/// <summary>
	/// The sprite name comes from _iWarrior at the same position, so the background helper must
	/// have filled that slot first; with _iWarrior[5] = 2 the name is animation_2_0. The sprite
	/// goes into _tk2dStaticBatcher.
	/// </summary>
	private void createLevelWarriorQuickView(int _iX, int _iY, int _iType, int _iPosition)
	{
		tk2dBatchedSprite sprite = new tk2dBatchedSprite();
		sprite.spriteCollection = _tk2dSpriteCollection;
		sprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName("animation_" + _iWarrior[_iPosition] + "_0");
		sprite.name = string.Empty + _iX + "_" + _iY;
		sprite.relativeMatrix.SetTRS(_v3AllStaticObjectPosition[_iX, _iY], Quaternion.identity, Vector3.one);

		// A type equal to _iDefNegIntVal gets _v3ScaleInv as both local and base scale; other
		// types keep the default scale.
		if (_iType == _confGame._iDefNegIntVal)
		{
			sprite.localScale = _confGame._v3ScaleInv;
			sprite.baseScale = _confGame._v3ScaleInv;
		}
		else
		{
		}
		_tk2dStaticBatcher.batchedSprites[_iPosition] = sprite;
		_tk2dStaticBatcher.batchedSprites[_iPosition].position = _v3AllStaticObjectPosition[_iX, _iY];
	}
	//========================================================================================================================================
	private void createLevelWarriorQuickViewBg(int _iX, int _iY, int _iType, int _iPosition)
	{
		// Positive types are kept. Zero or negative types are replaced by a random type from 0 to
		// 3, because Random.Range with int bounds excludes the upper one. Either way the type is
		// stored in _iWarrior and picks the stvorce sprite with that number.
		tk2dBatchedSprite sprite = new tk2dBatchedSprite();
		sprite.spriteCollection = _tk2dSpriteCollection;
		// Captures the -1 case before _iType is overwritten by the random pick, so blank tiles
		// still get the inverse scale below.
		bool bBlankTile = false;
		if (_iType > 0)
		{
			_iWarrior[_iPosition] = _iType;
			sprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName("stvorce/" + _iWarrior[_iPosition]);
		}
		else
		{
			if (_iType == -1)
			{
				bBlankTile = true;
			}
			_iType = UnityEngine.Random.Range(0, 4);
			_iWarrior[_iPosition] = _iType;
			sprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName("stvorce/" + _iWarrior[_iPosition]);
		}
		sprite.name = string.Empty + _iX + "_" + _iY;
		sprite.relativeMatrix.SetTRS(_v3AllStaticObjectPosition[_iX, _iY], Quaternion.identity, Vector3.one);

		if (_iType == _confGame._iDefNegIntVal || bBlankTile)
		{
			sprite.localScale = _confGame._v3ScaleInv;
			sprite.baseScale = _confGame._v3ScaleInv;
		}
		else
		{
		}
		// Writes into the main batcher, not the blocks batcher that createLevelWarriorBgLayer
		// configures.
		_tk2dStaticBatcher.batchedSprites[_iPosition] = sprite;
		_tk2dStaticBatcher.batchedSprites[_iPosition].position = _v3AllStaticObjectPosition[_iX, _iY];
	}
	//========================================================================================================================================
	private void createStaticGameWorldObject(int _iX, int _iY, int _iType, int _iPosition)
	{
		// Every tile uses the one sprite named by _sStaticGameObjName; only a type equal to
		// _iStartValue gets the inverse scale.
		tk2dBatchedSprite sprite = new tk2dBatchedSprite();
		sprite.spriteCollection = _tk2dSpriteCollection;
		sprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName(_confGame._sStaticGameObjName);
		sprite.name = string.Empty + _iX + "_" + _iY;
		sprite.relativeMatrix.SetTRS(_v3AllStaticObjectPosition[_iX, _iY], Quaternion.identity, Vector3.one);

		if (_iType == _confGame._iStartValue)
		{
			sprite.localScale = _confGame._v3ScaleInv;
			sprite.baseScale = _confGame._v3ScaleInv;
		}
		else
		{
		}
		_tk2dStaticBatcher.batchedSprites[_iPosition] = sprite;
		_tk2dStaticBatcher.batchedSprites[_iPosition].position = _v3AllStaticObjectPosition[_iX, _iY];
	}
	//========================================================================================================================================
	private void createStaticGameWorldTile(int _iX, int _iY, int _iType, int _iPosition)
	{
		// Tints by tile position parity as a checkerboard: even positions get _cDark and odd ones
		// _cLight, so positions 0, 1 and 2 come out dark, light, dark. In a single column this
		// alternates by row.
		tk2dBatchedSprite sprite = new tk2dBatchedSprite();
		sprite.spriteCollection = _tk2dSpriteCollection;
		sprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName("selection2_stvorce");
		sprite.name = string.Empty + _iX + "_" + _iY;
		sprite.relativeMatrix.SetTRS(_v3AllStaticObjectPosition[_iX, _iY], Quaternion.identity, Vector3.one);
		if ((_iPosition % 2) == 0)
		{
			sprite.color = _cDark;
		}
		else
		{
			sprite.color = _cLight;
		}

		// Types below _iStartValue get the inverse scale.
		if (_iType < _confGame._iStartValue)
		{
			sprite.localScale = _confGame._v3ScaleInv;
			sprite.baseScale = _confGame._v3ScaleInv;
		}
		else
		{
		}
		_tk2dStaticBatcher.batchedSprites[_iPosition] = sprite;
		_tk2dStaticBatcher.batchedSprites[_iPosition].position = _v3AllStaticObjectPosition[_iX, _iY];
	}
	//========================================================================================================================================
	private void createStaticGameWorldObjectShadow(int _iX, int _iY, int _iType, int _iPosition)
	{
		// Writes into the shadow batcher and names the sprite by position only, unlike the x_y
		// names used by the other helpers.
		tk2dBatchedSprite sprite = new tk2dBatchedSprite();
		Vector3 vPosition = _v3AllStaticObjectPosition[_iX, _iY];
		sprite.spriteCollection = _tk2dSpriteCollection;
		sprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName(_confGame._sWorldSpriteNameS);
		sprite.name = string.Empty + _iPosition;
		sprite.relativeMatrix.SetTRS(vPosition, Quaternion.identity, Vector3.one);

		if (_iType == _confGame._iStartValue)
		{
			sprite.localScale = _confGame._v3ScaleInv;
			sprite.baseScale = _confGame._v3ScaleInv;
		}
		else
		{
		}
		_tk2dStaticBatcherShadow.batchedSprites[_iPosition] = sprite;
		_tk2dStaticBatcherShadow.batchedSprites[_iPosition].position = vPosition;
	}
	//========================================================================================================================================
	private void createStaticBlockGameWorldObject(int _iX, int _iY, int _iType, int _iPosition)
	{
		// Maps the type to a block sprite offset by 2. Type 5 picks block 3 under _sWorldBlockName
		// and _sSeparator, type 100 picks the escape generator sprite, and any type below 2 is
		// forced to 0 and uses block index 0.
		tk2dBatchedSprite sprite = new tk2dBatchedSprite();
		sprite.spriteCollection = _tk2dSpriteCollection;
		int iElementOffset = _iType - 2;
		if (iElementOffset >= 0)
		{
			if (_iType == 100)
			{
				sprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName("SprGameObjectEscapeGenerator2");
			}
			else
			{
				sprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName(_confGame._sWorldBlockName + _confGame._sSeparator + iElementOffset);
			}
		}
		else
		{
			_iType = 0;
			sprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName(_confGame._sWorldBlockName + _confGame._sSeparator + 0);
		}
		sprite.name = string.Empty + _iX + "_" + _iY;
		sprite.relativeMatrix.SetTRS(_v3AllStaticObjectPosition[_iX, _iY], Quaternion.identity, Vector3.one);
		// Types below 2 were reset to 0, so this test sees 0 for them rather than their original
		// value.
		if (_iType == _confGame._iStartValue)
		{
			sprite.localScale = _confGame._v3ScaleInv;
			sprite.baseScale = _confGame._v3ScaleInv;
		}
		else
		{
		}
		_tk2dStaticBlocksBatcher.batchedSprites[_iPosition] = sprite;
		_tk2dStaticBlocksBatcher.batchedSprites[_iPosition].position = _v3AllStaticObjectPosition[_iX, _iY];
	}
	//========================================================================================================================================
	private void createStaticJewelGameWorldObject(int _iX, int _iY, int _iType, int _iBonus, int _iPosition)
	{
		// The incoming type is discarded: a random type from 0 to 5 is drawn, and drawn again
		// until it differs from the previous jewel. For example, with previous 3 and draws of 3,
		// 3, 1, the jewel keeps 1.
		tk2dBatchedSprite sprite = new tk2dBatchedSprite();
		sprite.spriteCollection = _tk2dSpriteCollection;

		_iType = UnityEngine.Random.Range(0, 6);
		while (_iType == _iLastJewelType)
		{
			_iType = UnityEngine.Random.Range(0, 6);
		}
		_iLastJewelType = _iType;

		if (_iBonus != 0)
		{
		}
		sprite.name = string.Empty + _iX + "_" + _iY;
		sprite.relativeMatrix.SetTRS(_v3AllStaticObjectPosition[_iX, _iY], Quaternion.identity, Vector3.one);

		_tk2dStaticJewelBatcher.batchedSprites[_iPosition] = sprite;
		_tk2dStaticJewelBatcher.batchedSprites[_iPosition].position = _v3AllStaticObjectPosition[_iX, _iY];
	}
	//========================================================================================================================================
	private void buildStaticBactchWithoutShadows()
	{
		// Places the main layer at depth 0.1 with unit scale, and switches off collider generation
		// before Build so the batch produces no collider.
		_goGameWorldStatic.transform.position = new Vector3(_confGame._iStartValue, _confGame._iStartValue, 0.1f);
		_goGameWorldStatic.transform.localScale = Vector3.one;
		_goGameWorldStatic.GetComponent<tk2dStaticSpriteBatcher>().SetFlag(tk2dStaticSpriteBatcher.Flags.GenerateCollider, false);
		_goGameWorldStatic.GetComponent<tk2dStaticSpriteBatcher>().Build();
	}
	//========================================================================================================================================
	private void buildStaticBactchWithShadows()
	{
		// Puts the main layer at depth _iDefNegIntVal and the shadow layer at _iStartValue, so the
		// two batches sit at different depths; each is built separately.
		_goGameWorldStatic.transform.position = new Vector3(_confGame._iStartValue, _confGame._iStartValue, _confGame._iDefNegIntVal);
		_goGameWorldStatic.transform.localScale = Vector3.one;
		_goGameWorldStatic.GetComponent<tk2dStaticSpriteBatcher>().SetFlag(tk2dStaticSpriteBatcher.Flags.GenerateCollider, false);
		_goGameWorldStatic.GetComponent<tk2dStaticSpriteBatcher>().Build();

		_goGameWorldStaticShadow.transform.position = new Vector3(_confGame._iStartValue, _confGame._iStartValue, _confGame._iStartValue);
		_goGameWorldStaticShadow.transform.localScale = Vector3.one;
		_goGameWorldStaticShadow.GetComponent<tk2dStaticSpriteBatcher>().SetFlag(tk2dStaticSpriteBatcher.Flags.GenerateCollider, false);
		_goGameWorldStaticShadow.GetComponent<tk2dStaticSpriteBatcher>().Build();
	}
	//========================================================================================================================================
	private void buildStaticBlockBactch()
	{
		// Same placement and build as the main layer, applied to whichever object the last blocks,
		// escape or warrior background setup assigned.
		_goGameWorldBlocksStatic.transform.position = new Vector3(_confGame._iStartValue, _confGame._iStartValue, _confGame._iDefNegIntVal);
		_goGameWorldBlocksStatic.transform.localScale = Vector3.one;
		_goGameWorldBlocksStatic.GetComponent<tk2dStaticSpriteBatcher>().SetFlag(tk2dStaticSpriteBatcher.Flags.GenerateCollider, false);
		_goGameWorldBlocksStatic.GetComponent<tk2dStaticSpriteBatcher>().Build();
	}
	//========================================================================================================================================
	private void buildStaticWarriorBgBactch()
	{
		// Identical to buildStaticBlockBactch; both build _goGameWorldBlocksStatic.
		_goGameWorldBlocksStatic.transform.position = new Vector3(_confGame._iStartValue, _confGame._iStartValue, _confGame._iDefNegIntVal);
		_goGameWorldBlocksStatic.transform.localScale = Vector3.one;
		_goGameWorldBlocksStatic.GetComponent<tk2dStaticSpriteBatcher>().SetFlag(tk2dStaticSpriteBatcher.Flags.GenerateCollider, false);
		_goGameWorldBlocksStatic.GetComponent<tk2dStaticSpriteBatcher>().Build();
	}
	//========================================================================================================================================
	private void buildStaticJewelBactch()
	{
		// Builds the jewel batcher at depth _iDefNegIntVal.
		_goGameWorldJewelStatic.transform.position = new Vector3(_confGame._iStartValue, _confGame._iStartValue, _confGame._iDefNegIntVal);
		_goGameWorldJewelStatic.transform.localScale = Vector3.one;
		_goGameWorldJewelStatic.GetComponent<tk2dStaticSpriteBatcher>().SetFlag(tk2dStaticSpriteBatcher.Flags.GenerateCollider, false);
		_goGameWorldJewelStatic.GetComponent<tk2dStaticSpriteBatcher>().Build();
	}
	//========================================================================================================================================
	public Vector3 getActivateVector(int _iX, int _iY)
	{
		// Returns the unscaled tile position, lifted on Y by a random 0.1 to 1.99 units.
		return new Vector3(getPositionX(_iX), getPositionY(_iY) + UnityEngine.Random.Range(0.1f, 1.99f), _confGame._fIndexZ);
	}
	//========================================================================================================================================
	public Vector3 getScaledActivateVector(int _iX, int _iY)
	{
		// Lifts the tile by a random 2.98 to 4.98 units, then multiplies it component-wise by
		// _v3ScaledVector, whose Z component is _iDefIntVal.
		return Vector3.Scale(new Vector3(getPositionX(_iX), getPositionY(_iY) + UnityEngine.Random.Range(2.98f, 4.98f), _confGame._fIndexZ), _v3ScaledVector);
	}
	//========================================================================================================================================
	public float getWorldScale()
	{
		// Fits the larger grid side to 5 units: 1 column and 10 rows give 5 / 10 = 0.5. If both
		// sizes are 0, the float division yields infinity.
		float fScale = 1f;
		if (_iTOTAL_COLS > _iTOTAL_ROWS)
		{
			fScale = 5f / _iTOTAL_COLS;
		}
		else
		{
			fScale = 5f / _iTOTAL_ROWS;
		}
		return fScale;
	}

	//========================================================================================================================================
	public Vector3 _v3ScaledVector;
	// =========================================================================================================================
	public Vector3 getScaledVector()
	{
		// Holds a value only after loadLevelFromAssetData has computed it.
		return _v3ScaledVector;
	}
	// =========================================================================================================================
	public Vector3 getScaledVector(int _iX, int _iY)
	{
		// The indices must fall within the table sized by an init method.
		return Vector3.Scale(_v3AllGameObjectPosition[_iX, _iY], _v3ScaledVector);
	}
	// =========================================================================================================================
	private void createScaledVector()
	{
		// X and Y get the world scale, and Z is _iDefIntVal.
		float fScale = getWorldScale();
		_v3ScaledVector = new Vector3(fScale, fScale, _confGame._iDefIntVal);
	}
	//========================================================================================================================================
	public Vector3 _v3ActivateJewelPosition = new Vector3(0, 0, 0);
	/// <summary>
	/// Multiplies every position in initAllPositions; this class never assigns it.
	/// </summary>
	public Vector3 _v3ScalePortrait;
	/// <summary>
	/// Indexed [x, y], with depth _fIndexZ.
	/// </summary>
	public Vector3[,] _v3AllGameObjectPosition;
	/// <summary>
	/// Indexed [x, y], with depth _iDefNegIntVal; every batched sprite is placed from this table.
	/// </summary>
	public Vector3[,] _v3AllStaticObjectPosition;
	//========================================================================================================================================
	public float getPositionX(int _iX)
	{
		// Centres the columns on X = 0. With _iMultiplicator 2, _iStartValue 0, _iDefIntVal 1 and
		// tile width w, 3 columns give (-1 + x) * w = -w, 0, w. Four columns take the first branch
		// and give -1.5w, -0.5w, 0.5w, 1.5w. Unlike the other position methods, this one does not
		// multiply by _v3Scale.
		if ((_iTOTAL_COLS % _confGame._iMultiplicator) == _confGame._iStartValue)
		{
			return (-(_iTOTAL_COLS / _confGame._iMultiplicator) + _iX) * _confGame._fTileWidth + _confGame._fTileWidth / _confGame._iMultiplicator;
		}
		return (-((_iTOTAL_COLS - _confGame._iDefIntVal) / _confGame._iMultiplicator) + _iX) * _confGame._fTileWidth;
	}
	//========================================================================================================================================
	private float getPositionX(float _iX, int _iUnused)
	{
		// Same centring as getPositionX, but it takes a fractional column and multiplies by
		// _v3Scale.x; the int argument is ignored.
		if ((_iTOTAL_COLS % _confGame._iMultiplicator) == _confGame._iStartValue)
		{
			return ((-(_iTOTAL_COLS / _confGame._iMultiplicator) + _iX) * _confGame._fTileWidth + _confGame._fTileWidth / _confGame._iMultiplicator) * _confGame._v3Scale.x;
		}
		return (-((_iTOTAL_COLS - _confGame._iDefIntVal) / _confGame._iMultiplicator) + _iX) * _confGame._fTileWidth * _confGame._v3Scale.x;
	}
	//========================================================================================================================================
	public float getPositionY(int _iY)
	{
		// Centres the rows on Y = 0 the same way as getPositionX and multiplies by _v3Scale.y.
		// Integer division truncates toward zero, so negating before dividing gives the same
		// result as negating after.
		if ((_iTOTAL_ROWS % _confGame._iMultiplicator) == _confGame._iStartValue)
		{
			return (((-(_iTOTAL_ROWS / _confGame._iMultiplicator) + _iY) * _confGame._fTileHeight) + _confGame._fTileHeight / _confGame._iMultiplicator) * _confGame._v3Scale.y;
		}
		return (-(_iTOTAL_ROWS - _confGame._iDefIntVal) / _confGame._iMultiplicator + _iY) * _confGame._fTileHeight * _confGame._v3Scale.y;
	}
	//========================================================================================================================================
	public float getPositionY(float _iY, int _iUnused)
	{
		// Fractional-row form of getPositionY; the int argument is ignored.
		if ((_iTOTAL_ROWS % _confGame._iMultiplicator) == _confGame._iStartValue)
		{
			return (((-(_iTOTAL_ROWS / _confGame._iMultiplicator) + _iY) * _confGame._fTileHeight) + _confGame._fTileHeight / _confGame._iMultiplicator) * _confGame._v3Scale.y;
		}
		return (-(_iTOTAL_ROWS - _confGame._iDefIntVal) / _confGame._iMultiplicator + _iY) * _confGame._fTileHeight * _confGame._v3Scale.y;
	}

	//========================================================================================================================================
	private GameObject _goGameWorldStatic;
	/// <summary>
	/// Set only by initLevelWithShadows; the shadow build uses it and clearAllData destroys it.
	/// </summary>
	private GameObject _goGameWorldStaticShadow;
	private GameObject _goGameWorldJewelStatic;
	/// <summary>
	/// Shared by the blocks, escape and warrior background layers; the last setup call wins.
	/// </summary>
	private GameObject _goGameWorldBlocksStatic;
	/// <summary>
	/// Replaced with the collection passed in by each init or layer call.
	/// </summary>
	private tk2dSpriteCollectionData _tk2dSpriteCollection;
	/// <summary>
	/// Batcher of _goGameWorldStatic, whose sprite slots the per-tile helpers write.
	/// </summary>
	private tk2dStaticSpriteBatcher _tk2dStaticBatcher;
	private tk2dStaticSpriteBatcher _tk2dStaticBatcherShadow;
	private tk2dStaticSpriteBatcher _tk2dStaticBlocksBatcher;
	private tk2dStaticSpriteBatcher _tk2dStaticJewelBatcher;

	/// <summary>
	/// Warrior type per tile position, sized by createLevelWarriorBgLayer.
	/// </summary>
	private int[] _iWarrior;
	private int[] _iDefaultWarrior;
}
