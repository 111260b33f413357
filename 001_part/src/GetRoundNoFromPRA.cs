using UnityEngine;
using UnityEngine.UI;

public class GetRoundNoFromPRA : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the current round every frame from the game controller singleton.
        GetComponent<Text>().text = "Round " + GameController.instance.currRound;
    }
}
