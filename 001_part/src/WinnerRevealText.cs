using UnityEngine;
using UnityEngine.UI;

//Win Lose Text script reveal text under player with most Current rounds score.
public class WinnerRevealText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        CheckWinner();
    }

    /// <summary>
    /// Compares the two current-round tile counts.
    /// </summary>
    void CheckWinner()
    {
        if(ScoreSystem.instance.player1RoundScore > ScoreSystem.instance.player2RoundScore)
            Debug.Log("Lmao");
    }
}
