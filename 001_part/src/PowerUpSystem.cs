using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts same-colour re-flips and sends progress to the bar UI.
/// </summary>
public class PowerUpSystem : MonoBehaviour
{
    private float powerUpBarCurr = 0;
    public float powerUpBarSize;
    public Text UIText;
    public GameObject powerUpUI;

    public static PowerUpSystem instance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // Subscribed here and removed in OnDestroy, so only the running scene's bar resets.
        AntiVirusController.OnProgressReset += ResetBar;
    }

    void OnDestroy()
    {
        AntiVirusController.OnProgressReset -= ResetBar;
    }


    // Update is called once per frame
    void Update()
    {
        CheckIfFull();
    }

    public void IncreasePowerUpBar()
    {
        powerUpBarCurr += 1;
        // Updates the UI only up to the bar size, so the full event fires exactly when the count
        // reaches the size.
        if (powerUpBarCurr <= powerUpBarSize)
        {
            powerUpUI.GetComponent<PowerUpUI>().UpdatePercentage(powerUpBarCurr, powerUpBarSize);
        }
    }

    public float GetCurrProgress()
    {
        return powerUpBarCurr;
    }

    public float GetTotalBarSize()
    {
        return powerUpBarSize;
    }

    public void ResetBar()
    {
        powerUpBarCurr = 0;
    }

    private void CheckIfFull()
    {
    }
}
