/*
 * Drives an AI racer: each physics step it turns the Hamster transform toward Target and pushes
 * the rigidbody along Hamster's forward axis with force Speed. It also counts laps at the
 * start/finish line and reports each one to the shared RaceManager, which then supplies the
 * racer's place. A crossing only counts as a lap if a "Checkpoint" trigger was entered since the
 * last counted crossing. SpeedUp and SlowDown change Speed for two seconds, after which
 * NormalSpeed restores it.
 */
using UnityEngine;

public class AIMovement : MonoBehaviour
{
    public float Speed = 10;

    private Rigidbody _rb;

    public Transform Hamster;
    public Transform Target;

    private bool _checkpoint = true;

    private bool _startCheck;

    private int _lap;
    private int _position;
    /// <summary>
    /// The base of 99 keeps AI IDs apart from the human IDs of 1 to 6 that JoinBehaviour assigns.
    /// </summary>
    private int _playerID = 99;

    private GameObject _raceManager;

    // Start is called before the first frame update
    void Start()
    {
        _raceManager = GameObject.Find("RaceManager");
        _rb = GetComponent<Rigidbody>();
        // Adds this object's index among the "AI"-tagged objects, so the first AI gets 99, the
        // second 100, and so on; an untagged object gets 98, because IndexOf returns -1.
        _playerID += System.Array.IndexOf(GameObject.FindGameObjectsWithTag("AI"), gameObject);
    }

    private void FixedUpdate()
    {   
        // Waits until the first lap is reported, because RaceManager only adds an ID to its order
        // on lap 1; before that CheckPosition would return 0.
        if (_startCheck)
        {
            _position = _raceManager.GetComponent<RaceManager>().CheckPosition(_lap, _playerID);
        }
        Hamster.LookAt(Target);
        _rb.AddForce(Hamster.forward * Speed);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "StartFinishLine")
        {
            // _checkpoint starts true, so the first crossing at the start counts as lap 1.
            if (_lap < 3 && _checkpoint == true)
            {
                _lap++;
                _checkpoint = false;
                _raceManager.GetComponent<RaceManager>().OnLapFinish(_lap, _playerID);
                _startCheck = true;
                Debug.Log(_lap);
            }
            else if (_lap == 3)
            {
                _lap++;
              
                _raceManager.GetComponent<RaceManager>().OnLapFinish(_lap, _playerID);
                OnFinish();
            }
        }

        if (other.gameObject.name == "Checkpoint")
        {
            _checkpoint = true;
        }
    }

    void OnFinish()
    {
        gameObject.GetComponent<AIMovement>().enabled = false;
    }

    public void SpeedUp()
    {
        Speed = 50;
        // Each call schedules its own reset, so a pending reset from an earlier call can end a
        // newer speed change early.
        Invoke("NormalSpeed", 2);
    }

    public void SlowDown()
    {
        Speed = 0;
        Invoke("NormalSpeed", 2);
    }

    public void NormalSpeed()
    {
        Speed = 10;
    }
}
