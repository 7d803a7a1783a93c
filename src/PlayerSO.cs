using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset for a player's name, chosen piece, win sound and maxScore, the running win count that
/// GameManager zeroes at start.
/// </summary>
[CreateAssetMenu(fileName = "New Player" , menuName = "Player/New Player")]
public class PlayerSO : ScriptableObject
{
    public int idPlayer;
    public string namePlayer;
    public int maxScore;
    public List<PieceSO> piecesAvalible = new List<PieceSO>();
    public PieceSO pieceSelected;
    public AudioClip winAudio;
}
