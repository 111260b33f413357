/*
 * Scales the progress bar's width by currentPercentage every frame, also in edit mode. Raises
 * AntiVirusController's OnProgressFull when the points reach the total, and OnProgressReset on
 * reset.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class PowerUpUI : MonoBehaviour
{
    public Image progressBar;
    [Range(0f, 1f)]
    public float currentPercentage = 1f;

    private void Update()
    {
        progressBar.rectTransform.localScale = new Vector3(currentPercentage, 1f, 1f);
    }

    public void UpdatePercentage(float currentPoints, float totalPoint)
    {
        if (currentPoints > totalPoint)
            currentPoints = totalPoint;

        // For 3 of 10 points: 3*100/10*0.01 = 0.3.
        currentPercentage = (Mathf.Max(0, currentPoints) * 100) / Mathf.Max(0, totalPoint) * 0.01f;

        // PowerUpSystem calls this only while its count is at most the size, so the event fires on
        // the one call where they match.
        if(currentPoints == totalPoint && AntiVirusController.OnProgressFull != null)
            AntiVirusController.OnProgressFull();
    }

    public void ResetPercentage()
    {
        currentPercentage = 0;
        if(AntiVirusController.OnProgressReset != null)
            AntiVirusController.OnProgressReset();
    }
}
