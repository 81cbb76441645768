/*
 * Asset holding one level's per-element arrays, which LevelConfig copies element by element.
 */
using UnityEngine;

public class LevelConfigData : ScriptableObject
{
	/// <summary>
	/// Its length sets LevelConfig's row count.
	/// </summary>
	public eElementEditor[] _eElements = null;
	[HideInInspector]
	public eSpeed[] _eSpeed = null;
	[HideInInspector]
	public eRotation[] _eRotation = null;
	[HideInInspector]
	public eColorLevel[] _eColor = null;
}
