/*
 * Keeps both players' round-win totals in a ScriptableObject asset, so they carry across the scene
 * loads between rounds.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Player round")]
public class PlayerRoundAsset : ScriptableObject
{
    public int p1Score;
    public int p2Score;
    public int currRound = 1;
}
