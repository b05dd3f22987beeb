/*
 * A pickup that hands an effect to a Player- or AI-tagged racer entering it, then hides itself for
 * five seconds. The effect depends on the item's own collider type. A capsule gives humans a
 * stored boost with its HUD icon, and gives AI an immediate SpeedUp. A sphere gives only humans a
 * marble shot.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    /// <summary>
    /// Cached in Start because Reset only toggles these two.
    /// </summary>
    Collider col;
    MeshRenderer MR;
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider>();
        MR = GetComponent<MeshRenderer>();
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "AI")
        {
           

            if (GetComponent<CapsuleCollider>() != null)
            {
                if (other.GetComponent<PlayerMovement>() != null)
                {
                    other.GetComponent<PlayerMovement>().SpeedItem = true;
                    other.GetComponent<PlayerMovement>().SetBoost();
                }
                if (other.GetComponent<AIMovement>() != null)
                {
                    other.GetComponent<AIMovement>().SpeedUp();
                }
               
            }

            // An AI touching a sphere item still hides it but gains nothing.
            if (GetComponent<SphereCollider>() != null && other.GetComponent<PlayerMovement>() != null)
            {
                other.GetComponent<PlayerMovement>().ShotItem = true;
                other.GetComponent<PlayerMovement>().SetMarble();
            }
            // Disabling the collider stops further triggers while the item is hidden; Reset turns
            // it back on.
            col.enabled = false;
            MR.enabled = false;


            Invoke("Reset", 5);
        }
    }

    public void Reset()
    {
        col.enabled = true;
        MR.enabled = true;
    }
}
