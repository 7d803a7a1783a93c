/*
 * Asset holding a piece's id and the sprite shown on its board button.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Piece", menuName = "Player/New Piece")]
public class PieceSO : ScriptableObject
{
    public int id;
    public Sprite imageSprite;
}
