using UnityEngine;

public class HamsterTracking : MonoBehaviour
{
    public Transform Target;

    // Update is called once per frame
    void Update()
    {
        // Copied every frame, so this follows Target exactly, with no offset or smoothing.
        transform.position = Target.position;
    }
}
