/*
 * Drives the game end to end through Example.Run, using the same commands a user types, and checks
 * scenes, texts, tile counts, bodies and the engine's event list. Before each test the constructor
 * rebuilds the scene list, loads the menu and clears held keys and axes, which are static and
 * would otherwise carry over. Input.down needs no clearing, since every press runs a frame that
 * empties it. Timings rest on 0.02-second frames, so a wait covers value / 0.02 frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test types commands into the example, which builds the scenes as the game joins them.
public class GameTests
{
    public GameTests()
    {
        Input.held.Clear();
        Input.axes.Clear();
        Example.BuildScenes();
    }

    /// <summary>
    /// Asserts that each command is accepted, naming it on failure, so a mistyped command fails the
    /// test instead of being skipped.
    /// </summary>
    static void Type(params string[] commands)
    {
        foreach (string command in commands)
            Assert.True(Example.Run(command), command);
    }

    static GameController Game => UnityEngine.Object.FindObjectOfType<GameController>();

    /// <summary>
    /// Throws if no in-scene object has that name.
    /// </summary>
    static string Shown(string textName) => Engine.objects.Find(o => o.name == textName).GetComponent<Text>().text;

    /// <summary>
    /// Only copies count; the prefab is outside Engine.objects.
    /// </summary>
    static GameObject[] Hazards => Engine.objects.Where(o => o.GetComponent<AntiVirus>() != null).ToArray();

    [Fact]
    public void SpaceLeavesTheMenuForMain1WithTheMenuSound()
    {
        // A load requested during this frame happens at its end, so one press is enough to be in
        // main1.
        Type("press Space");
        Assert.Equal("main1", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "Menu sound" }, Engine.events);
    }

    [Fact]
    public void FourTimedRoundsScoreIntoTotalsThatCarryOverUntilTheGameEnds()
    {
        Type("press Space", "press Fire1", "wait 0.1");
        Assert.Contains("UICanvas GameStart", Engine.events);
        Assert.Equal("29", Shown("Timer"));
        // 29.5 more seconds runs past round 1's 30-second timer.
        Type("wait 29.5");
        Assert.Equal(GameController.GameState.CalculateScore, Game.currState);
        // Re-entering the current state must leave GameRunning as the previous state.
        Game.SwitchStates(GameController.GameState.CalculateScore);
        Assert.Equal(GameController.GameState.GameRunning, Game.prevState);
        Assert.Contains("UICanvas StartFade", Engine.events);
        Assert.Equal("1 | 1", Shown("Totals"));
        Assert.Equal(PlayerMoveVariant.PlayerMovementState.Paused, Game.player1.GetComponent<PlayerMoveVariant>().currState);
        Assert.False(Game.player2.GetComponent<Collider2D>().enabled);

        // Return then Fire1 loads main2. The shared round asset now reads round 2, and the
        // 25-second timer shows 24.
        Type("press Return", "press Fire1", "wait 0.1");
        Assert.Equal("main2", SceneManager.GetActiveScene().name);
        Assert.Equal("Round 2", Shown("Round"));
        Assert.Equal("24", Shown("Timer"));
        // Player 1 moves right for 0.3 s, which lifts its total to 2.
        Type("axis Horizontal1 1", "wait 0.3", "axis Horizontal1 0", "wait 25");
        Assert.Equal("2 | 1", Shown("Totals"));

        // Waits of 20.5 and 15.5 s outlast the 20 and 15-second timers of rounds 3 and 4.
        Type("press Return", "press Fire1", "wait 20.5", "press Return", "press Fire1", "wait 15.5");
        Assert.Equal(GameController.GameState.EndGame, Game.currState);
        Assert.False(TimerSystem.instance.b_countingDown);
        // Return after the last round loads main4 anew, with both totals back to 0.
        Type("press Return");
        Assert.Equal("main4", SceneManager.GetActiveScene().name);
        Assert.Equal("0 | 0", Shown("Totals"));
    }

    [Fact]
    public void AxesMovePlayersUnlessPausedAndBallModeRunsOnForces()
    {
        // 25 frames at full axis carry player 1 from y 0 to y 5.
        Type("press Space", "axis Vertical1 1", "wait 0.5");
        Transform player1 = Game.player1.transform;
        Assert.Equal(5, player1.position.y, 2);
        PlayerMoveVariant move = player1.GetComponent<PlayerMoveVariant>();
        move.SwitchMovementType("paused");
        Type("wait 0.5");
        Assert.Equal(5, player1.position.y, 2);

        move.SwitchMovementType("ball");
        Assert.Equal(PlayerMoveVariant.PlayerMovementState.Ball, move.currState);
        Rigidbody2D body = player1.GetComponent<Rigidbody2D>();
        Assert.Equal(1, body.gravityScale);
        // Gravity is back in ball mode, so with no vertical input the body falls while the
        // horizontal force pushes it right.
        Type("axis Vertical1 0", "axis Horizontal1 1", "wait 0.1");
        Assert.True(body.velocity.x > 0 && body.velocity.y < 0);
        Type("axis Vertical1 1", "wait 0.02");
        Assert.True(body.velocity.y > 0);
        move.SwitchMovementType("Normal");
        Assert.Equal(0, body.gravityScale);
        Assert.Equal(PlayerMoveVariant.PlayerMovementState.Normal, move.currState);
    }

    [Fact]
    public void PlayersTakeFreeTilesAndStealTheOthersWithAFlip()
    {
        Type("press Space", "wait 0.04");
        Assert.Equal(2, Example.Tiles(1));
        // Player 2 ends on 5 tiles after taking some from player 1, and each side flips 5 times.
        Type("axis Horizontal1 1", "wait 0.3", "axis Horizontal1 0", "axis Horizontal2 -1", "wait 0.3", "axis Horizontal2 0");
        Assert.Equal(3, Example.Tiles(1));
        Assert.Equal(5, Example.Tiles(2));
        Assert.Equal(3, ScoreSystem.instance.player1RoundScore);
        Assert.Equal(5, Engine.events.Count(e => e == "Hex Flip1"));
        Assert.Equal(5, Engine.events.Count(e => e == "Hex Flip2"));
    }

    [Fact]
    public void OwnTilesFillTheBarWhichSpawnsOneHazardThatFreesTilesUntilItsLifetimeEnds()
    {
        Type("press Space", "press Fire1", "axis Horizontal1 1", "wait 0.2", "axis Horizontal1 -1", "wait 0.2");
        Assert.Equal(2, PowerUpSystem.instance.GetCurrProgress());
        Assert.Empty(Hazards);
        // Further progress fills the bar to 1 and spawns exactly one hazard.
        Type("axis Horizontal1 1", "wait 0.1");
        Assert.Equal(1, UnityEngine.Object.FindObjectOfType<PowerUpUI>().currentPercentage);
        GameObject hazard = Assert.Single(Hazards);
        // Progress keeps counting past the bar size, yet no second hazard or sound appears.
        Type("axis Horizontal1 -1", "wait 0.1", "axis Horizontal1 0");
        Assert.Equal(4, PowerUpSystem.instance.GetCurrProgress());
        Assert.Equal(new[] { hazard }, Hazards);
        Assert.Single(Engine.events, "AntiVirusController sound");
        Assert.Equal(4, Engine.events.Count(e => e == "Hex Flip1"));

        // Placed 0.5 left of player 1, the hazard overlaps a tile in the next frame and frees it,
        // dropping the score and count to 3.
        hazard.transform.position = Game.player1.transform.position + new Vector3(-0.5f, 0, 0);
        Type("wait 0.02");
        Assert.Equal(3, ScoreSystem.instance.player1RoundScore);
        Assert.Equal(3, Example.Tiles(1));
        // After its 5-second lifetime, the hazard is gone and progress is back to 0.
        Type("wait 5");
        Assert.Empty(Hazards);
        Assert.Equal(0, PowerUpSystem.instance.GetCurrProgress());
    }

    [Fact]
    public void InspectorButtonSpawnsOneHazardInALaterRound()
    {
        Type("press Space");
        // Called outside a frame, the load waits for the end of the next frame, which the wait
        // runs.
        SceneManager.LoadScene("main2");
        Type("wait 0.04", "click Trigger AV spawn");
        Assert.Equal(1, UnityEngine.Object.FindObjectOfType<PowerUpUI>().currentPercentage);
        Assert.Single(Hazards);
        Assert.Single(Engine.events, "AntiVirusController sound");
    }

    [Fact]
    public void ArrowKeysPushPlayer2UntilReleased()
    {
        Type("press Space", "hold LeftArrow", "wait 0.2");
        Rigidbody2D body = Game.player2.GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.x < 0 && body.transform.position.x < 3);
        Type("release LeftArrow", "wait 0.02");
        Assert.Equal(0, body.velocity.x);
    }

    [Fact]
    public void WinnerCheckLogsWhilePlayer1HoldsMoreTiles()
    {
        // Debug.Log writes to standard error, so it is captured here and restored in finally
        // whatever the outcome.
        TextWriter standardError = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            Type("press Space", "wait 0.1");
            Assert.DoesNotContain("Lmao", log.ToString());
            Type("axis Horizontal1 1", "wait 0.1");
            Assert.Contains("Lmao", log.ToString());
        }
        finally
        {
            Console.SetError(standardError);
        }
    }
}
