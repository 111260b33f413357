/*
 * Counts timeLeft down by frame time while b_countingDown is set and shows its whole seconds in
 * TimerText. RoundStart picks the duration for rounds 1 to 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerSystem : MonoBehaviour
{
    public Text TimerText;
    public float startTime;
    public float timeLeft;
    public bool b_countingDown = false;
    public float timeRound1;
    public float timeRound2;
    public float timeRound3;
    public float timeRound4;


    public static TimerSystem instance;


    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        timeLeft = startTime;
    }

    // Update is called once per frame
    void Update()
    {
       
        if (b_countingDown)
        {
            timeLeft -= Time.deltaTime;
        }


        // The int cast truncates, so 4.7 seconds shows "4".
        TimerText.text = "" + (int)timeLeft;
    }


    void ResetTimer()
    {
        timeLeft = startTime;
    }

    public float GetCurrTime()
    {
        return timeLeft;
    }

    public void StartCountdown()
    {
        b_countingDown = true;
    }

    public void StopCountdown()
    {
        b_countingDown = false;
    }

    /// <summary>
    /// Also starts the countdown itself, so the StartCountdown call that follows it in
    /// GameController repeats this.
    /// </summary>
    public void RoundStart(int currRound)
    {
        this.StartCountdown();
        // A round outside 1 to 4 leaves timeLeft at its current value.
        if(currRound == 1)
            timeLeft = timeRound1;
        else if(currRound == 2)
            timeLeft = timeRound2;
        else if (currRound == 3)
            timeLeft = timeRound3;
        else if (currRound == 4)
            timeLeft = timeRound4;
    }
}
