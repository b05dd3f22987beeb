/*
 * Moves one trigger along a fixed cycle of track positions, acting as a moving waypoint for its
 * Owner. Start places it at the first spot. Each time the Owner enters it, _count picks the next
 * position and then advances, wrapping after ten moves.
 */
using UnityEngine;

public class CheckpointMover : MonoBehaviour
{
    public GameObject Owner;

    /// <summary>
    /// Index of the next jump, from 0 to 9.
    /// </summary>
    private int _count;
    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector3(48, 1.67f, -27.7f);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Both the tag and the identity must match, so other racers pass through without moving
        // it.
        if (other.tag == "AI" && other.gameObject == Owner)
        {
            switch (_count)
            {
                case 0:
                    transform.position = new Vector3(75, 1.67f, -30);
                    break;
                case 1:
                    transform.position = new Vector3(79, 1.67f, -31);
                    break;
                case 2:
                    transform.position = new Vector3(83, 1.67f, 2);
                    break;
                case 3:
                    transform.position = new Vector3(10, 1.67f, 14.5f);
                    break;
                case 4:
                    transform.position = new Vector3(10.2f, 1.67f, 42.8f);
                    break;
                case 5:
                    transform.position = new Vector3(84.7f, 1.67f, 81);
                    break;
                case 6:
                    transform.position = new Vector3(80.7f, 1.67f, 117);
                    break;
                case 7:
                    transform.position = new Vector3(5.6f, 1.67f, 105);
                    break;
                case 8:
                    transform.position = new Vector3(-45, 1.67f, 17);
                    break;
                case 9:
                    transform.position = new Vector3(-30, 1.67f, -19);
                    // Set to -1 so the increment below makes it 0. The next hit then goes to (75,
                    // 1.67, -30), which means the Start position (48, 1.67, -27.7) is visited only
                    // once.
                    _count = -1;
                    break;
            }
            _count++;
        }
    }
}
