/*
 * Overrides Init to skip the base logging and call InitComponents.
 */
using UnityEngine;

public class WindowSettings : Window {

	public override void Init()
	{
		InitComponents();
	}
}
