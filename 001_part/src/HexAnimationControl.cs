using UnityEngine;

/// <summary>
/// Plays a tile's flip to a player's colour; flippedByPlayer is the owner the animation shows.
/// </summary>
public class HexAnimationControl : MonoBehaviour
{
    public int flippedByPlayer;

    public void TriggerFlip(int player)
    {
        GetComponent<Animator>().SetTrigger("Flip" + player);
    }
}
