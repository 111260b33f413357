using UnityEngine;
using UnityEngine.UI;

public class GetScoreFromGameController : MonoBehaviour
{
    public Text UIText;
    // Start is called before the first frame update
    void Start()
    {
        UIText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the cross-round totals kept in the shared round asset.
        UIText.text = ScoreSystem.instance.GetP1TotalScore() + " | " + ScoreSystem.instance.GetP2TotalScore();
    }
}
