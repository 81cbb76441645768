using UnityEngine;

/// <summary>
/// Trigger below the play area (with a kinematic Rigidbody, so triggers reach it): in arcade mode
/// the obstacles and switchers that the scrolling carries into it go back to the pool, reset for
/// their next use.
/// </summary>
public class ObjectUnloader : MonoBehaviour {

	public ArcadeModeSpawner _spawner;

	void OnTriggerEnter(Collider other) {
		if(ChangeMode.instance._emode != ChangeMode.mode.arcade)
			return;

		Obstacle _scrObstacle = other.GetComponent<Obstacle>();
		ColorSwitch _scrSwitch = other.GetComponent<ColorSwitch>();
		if(_scrObstacle != null) {
			_scrObstacle.Reset();
			_spawner.PoolObstacleFromScene(other.gameObject);
		}
		else if(_scrSwitch != null) {
			_scrSwitch.Restart();
			_spawner.PoolSwitcherFromScene(other.gameObject);
		}
	}
}
