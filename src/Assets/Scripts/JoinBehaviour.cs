/*
 * Handles a newly joined PlayerInput. It moves the player to a grid slot chosen by the manager's
 * current player count, then gives that count to the player's RaceLogic as its ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class JoinBehaviour : MonoBehaviour
{
    public PlayerInputManager PlayerInputManager;
    public void OnJoining(PlayerInput playerInput)
    {
        GameObject player = playerInput.gameObject;

        // A count outside 1 to 6 leaves this zero vector, placing the player at the world origin.
        Vector3 startingPos = new Vector3();

        switch (PlayerInputManager.playerCount)
        {
            case 1: startingPos = new Vector3(-13, 1, -15);
                break;
            case 2: startingPos = new Vector3(-13, 1, -20);
                break;
            case 3: startingPos = new Vector3(-13, 1, -25);
                break;
            case 4: startingPos = new Vector3(-15, 1, -15);
                break;
            case 5: startingPos = new Vector3(-15, 1, -20);
                break;
            case 6: startingPos = new Vector3(-15, 1, -25);
                break;
        }
        player.transform.position = startingPos;
        // The same count becomes the racer's ID, so IDs follow join order.
        player.GetComponentInChildren<RaceLogic>().SetID(PlayerInputManager.playerCount);
    }
}
