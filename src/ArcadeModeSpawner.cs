/*
 * Runs the endless arcade track by reusing pre-made obstacles and color switchers instead of
 * creating new ones. StartArcade fills the pools once, sends every piece on the track back to
 * Pool, resets the slot counter _iindex and places three obstacles. Each placed obstacle is a
 * random pooled obstacle that is not in use, stacked higher inside gameContainer and initialised
 * with _game, and a random unused switcher is placed above it. activeObjects holds both obstacles
 * and switchers on the track, and every pick skips anything in it. Pooling an obstacle back while
 * the game runs places a replacement.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ArcadeModeSpawner : MonoBehaviour {

    private Vector3 _v3lastPosition = Vector3.zero;
    /// <summary>
    /// Parking position for pieces taken off the track; returned pieces also get Pool as their
    /// parent.
    /// </summary>
    public Vector3 _awayVector = new Vector3(100f, -9500f, 0f);


    public GameObject gameContainer;
    public GameObject topScoreLine;
    public GameObject player;

    public GameObject[] Obstacles;
    public GameObject[] Switchers;
    public GameObject Pool;

    public List<GameObject> ObjectPool = new List<GameObject>();
    public List<GameObject> activeObjects = new List<GameObject>();
    public List<GameObject> SwitcherPool = new List<GameObject>();

    /// <summary>
    /// Next slot on the track; it sets each new obstacle's height and rises by one per placed
    /// obstacle.
    /// </summary>
    public int _iindex = 0;
    public Game _game;

    /// <summary>
    /// Creates exactly one instance of each obstacle and switcher prefab under Pool, so each pool
    /// is as large as its prefab array.
    /// </summary>
    public void SpawnOnStart() {
        for (int i = 0; i < Obstacles.Length; i++) {
            var newObstacle = Instantiate(Obstacles[i], new Vector3(100, -9000, 2), transform.rotation, Pool.transform);
            ObjectPool.Add(newObstacle);
        }

        for (int i = 0; i < Switchers.Length; i++) {
            var newSwitcher = Instantiate(Switchers[i], new Vector3(100, -9000, 2), transform.rotation, Pool.transform);
            SwitcherPool.Add(newSwitcher);
        }
    }

    public void StartArcade() {

        topScoreLine.GetComponent<TopScoreLine>().Activate();
        // Outside arcade mode only the top score line is activated.
        if (ChangeMode.instance._emode == ChangeMode.mode.arcade) {
            if (ObjectPool.Count == 0) {
                SpawnOnStart();
                Debug.Log("This should only happen once");
            }

            // Order matters: the track is emptied and _iindex reset before the three obstacles are
            // placed, which puts them 8, 25 and 39 above the container and leaves _iindex at 4.
            PoolAllObjectsFromScene();
            _iindex = 1;

            PoolObstacleToScene();
            PoolObstacleToScene();
            PoolObstacleToScene();
            Debug.Log("Arcade Started");
        }

    }

    void Start () {


	}

    /// <summary>
    /// Parks a switcher off the track; unlike the obstacle version it never places a replacement.
    /// </summary>
    public void PoolSwitcherFromScene(GameObject o, bool spawnObstacle = true)
    {
        o.transform.position = _awayVector;
        o.transform.parent = Pool.transform;
        activeObjects.Remove(o);
    }
    public void PoolSwitcherToScene(Vector3 position) {

        var switcherToActivate = RecursiveLookUp(SwitcherPool);

        activeObjects.Add(switcherToActivate);
        switcherToActivate.transform.position = new Vector3(0, 0, -1);
        switcherToActivate.transform.position = position;
        switcherToActivate.transform.parent = gameContainer.transform;

        Debug.Log(switcherToActivate.gameObject.name + " was spwaned by pool at : " + switcherToActivate.transform.position + "with index : " + _iindex);

    }

	/// <summary>
	/// Placing a replacement here keeps the obstacle count constant while the game runs.
	/// </summary>
	public void PoolObstacleFromScene(GameObject o, bool spawnObstacle = true){
		o.transform.position = _awayVector;
		o.transform.parent = Pool.transform;
		activeObjects.Remove(o);
		if(spawnObstacle)
			if(!_game.IsGameOver())
				PoolObstacleToScene();
	}

	public void PoolAllObjectsFromScene(){

        foreach (GameObject o  in activeObjects) {
            o.transform.position = _awayVector;
            o.transform.parent = Pool.transform;
        }

        // The list is cleared only after the loop, because removing items while enumerating a List
        // would throw.
        activeObjects.Clear();
	}

	public GameObject GetRandomObjectFromPool(List<GameObject> objectList){
        
		// The integer overload excludes the upper bound, so every index can be drawn; an empty
		// list makes the indexer throw.
		var iRandomIndex = UnityEngine.Random.Range (0, objectList.Count);

		return objectList[iRandomIndex];
	}

    public GameObject RecursiveLookUp(List<GameObject> objectList) {

        GameObject tempObject= GetRandomObjectFromPool(objectList);

        
           // Draws again until it finds an item not on the track; at least one list item must be
           // off the track, or this loop never ends.
           while (activeObjects.Contains(tempObject)) {
               tempObject = GetRandomObjectFromPool(objectList);
           }
        

        return tempObject;
    }

    public void PoolObstacleToScene() {

        var obstacleToActivate = RecursiveLookUp(ObjectPool);

        activeObjects.Add(obstacleToActivate);
        // Slot 1 sits 8 units above the container; later slots use 14 * index - 3, so slot 2 is at
        // 25 and slot 3 at 39, 14 apart.
        if (_iindex == 1) {
            obstacleToActivate.transform.position = new Vector3(0, 0, -1);
            obstacleToActivate.transform.position = new Vector3(gameContainer.transform.position.x, (_iindex * 8) + gameContainer.transform.position.y, 2);
            obstacleToActivate.transform.parent = gameContainer.transform;

            Debug.Log(obstacleToActivate.gameObject.name + " was spwaned by pool at : " + obstacleToActivate.transform.position + "with index : " + _iindex);

            _iindex++;
            obstacleToActivate.GetComponent<Obstacle>().Init(_game);
            // The switcher goes _fOffset above the obstacle just placed, at the same x and z.
            PoolSwitcherToScene(new Vector3(obstacleToActivate.transform.position.x, obstacleToActivate.transform.position.y + obstacleToActivate.GetComponent<Obstacle>()._fOffset , obstacleToActivate.transform.position.z));

        }
        else {
            obstacleToActivate.transform.position = new Vector3(0, 0, -1);
            obstacleToActivate.transform.position = new Vector3(gameContainer.transform.position.x, (_iindex * 14) - 3 + gameContainer.transform.position.y, 2);
            obstacleToActivate.transform.parent = gameContainer.transform;

            Debug.Log(obstacleToActivate.gameObject.name + " was spwaned by pool at : " + obstacleToActivate.transform.position + "with index : " + _iindex);
            _iindex++;
            obstacleToActivate.GetComponent<Obstacle>().Init(_game);
            PoolSwitcherToScene(new Vector3(obstacleToActivate.transform.position.x, obstacleToActivate.transform.position.y + obstacleToActivate.GetComponent<Obstacle>()._fOffset, obstacleToActivate.transform.position.z));

        }
    }
  
    public void Restart() {
        // Only empties the track; nothing is placed until the next spawn, which lands at slot 1.
        _iindex = 1;
		PoolAllObjectsFromScene ();
	}

	public void spawnObstacle(){
        PoolObstacleToScene();
       
    }

	/// <summary>
	/// Builds a fresh instance instead of using the pool, raises _iindex before using it so y is
	/// index * 14 in world space, and places no switcher.
	/// </summary>
	void _spawnObject()	{
		GameObject newObstacle;
		newObstacle = (GameObject) Instantiate(Obstacles[UnityEngine.Random.Range(0, Obstacles.Length)],
		                                       new Vector3(0,0,-1),
		                                       transform.rotation);
		_iindex++;
		newObstacle.transform.position = new Vector3(newObstacle.transform.position.x,
		                                             _iindex * 14,
		                                             newObstacle.transform.position.z);
        Debug.Log(newObstacle.transform.position.y);
		newObstacle.GetComponent<Obstacle>().Init(_game);
		newObstacle.transform.parent = gameContainer.transform;
	}
}
