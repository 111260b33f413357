using UnityEngine;

/// <summary>
/// Lets a player claim the tiles it touches for its side.
/// </summary>
public class TransmissionAbility : MonoBehaviour
{
    // The player's side, 1 or 2.
    public int playerHex;

    void OnTriggerEnter2D(Collider2D other)
    {
        HexScript hex = other.GetComponent<HexScript>();
        if (hex == null)
            return;

        hex.CheckHexPlayer(playerHex);
        hex.PlayerCollision(this);
    }
}
