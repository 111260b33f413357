/*
 * Runs the round as a state machine stepped once per frame. GameStart builds the hex grid once and
 * waits for Fire1. RoundStart sets the round's time and starts the countdown. GameRunning waits
 * for the timer to drop below 1. CalculateScore awards the round, freezes both players and loads
 * the next "main" scene. After round 4, EndGame zeroes the totals. Totals live in the
 * PlayerRoundAsset. TimerSystem.instance and ScoreSystem.instance must be set before the states
 * that use them run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    public GameObject player1;
    public GameObject player2;
    public Transform player1Spawn;
    public Transform player2Spawn;
    /// <summary>
    /// Chooses the round's duration and the next scene's name; at 1 the stored totals are zeroed.
    /// </summary>
    public int currRound;

    //CanvasScore shit
    public PlayerRoundAsset roundCheck;
    /// <summary>
    /// Set in Start; GetRoundNoFromPRA reads currRound through it.
    /// </summary>
    public static GameController instance = null;

    public enum GameState
    {
        GameStart,
        GameRunning,
        RoundStart,
        CalculateScore,
        EndGame
    }
    public GameState prevState;
    public GameState currState;

    public GameObject hex_GO;
    public Transform hexStartPos;
    public float spacebtwnX;
    public float spacebtwnY;
    public float altRowSpacingFromLeft;

  
    int hexPoolSize = 100;
    /// <summary>
    /// The grid is width by height, so 10 x 10 = 100 hexes.
    /// </summary>
    int width = 10;
    int height = 10;
    bool boardInitialized = false;
    private bool openingAnimPlayed = false;

    public GameObject UICanvas;

    /// <summary>
    /// Asking for the current state only logs a warning, so prevState changes only on a real
    /// transition.
    /// </summary>
    public void SwitchStates(GameState newState)
    {
        if(newState != currState)
        {
            prevState = currState;
            currState = newState;
        }
        else
            Debug.LogWarning("GameState_FSM trying to change state to the same state");
    }

    void Start()
    {
        instance = this;
        SwitchStates(GameState.GameStart);
    }

    void Update()
    {
        StateManagement();
    }

    public void StateManagement()
    {
        switch (currState)
        {
            case GameState.GameStart:
                //initialize board once
                if(!boardInitialized)
                {
                    GenerateCells();
                    boardInitialized = true;
                    // Zeroing in round 1 keeps a finished game's totals out of a new one.
                    if (currRound == 1)
                    {
                        roundCheck.p1Score = 0;
                        roundCheck.p2Score = 0;
                    }
               }
                // openingAnimPlayed stops later Fire1 presses from retriggering the animation or
                // the state change.
                if (Input.GetButtonDown("Fire1") && !openingAnimPlayed) //go through funny times before starting round
                {
                    OpeningAnim();
                    SwitchStates(GameState.RoundStart);
                }
                break;
            // Lasts exactly one frame before moving to GameRunning.
            case GameState.RoundStart:
                TimerSystem.instance.RoundStart(currRound);
                TimerSystem.instance.StartCountdown();
                SwitchStates(GameState.GameRunning);
                break;
            case GameState.GameRunning:
                if(TimeOver())
                    SwitchStates(GameState.CalculateScore);
                break;
            case GameState.CalculateScore:
                Debug.Log("Score Tallying");
                // This state repeats every frame until the scene changes, so the flag makes the
                // round point count once.
                if(!ScoreSystem.instance.scoreCalculated)
                    CalculateScore();
                StopPlayerInput();
                //player input is off for this one

                if(currRound != 4 && !IsPlayerSkippingScore())
                {
                    // IsPlayerSkippingScore returns false only on the frame Return goes down, so
                    // on any other frame below round 4 the round advances. From round 2 this loads
                    // "main3".
                    currRound++;
                    SceneManager.LoadScene("main" + currRound);
                }
                else if (currRound == 4)
                {
                    // Round 4 loads nothing and ends the game instead.
                    SwitchStates(GameState.EndGame);
                }
               
                break;
            // Repeats every frame, stopping the timer and zeroing both totals each time.
            case GameState.EndGame:
                Debug.Log("GAME END");
                TimerSystem.instance.StopCountdown();
                roundCheck.p1Score = 0;
                roundCheck.p2Score = 0;
                break;
        }
    }

    IEnumerator WaitSeconds(float seconds)
    {
        Debug.Log("1?"); 
        yield return new WaitForSeconds(5f); 
        Debug.Log("doesnt fuckin work");
    }
    /// <summary>
    /// Odd rows sit at multiples of spacebtwnX. Even rows are shifted right by
    /// altRowSpacingFromLeft to stagger them. For example, w=2 and h=3 places a hex at
    /// (2*spacebtwnX, 3*spacebtwnY) from hexStartPos.
    /// </summary>
    void GenerateCells()
    {
        for(int w = 0; w < width; w++)
        {
            for (int h = 0; h < height; h++)
            {
                GameObject newHex = Instantiate(hex_GO);
                if(h % 2 == 0)
                {
                    newHex.transform.position = hexStartPos.position + new Vector3(spacebtwnX * w + altRowSpacingFromLeft, spacebtwnY * h, 0);
                }
                else
                {
                    newHex.transform.position = hexStartPos.position + new Vector3(spacebtwnX * w, spacebtwnY * h, 0);
                }
            }
        }

    }

    /// <summary>
    /// The timer text shows (int)timeLeft, so below 1 it reads 0; the round ends as the display
    /// reaches 0, and the countdown stops here.
    /// </summary>
    bool TimeOver()
    {
        if(TimerSystem.instance.GetCurrTime() < 1 )
        {
            TimerSystem.instance.StopCountdown();
            return true;
        }
        return false;
    }

    void StartPlayerInput()
    {
        player1.gameObject.GetComponent<PlayerMoveVariant>().currState = PlayerMoveVariant.PlayerMovementState.Paused;
        player2.gameObject.GetComponent<PlayerMoveVariant>().currState = PlayerMoveVariant.PlayerMovementState.Paused;
    }

    /// <summary>
    /// SwitchMovementType also turns on gravity and wakes each player's body, which setting
    /// currState alone does not.
    /// </summary>
    void ChangePlayerInputBall()
    {
        Debug.Log("Changing player Input to ball");
        player1.gameObject.GetComponent<PlayerMoveVariant>().currState = PlayerMoveVariant.PlayerMovementState.Ball;
        player2.gameObject.GetComponent<PlayerMoveVariant>().currState = PlayerMoveVariant.PlayerMovementState.Ball;
        player1.gameObject.GetComponent<PlayerMoveVariant>().SwitchMovementType("Ball");
        player2.gameObject.GetComponent<PlayerMoveVariant>().SwitchMovementType("Ball");


    }
    /// <summary>
    /// Paused makes PlayerMoveVariant skip input. Disabling the colliders takes the players out of
    /// all collisions.
    /// </summary>
    void StopPlayerInput()
    {
        player1.gameObject.GetComponent<PlayerMoveVariant>().currState = PlayerMoveVariant.PlayerMovementState.Paused;
        player2.gameObject.GetComponent<PlayerMoveVariant>().currState = PlayerMoveVariant.PlayerMovementState.Paused;
        player1.GetComponent<Collider2D>().enabled = false;
        player2.GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>
    /// Awards the round point, then fires the canvas Animator's StartFade trigger.
    /// </summary>
    void CalculateScore()
    {
        ScoreSystem.instance.CalculateScore();
        UICanvas.GetComponent<Animator>().SetTrigger("StartFade");

    }

    void OpeningAnim()
    {
        UICanvas.GetComponent<Animator>().SetTrigger("GameStart");
        openingAnimPlayed = true;
       
    }

    bool IsPlayerSkippingScore()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            return false;
        }

        return true;
    }


}
