/*
 * Boost pad trigger: each Player- or AI-tagged racer that enters gets SpeedUp, which sets Speed to
 * 50 for two seconds. Unlike Item, the pad never hides or disables itself.
 */
using UnityEngine;

public class SpeedBoost : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "AI")
        {
            if (other.GetComponent<PlayerMovement>() != null)
            {
                other.GetComponent<PlayerMovement>().SpeedUp();
            }

            if (other.GetComponent<AIMovement>() != null)
            {
                other.GetComponent<AIMovement>().SpeedUp();
            }
        }
        
    }

}
