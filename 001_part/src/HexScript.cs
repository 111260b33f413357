/*
 * Tracks which side owns a hex (0 for none, else a player number) and turns each contact into a
 * score or power-up change.
 */
using UnityEngine;

public class HexScript : MonoBehaviour
{
    //0 0 0
    //null player2 player
    public int hexSide;

    private void Start()
    {
        hexSide = 0;
    }

  

    private void Update()
    {

    }

    /// <summary>
    /// An unowned hex gives the player a point. A hex owned by the other player moves a point
    /// across, so owner 2 touched by player 1 gives p1 +1 and p2 -1. A player's own hex fills their
    /// power-up bar instead. Then ownership passes to the player.
    /// </summary>
    public void CheckHexPlayer(int playerSide)
    {
        if(hexSide == 0)
        {
            //Add score to player
            ScoreSystem.instance.AddPlayerScore(playerSide);
        }
        //if wrong colour
        else if(hexSide != playerSide)
        {
            ScoreSystem.instance.SwitchPlayerScore(playerSide);
        }
        else if(hexSide == playerSide)
        {
            PowerUpSystem.instance.IncreasePowerUpBar();
        }

        hexSide = playerSide;
    }

    //for collision from NPC, remove score from player
    public void CheckHexNPC()
    {
        // Clearing an owned hex takes back the point its owner earned.
        if (hexSide != 0)
        {
            ScoreSystem.instance.MinusPlayerScore(hexSide);
        }
        hexSide = 0;
    }

    public void PlayerCollision(TransmissionAbility caller)
    {
        HexAnimationControl animationControl = GetComponent<HexAnimationControl>();

        if (hexSide == animationControl.flippedByPlayer) return;

        animationControl.flippedByPlayer = hexSide;     // save existing colour owner
        
        animationControl.TriggerFlip(caller.playerHex);
        
    }
}
