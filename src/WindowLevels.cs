/*
 * Runs the base Init, which only logs, and then InitComponents.
 */
using UnityEngine;

public class WindowLevels : Window {

	public override void Init()
	{
		base.Init();
		InitComponents();
	}
}
