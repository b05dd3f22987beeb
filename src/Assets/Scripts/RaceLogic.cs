/*
 * Tracks a human racer's laps and shows its place, lap count and ID on the HUD, using RaceManager
 * as the shared record of all racers. A start/finish crossing counts as a lap only after a
 * "Checkpoint" was entered, and each lap is reported to RaceManager. Once the first lap is in,
 * every frame asks RaceManager for the place and formats it as an ordinal. When RaceManager
 * reports the race finished, the six-row leaderboard is filled from its order, with this racer's
 * row shown as "You".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RaceLogic : MonoBehaviour
{
 
    GameObject _raceManager;

    /// <summary>
    /// Starts true so the first crossing at the start counts as lap 1.
    /// </summary>
    private bool _checkpoint = true;

    private int _lap;
    /// <summary>
    /// Set through SetID by JoinBehaviour, which gives IDs in join order starting at 1.
    /// </summary>
    private int _playerID;
    private int _position;
    public Text PositionUI;
    public Text LapsUI;
    public Text IDUI;


    private bool _startCheck;
    private List<int> _playersFinished = new List<int>();

    //Leaderboard at the end of game UI Text
    public RawImage LB;
    public Text First;
    public Text Second;
    public Text Third;
    public Text Fourth;
    public Text Fifth;
    public Text Sixth;

    public int Index;
    // Start is called before the first frame update
    void Start()
    {
        _raceManager = GameObject.Find("RaceManager");
        IDUI.GetComponent<Text>().text = "Player" + _playerID.ToString();

        LB.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (_startCheck)
        {
            _position = _raceManager.GetComponent<RaceManager>().CheckPosition(_lap, _playerID);

            // A place of 0, meaning the ID is not yet in RaceManager's order, matches no branch
            // and leaves the text unchanged.
            if (_position == 1)
            {
                PositionUI.GetComponent<Text>().text = _position.ToString() + "st";
            }
            else if (_position == 2)
            {
                PositionUI.GetComponent<Text>().text = _position.ToString() + "nd";
            }
            else if (_position == 3)
            {
                PositionUI.GetComponent<Text>().text = _position.ToString() + "rd";
            }
            else if (_position > 3)
            {
                PositionUI.GetComponent<Text>().text = _position.ToString() + "th";
            }
        }
        
        
        // Checked every frame, so once the finish condition holds, the leaderboard is rewritten
        // each frame.
        if (_raceManager.GetComponent<RaceManager>().CheckRaceFinish() == true)
        {
            // Reading indexes 0 to 5 below needs at least six IDs in the order; the List indexer
            // throws on fewer.
            _playersFinished = _raceManager.GetComponent<RaceManager>().getPositions();

            LB.enabled = true;
            First.GetComponent<Text>().text = "Player" + _playersFinished[0].ToString();
            // This racer's own row is labelled "You" instead of its ID.
            if (_playersFinished[0] == _playerID)
                First.GetComponent<Text>().text = "You";


            Second.GetComponent<Text>().text = "Player" + _playersFinished[1].ToString();
            if (_playersFinished[1] == _playerID)
                Second.GetComponent<Text>().text = "You";


            Third.GetComponent<Text>().text = "Player" + _playersFinished[2].ToString();
            if (_playersFinished[2] == _playerID)
                Third.GetComponent<Text>().text = "You";


            Fourth.GetComponent<Text>().text = "Player" + _playersFinished[3].ToString();
            if (_playersFinished[3] == _playerID)
                Fourth.GetComponent<Text>().text = "You";


            Fifth.GetComponent<Text>().text = "Player" + _playersFinished[4].ToString();
            if (_playersFinished[4] == _playerID)
                Fifth.GetComponent<Text>().text = "You";


            Sixth.GetComponent<Text>().text = "Player" + _playersFinished[5].ToString();
            if (_playersFinished[5] == _playerID)
                Sixth.GetComponent<Text>().text = "You";

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "StartFinishLine")
        {
          
            if (_lap < 3 && _checkpoint == true)
            {
                _lap++;
                _checkpoint = false;
                // Shows, for example, "Lap: 2/3".
                LapsUI.GetComponent<Text>().text = "Lap: " + _lap.ToString() + "/3";
                _raceManager.GetComponent<RaceManager>().OnLapFinish(_lap, _playerID);
                _startCheck = true;
                Debug.Log(_lap);
            }
            else if (_lap == 3)
            {
                // Lap 4 is the value RaceManager records as a finish.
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
        // Stops the movement script on the same object, so its FixedUpdate forces stop.
        gameObject.GetComponent<PlayerMovement>().enabled = false;
    }

    /// <summary>
    /// While _startCheck is true, Update overwrites this with RaceManager's answer.
    /// </summary>
    public void SetPosition(int pos)
    {
        _position = pos;
    }

    public int GetLap()
    { 
        return _lap;
    }
    public int GetID()
    {
        return _playerID;
    }
    public void SetID(int ID)
    {
        _playerID = ID;
    }

}
