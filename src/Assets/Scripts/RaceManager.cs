/*
 * Keeps race standings as lists of racer IDs: one list per lap reached, one for finishers, and
 * _playerPositions as the overall running order. Racers call OnLapFinish with their new lap, where
 * 1 to 3 are laps and 4 is the finish. UpdatePosition moves the ID between stage lists, then
 * reinserts it in the order just behind every racer on an equal or later stage. CheckPosition
 * turns that order into a 1-based place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class RaceManager : MonoBehaviour
{
    public PlayerInputManager PlayerInputMnaager;
    private List<GameObject> _players = new List<GameObject>();
    private List<int> _playersOnL1 = new List<int>();
    private List<int> _playersOnL2 = new List<int>();
    private List<int> _playersOnL3 = new List<int>();
    private List<int> _playersFinished = new List<int>();
    private List<int> _playerPositions = new List<int>();

    private int _leadLap;

    public bool CheckRaceFinish()
    {
        // True only while exactly three racers have finished; a fourth finisher makes it false
        // again.
        if (_playersFinished.Count == 3)
        {
            return true;
        }
        return false;
    }

    public List<int> getPositions()
    {
        return _playerPositions;
    }

    public void OnLapFinish(int lap, int playerID)
    {
        CheckLeadLap(lap);
        UpdatePosition(lap, playerID);
        if (CheckRaceFinish())
        {
            Debug.Log("RACE FINISHED");
        }
    }

    /// <summary>
    /// Records the highest lap reported by any racer.
    /// </summary>
    void CheckLeadLap(int lap)
    {
        if (lap > _leadLap)
        {
            _leadLap = lap;
        }
    }
    void UpdatePosition(int lap, int playerID)
    {
        int newPos = 0;

        switch (lap)
        {
            // Laps outside 1 to 4 change nothing.
            default: 
                break;
            case 1: 
                _playersOnL1.Add(playerID);
                // Lap 1 appends to the end, so the order of first crossings sets the starting
                // order.
                _playerPositions.Add(playerID);
                break; 
            case 2: 
                _playersOnL1.Remove(playerID);
                _playersOnL2.Add(playerID);

                // Example: with 0 finished, one racer on lap 3 and this racer joining one other on
                // lap 2, the result is 0+1+2 = 3, so the racer is inserted at index 2.
                newPos = _playersFinished.Count + _playersOnL3.Count + _playersOnL2.Count;


                // Removing first means the insert index counts only the other racers.
                _playerPositions.Remove(playerID);
                _playerPositions.Insert(newPos - 1, playerID);
                
                break;
            case 3: 
                _playersOnL2.Remove(playerID);
                _playersOnL3.Add(playerID);

                newPos = _playersFinished.Count + _playersOnL3.Count;
 
                _playerPositions.Remove(playerID);
                _playerPositions.Insert(newPos - 1, playerID);

                break;
            case 4: 
                _playersOnL3.Remove(playerID);
                _playersFinished.Add(playerID);

                newPos = _playersFinished.Count;

                _playerPositions.Remove(playerID);
                _playerPositions.Insert(newPos - 1, playerID);
                break;
        
        }
    }

    /// <summary>
    /// An unknown ID gives IndexOf -1, so the place is 0; lap is not used.
    /// </summary>
    public int CheckPosition(int lap, int playerID)
    {
        int position = _playerPositions.IndexOf(playerID) +1;
        return position;
    }

    public void SetPlayers(GameObject player)
    {
        _players.Add(player);
    }
}
