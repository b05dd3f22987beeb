/*
 * Trigger on the marble: any Player- or AI-tagged racer other than Owner gets SlowDown, which sets
 * its Speed to 0 for two seconds.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public GameObject Owner;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "AI")
        {
            // The racer set as Owner is never slowed by its own marble.
            if (other.gameObject != Owner)
            {
                if (other.GetComponent<PlayerMovement>() != null)
                {
                    other.GetComponent<PlayerMovement>().SlowDown();
                }
                
                if (other.GetComponent<AIMovement>() != null)
                {
                    other.GetComponent<AIMovement>().SlowDown();
                }
            }
        }
    }
}
