/*
 * Places a joining PlayerInput at a starting slot chosen by the player count of the
 * PlayerInputManager on this GameObject. It differs from JoinBehaviour in two ways: its back row
 * is at x -18, and it assigns no ID.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class RaceSetup : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPlayerJoin(PlayerInput player)
    {
        // This spot is kept when the count is outside 1 to 6.
        player.transform.position = new Vector3(10, 1, 10);
        

        // Requires a PlayerInputManager on the same GameObject as this script.
        switch (GetComponent<PlayerInputManager>().playerCount)
        {
            default: break;
            case 1: player.transform.position = new Vector3(-13, 1, -15);
                break;
            case 2: player.transform.position = new Vector3(-13, 1, -20);
                break;
            case 3: player.transform.position = new Vector3(-13, 1, -25);
                break;
            case 4: player.transform.position = new Vector3(-18, 1, -15);
                break;
            case 5: player.transform.position = new Vector3(-18, 1, -20);
                break;
            case 6: player.transform.position = new Vector3(-18, 1, -25);
                break;
        }

        
    }
}
