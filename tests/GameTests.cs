/*
 * Plays the whole game through Game.Do and checks the objects the commands change. Each test lays
 * the menu out afresh with Game.Load, which takes down every object the previous test left live.
 * Run insists every command prints nothing, so a failed lookup stops the test. Waits are frame
 * counts: seconds over the fixed 0.02 s frame, so 1 s is 50 frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each thing the game does, driven through the start's layout and commands, as a player runs it.
public class GameTests
{
    static GameObject P1 => Game.Racer("P1");

    static GameObject AI(int n) => Game.Racer("AI" + n);

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Assert.Equal("", Game.Do(line));
    }

    // The menu, then the race: chosen players join and roll onto the start.
    static void Join(int chosen, int joining)
    {
        Game.Load();
        // "wait 1.1" is 55 frames, past the race load, which the menu test places between frame 49
        // and frame 51 after submit.
        Run(chosen.ToString(), "submit", "wait 1.1");
        for (int i = 0; i < joining; i++)
            Run("join");
    }

    // One player and five AI racers, the countdown over.
    static void Race()
    {
        Join(1, 1);
        // One chosen and one joined fills the count, so entering the start plane brings in the AI
        // grid; 4.1 s, or 205 frames, outlasts the countdown of 3, 2, 1, GO! shown a second apart.
        Run("enter StartPlane P1", "wait 4.1");
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 2);
        Assert.Equal(expected.y, actual.y, 2);
        Assert.Equal(expected.z, actual.z, 2);
    }

    static float Speed(GameObject racer)
    {
        return racer.GetComponent<AIMovement>()?.Speed ?? racer.GetComponent<PlayerMovement>().Speed;
    }

    [Fact]
    public void MenuKeyChoosesHowManyPlayAndSubmitLoadsTheRace()
    {
        Game.Load();
        Run("4");
        Assert.Equal("4", GameObject.Find("Menu").GetComponent<StartGame>().Num.text);
        Assert.Equal(4, MaxPlayer.MaxPlayerCount);
        // 0.96 s is 48 frames and 0.06 s is three more, so the menu is still live after frame 48
        // and gone by frame 51.
        Run("submit", "wait 0.96");
        Assert.NotNull(GameObject.Find("Menu"));
        Run("wait 0.06");
        Assert.Null(GameObject.Find("Menu"));
        Assert.NotNull(GameObject.Find("RaceManager"));
    }

    [Fact]
    public void NthPlayerToJoinStandsOnSlotNAsPlayerN()
    {
        Join(2, 2);
        Run("wait 0.02");
        Assert.Equal(new Vector3(-13, 1, -20), Game.Racer("P2").transform.position);
        Assert.Equal("Player2", Game.Racer("P2").GetComponent<RaceLogic>().IDUI.text);
    }

    [Fact]
    public void FullGridSpawnsAiAndCountsDown()
    {
        Join(1, 1);
        Run("enter StartPlane P1", "wait 0.02");
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("AI").Length);
        Assert.Null(GameObject.Find("StartTrigger"));
        Assert.NotNull(GameObject.Find("StartPlane"));
        Text countdown = P1.GetComponent<PlayerMovement>().Countdown;
        string shown = countdown.text;
        for (int i = 0; i < 4; i++)
        {
            Run("wait 1");
            shown += "," + countdown.text;
        }
        // Each second of 50 frames steps the text: 3 at the start, then 2, 1 and GO!, and finally
        // an empty string.
        Assert.Equal("3,2,1,GO!,", shown);
        Assert.Null(GameObject.Find("StartPlane"));
    }

    [Fact]
    public void FewerJoinedThanChosenStartsNothing()
    {
        Join(2, 1);
        Run("enter StartPlane P1", "wait 1.1");
        Assert.Empty(GameObject.FindGameObjectsWithTag("AI"));
        Assert.Equal("", P1.GetComponent<PlayerMovement>().Countdown.text);
        Assert.NotNull(GameObject.Find("StartTrigger"));
    }

    [Fact]
    public void StickPushesAlongHamsterWhichCameraTurnsAndBallCarries()
    {
        Race();
        Run("move P1 1 1", "wait 1");
        AssertNear(new Vector3(10, 0, 10), P1.GetComponent<Rigidbody>().velocity);
        // With no drag, the earlier (10, 0, 10) stays. A forward stick for 50 frames then adds 10
        // along x rather than z, so the 45 frames of camera turn have swung the hamster's forward
        // onto x.
        Run("move P1 0 0", "camera P1 1", "wait 0.9", "camera P1 0", "move P1 0 1", "wait 1");
        AssertNear(new Vector3(20, 0, 10), P1.GetComponent<Rigidbody>().velocity);
        Assert.Equal(P1.transform.position, P1.transform.Find("Hamster").position);
    }

    [Fact]
    public void AiPushesTowardItsTargetWhichMovesOnWhenItArrives()
    {
        Race();
        Transform target = AI(1).GetComponent<AIMovement>().Target;
        Vector3 toTarget = target.position - AI(1).transform.position;
        Vector3 velocity = AI(1).GetComponent<Rigidbody>().velocity;
        Run("wait 0.02");
        float length = (float)System.Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y + toTarget.z * toTarget.z);
        // The change over one frame is the unit vector toward the target times 0.2: a push of 10
        // through the stub's AddForce, which adds force times 0.02 at mass 1.
        AssertNear(toTarget * (0.2f / length), AI(1).GetComponent<Rigidbody>().velocity - velocity);
        Run("enter Target AI1");
        Assert.Equal(new Vector3(75, 1.67f, -30), target.position);
    }

    [Fact]
    public void OnlyItsOwnAiMovesATargetAndTheTenthWaypointLeadsBackToTheFirst()
    {
        Race();
        Transform target = AI(1).GetComponent<AIMovement>().Target;
        Host.Enter(AI(2).GetComponent<Collider>(), target.GetComponent<Collider>());
        Host.Enter(P1.GetComponent<Collider>(), target.GetComponent<Collider>());
        Assert.Equal(new Vector3(48, 1.67f, -27.7f), target.position);
        // Counting from the start point, entry 1 gives (75, 1.67, -30), entry 10 gives (-30, 1.67,
        // -19) and entry 11 gives (75, 1.67, -30) again. So the loop has ten waypoints and never
        // returns to the start point.
        for (int i = 0; i < 10; i++)
            Run("enter Target AI1");
        Assert.Equal(new Vector3(-30, 1.67f, -19), target.position);
        Run("enter Target AI1");
        Assert.Equal(new Vector3(75, 1.67f, -30), target.position);
    }

    [Fact]
    public void BoxesGiveItemsAndHide()
    {
        Race();
        Run("enter SpeedItem AI1", "enter MarbleItem P1");
        Assert.Equal(50, Speed(AI(1)));
        var movement = P1.GetComponent<PlayerMovement>();
        Assert.True(movement.ShotItem && movement.Marble.enabled);
        GameObject box = GameObject.Find("SpeedItem");
        Assert.False(box.GetComponent<Collider>().enabled || box.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void TakenBoxGivesNothingUntilBackFiveSecondsLater()
    {
        Race();
        // A box taken at time 0 is still hidden at 4.9 s, when the host drops any contact with its
        // disabled collider; at 5.1 s it gives the item again.
        Run("enter SpeedItem AI1", "wait 4.9", "enter SpeedItem P1");
        var movement = P1.GetComponent<PlayerMovement>();
        Assert.False(movement.SpeedItem);
        Run("wait 0.2", "enter SpeedItem P1");
        Assert.True(movement.SpeedItem && movement.Boost.enabled);
    }

    [Fact]
    public void ItemButtonBoostsAndShootFlingsTheMarbleThatStopsAnother()
    {
        Race();
        var movement = P1.GetComponent<PlayerMovement>();
        Transform marble = P1.transform.Find("Projectile");
        Run("enter SpeedItem P1", "enter MarbleItem P1", "item P1", "shoot P1");
        Assert.Equal(50, movement.Speed);
        Assert.False(movement.Boost.enabled);
        Run("wait 0.02");
        Vector3 hamster = P1.transform.Find("Hamster").position;
        Assert.Equal(new Vector3(hamster.x, hamster.y + 4, hamster.z), marble.position);
        AssertNear(new Vector3(0, 0, 20), marble.GetComponent<Rigidbody>().velocity);
        Assert.False(movement.Marble.enabled);
        Run("hit P1 AI1");
        Assert.Equal(0, Speed(AI(1)));
        // Two seconds, or 100 frames, later the boost and the hit have both worn off, and both
        // racers are back to the base speed of 10.
        Run("wait 2");
        Assert.Equal(10, movement.Speed);
        Assert.Equal(10, Speed(AI(1)));
    }

    [Fact]
    public void ButtonsDoNothingWithoutTheirItemAndTheMarbleSparesItsShooter()
    {
        Race();
        Run("item P1", "shoot P1", "wait 0.02", "hit P1 P1");
        Assert.Equal(10, Speed(P1));
        Assert.Equal(default(Vector3), P1.transform.Find("Projectile").GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void SpeedPadGivesSpeedFiftyForTwoSeconds()
    {
        Race();
        Run("enter SpeedPad P1 AI1");
        Assert.Equal(50, Speed(P1));
        Assert.Equal(50, Speed(AI(1)));
        Run("wait 2");
        Assert.Equal(10, Speed(P1));
        Assert.Equal(10, Speed(AI(1)));
    }

    [Fact]
    public void CrossingsCountLapsAndAfterTheThirdFinish()
    {
        Race();
        Text laps = P1.GetComponent<RaceLogic>().LapsUI;
        // The first crossing starts lap 1, and each checkpoint followed by the line adds one. So
        // two more rounds give 3/3, and the next crossing finishes the race, switching off the
        // movement script.
        Run("enter StartFinishLine P1");
        Assert.Equal("Lap: 1/3", laps.text);
        Run("enter Checkpoint P1", "enter StartFinishLine P1", "enter Checkpoint P1", "enter StartFinishLine P1");
        Assert.Equal("Lap: 3/3", laps.text);
        Run("enter StartFinishLine P1");
        Assert.False(P1.GetComponent<PlayerMovement>().enabled);
    }

    [Fact]
    public void CrossingWithoutTheCheckpointCountsNoLap()
    {
        Race();
        // P1 crosses twice without the checkpoint and stays on lap 1; AI1 does the same, while AI2
        // takes the checkpoint between its crossings.
        Run("enter StartFinishLine P1 AI1 AI2", "enter StartFinishLine P1 AI1", "enter Checkpoint AI2", "enter StartFinishLine AI2");
        Assert.Equal("Lap: 1/3", P1.GetComponent<RaceLogic>().LapsUI.text);
        Assert.Equal(new[] { 100, 1, 99 }, GameObject.Find("RaceManager").GetComponent<RaceManager>().getPositions());
    }

    [Fact]
    public void FinishedRacersStopPushing()
    {
        Race();
        Run("move P1 0 1", "enter StartFinishLine P1 AI1");
        for (int lap = 0; lap < 3; lap++)
            Run("enter Checkpoint P1 AI1", "enter StartFinishLine P1 AI1");
        // These velocities are captured after the finish. With no drag, velocities that stay equal
        // over 25 frames show that neither the held stick nor the AI pushes any more.
        Vector3 player = P1.GetComponent<Rigidbody>().velocity, ai = AI(1).GetComponent<Rigidbody>().velocity;
        Run("wait 0.5");
        Assert.Equal(player, P1.GetComponent<Rigidbody>().velocity);
        Assert.Equal(ai, AI(1).GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ScreenShowsPlaceByLapsThenOrderOfCrossing()
    {
        Race();
        Text place = P1.GetComponent<RaceLogic>().PositionUI;
        // Place goes by laps, with ties going to whoever crossed first: 4th behind three earlier
        // crossers, then 3rd behind AI1 and AI2 on lap 2, then 2nd behind AI1. The fourth crossing
        // finishes the race, giving 1st. Each one-frame wait lets the text refresh.
        Run("enter StartFinishLine AI1 AI2 AI3 P1", "wait 0.02");
        Assert.Equal("4th", place.text);
        Run("enter Checkpoint AI1 AI2 P1", "enter StartFinishLine AI1 AI2 P1", "wait 0.02");
        Assert.Equal("3rd", place.text);
        Run("enter Checkpoint AI1 P1", "enter StartFinishLine AI1 P1", "wait 0.02");
        Assert.Equal("2nd", place.text);
        Run("enter Checkpoint P1", "enter StartFinishLine P1", "wait 0.02");
        Assert.Equal("1st", place.text);
    }

    [Fact]
    public void ThreeFinishersBringUpTheLeaderboard()
    {
        Race();
        RaceLogic raceLogic = P1.GetComponent<RaceLogic>();
        // All six cross once; then AI1, P1 and AI2 do three laps in that order and finish. One
        // frame later, P1's board shows it second, as You.
        Run("enter StartFinishLine P1 AI1 AI2 AI3 AI4 AI5");
        for (int lap = 0; lap < 3; lap++)
            Run("enter Checkpoint AI1 P1 AI2", "enter StartFinishLine AI1 P1 AI2");
        Run("wait 0.02");
        Assert.True(raceLogic.LB.enabled);
        Text[] rows = { raceLogic.First, raceLogic.Second, raceLogic.Third, raceLogic.Fourth, raceLogic.Fifth, raceLogic.Sixth };
        Assert.Equal(new[] { "Player99", "You", "Player100", "Player101", "Player102", "Player103" }, rows.Select(t => t.text));
    }
}
