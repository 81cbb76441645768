/*
 * Calls GameOver(true) on the DotController of the object named MainCharacter when it enters this
 * trigger.
 */
using UnityEngine;

public class FinishController : MonoBehaviour
{
    private void OnTriggerEnter(Collider other) {
        if (!other.gameObject.name.Equals("MainCharacter"))
            return;
        other.gameObject.GetComponent<DotController>().GameOver(true);
    }
}
