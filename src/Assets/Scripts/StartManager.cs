/*
 * Start-area trigger that collects Player-tagged objects entering it. Once the joined count equals
 * MaxPlayerCount, it fills the rest of the six-racer grid with AI and starts the countdown for
 * each collected player. It then removes the start plane after three seconds and destroys the
 * trigger at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class StartManager : MonoBehaviour
{
    public AIStartManager AIStartManager;
    public PlayerInputManager PlayerInputManager;
    public RaceManager RaceManager;
    public GameObject StartPlane;
    public GameObject StartTrigger;
    public GameObject P1, P2, P3, P4, P5, P6;

    public List<GameObject> Players;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Players.Add(other.gameObject);
        }

        // Checked on every entry, including colliders that are not players.
        if (MaxPlayer.MaxPlayerCount == PlayerInputManager.playerCount)
        {
            // For example, 2 humans gives Spawn(4).
            AIStartManager.Spawn(6 - MaxPlayer.MaxPlayerCount);
            Invoke("ShowCountdown", 0);
            Destroy(StartPlane, 3);
            // Removing the trigger means later entries cannot spawn another set of AI.
            Destroy(StartTrigger);
        }
    }

    public void ShowCountdown()
    {
        foreach(GameObject player in Players)
        {
            // Skips listed players whose objects have since been destroyed.
            if (player != null)
            {
                player.GetComponent<PlayerMovement>().Count3();
            }
        }
    }

    public List<GameObject> getPlayers ()
    {
        return Players;
    }
}
