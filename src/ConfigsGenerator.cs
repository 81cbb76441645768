using UnityEngine;

/// <summary>
/// Start calls generateDefaultLevel, whose body is empty, so this component has no effect at
/// runtime.
/// </summary>
public class ConfigsGenerator : MonoBehaviour {

  // Use this for initialization
  void Start () {
		generateDefaultLevel();
	}

	// Update is called once per frame
	void Update () {

	}

  private void generateConfigs() {
  }

  private void generateDefaultLevel() {
  }
}
