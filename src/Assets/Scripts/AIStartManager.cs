/*
 * Spawns AI racers from the AIPlayer prefab at fixed grid slots, each facing 90 degrees about Y.
 * Spawn(n) fills the first n of five slots in order. Three slots are at x -15 (z -25, -20, -15),
 * then two are at x -13 (z -25, -20). Any count outside 1 to 5 spawns nothing.
 */
using UnityEngine;

public class AIStartManager : MonoBehaviour
{
    public GameObject AIPlayer;
    Quaternion startRotation = new Quaternion();


    void Start()
    {
        // The rotation is only set here, so Spawn should run after Start.
        startRotation.eulerAngles = new Vector3(0, 90, 0);   
    }

    /// <summary>
    /// StartManager passes 6 minus the human count. These slots are JoinBehaviour's human slots
    /// taken in reverse order. For example, 2 humans at (-13,-15) and (-13,-20) leave Spawn(4) four
    /// free spots, so the grid holds six distinct racers.
    /// </summary>
    public void Spawn(int numToSpawn)
    {
        switch (numToSpawn)
        {
            default: break;
            case 1:
                Instantiate(AIPlayer, new Vector3(-15, 1, -25), startRotation);
                break;
            case 2:
                Instantiate(AIPlayer, new Vector3(-15, 1, -25), startRotation);
                Instantiate(AIPlayer, new Vector3(-15, 1, -20), startRotation);
                break;
            case 3:
                Instantiate(AIPlayer, new Vector3(-15, 1, -25), startRotation);
                Instantiate(AIPlayer, new Vector3(-15, 1, -20), startRotation);
                Instantiate(AIPlayer, new Vector3(-15, 1, -15), startRotation);
                break;
            case 4:
                Instantiate(AIPlayer, new Vector3(-15, 1, -25), startRotation);
                Instantiate(AIPlayer, new Vector3(-15, 1, -20), startRotation);
                Instantiate(AIPlayer, new Vector3(-15, 1, -15), startRotation);
                Instantiate(AIPlayer, new Vector3(-13, 1, -25), startRotation);
                break;
            case 5:
                Instantiate(AIPlayer, new Vector3(-15, 1, -25), startRotation);
                Instantiate(AIPlayer, new Vector3(-15, 1, -20), startRotation);
                Instantiate(AIPlayer, new Vector3(-15, 1, -15), startRotation);
                Instantiate(AIPlayer, new Vector3(-13, 1, -25), startRotation);
                Instantiate(AIPlayer, new Vector3(-13, 1, -20), startRotation);
                break;
        }
    }
}
