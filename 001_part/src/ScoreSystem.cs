/*
 * Counts each player's tile points for the current round. At round end it turns them into round
 * wins in the shared PlayerRoundAsset, one win each on a tie. Round points sit on this component,
 * while totals persist in the asset that GameController and the UI read.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreSystem : MonoBehaviour
{
    /// <summary>
    /// Public, so WinnerRevealText compares them directly.
    /// </summary>
    public int player1RoundScore;
    public int player2RoundScore;

    private int player1TotalScore;
    private int player2TotalScore;
    public Text scoreText;

    public static ScoreSystem instance;

    //check round
    public PlayerRoundAsset roundCheck;
    public bool scoreCalculated;


    void Start()
    {

        if(instance == null)
            instance = new ScoreSystem();

        // The static instance ends up as this component.
        instance = this;
        player1TotalScore = roundCheck.p1Score;
        player2TotalScore = roundCheck.p2Score;
    }

    // Update is called once per frame
    void Update()
    {

        // Shows the persistent totals, not this round's points.
        scoreText.text = roundCheck.p1Score + " | " + roundCheck.p2Score;
    }

    public void AddPlayerScore(int player)
    {
        if(player == 1)
            player1RoundScore++;
        if(player == 2)
            player2RoundScore++;
    }

    public void MinusPlayerScore(int player)
    {
        if (player == 1)
            player1RoundScore--;
        if (player == 2)
            player2RoundScore--;
    }

    /// <summary>
    /// One player gains what the other loses, so the sum of round points stays the same.
    /// </summary>
    public void SwitchPlayerScore(int player)
    {
        if(player == 1)
        {
            player1RoundScore++;
            player2RoundScore--;
        }
        if(player == 2)
        {
            player1RoundScore--;
            player2RoundScore++;
        }

    }

    public void ResetScore()
    {
        roundCheck.p1Score = 0;
        roundCheck.p2Score = 0;
    }
    /// <summary>
    /// 14 vs 9 gives p1 a win; 12 vs 12 gives both players one.
    /// </summary>
    public void CalculateScore()
    {
     if(player1RoundScore > player2RoundScore)
            roundCheck.p1Score += 1;
        else if (player1RoundScore < player2RoundScore)
            roundCheck.p2Score += 1;
        else
        {
            roundCheck.p1Score += 1;
            roundCheck.p2Score += 1;

        }

        // GameController checks this so the round is awarded once.
        scoreCalculated = true;
    }

    //end of round score
    //integrated into ropund asset file
    public int GetP1TotalScore()
    {
        return roundCheck.p1Score;

    }
    public int GetP2TotalScore()
    {
        return roundCheck.p2Score;

    }
}
