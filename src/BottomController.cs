/*
 * Ends the round as a loss when an object named MainCharacter enters this trigger, through
 * GameOver(false) on that object's DotController.
 */
using UnityEngine;

public class BottomController : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.name.Equals("MainCharacter"))
            return;
        other.gameObject.GetComponent<DotController>().GameOver(false);
        Debug.Log("GameOver");
    }

    private void OnColliderEnter(Collider other)
    {

        if (!other.gameObject.name.StartsWith("obst"))
            return;
        other.gameObject.SetActive(false);
    }

    
}
