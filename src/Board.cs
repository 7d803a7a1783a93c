/*
 * Keeps a 3x3 grid of piece references for one tic-tac-toe round. AddInBoard puts a player's
 * selected piece into an empty cell. CheckWinner then looks for three of that same piece in any
 * row, column or diagonal, and clears the grid when it finds one. Pieces are compared by
 * reference, so the grid does not record which player placed them.
 */
using UnityEngine;

public class Board 
{
    public int Id { get; set; }
    /// <summary>
    /// Null means empty; the anti-diagonal test in CheckWinner assumes this 3x3 size.
    /// </summary>
    public PieceSO[,] BoardSize { get; set; } = new PieceSO[3, 3];

    public bool AddInBoard(PlayerSO piece, int x, int y)
    {
        // Indices outside 0 to 2 throw; an occupied cell stays unchanged and the method returns
        // false.
        if( BoardSize[x, y] != null)
        {
            Debug.Log("Lugar Não está vazio!: X" + x + "| Y:" + y);
            return false;
        }
        Debug.Log("Lugar vazio!: X" + x + "| Y:" + y);
        BoardSize[x, y] = piece.pieceSelected;
        imprime();
        return true;    
    }
    public void imprime()
    {
        for (int i = 0; i < BoardSize.GetLength(0); i++)
        {
            for (int j = 0; j < BoardSize.GetLength(1); j++)
            {
                Debug.Log("X:" + i + " |Y:" + j ) ;
            }
                
        }
    }

    public bool CheckWinner(PlayerSO winner)
    {
        // hit counts the main diagonal (i == j) and hit2 the anti-diagonal (i + j == 2). Both keep
        // counting across all rows, so marks at (0,2), (1,1) and (2,0) bring hit2 to 3.
        int hit = 0;//verifica a diagonal
        int hit2 = 0;
        for (int i = 0; i <BoardSize.GetLength(0); i ++)
        {
            int hitHorizontal = 0;
            int hitVertical = 0;


            for (int j = 0; j < BoardSize.GetLength(1); j++)
            {
                if (BoardSize[i, j] != null && BoardSize[i, j] == winner.pieceSelected)
                {
                    hitHorizontal++;
                    if(hitHorizontal == 3)
                    {
                        ClearBoard();
                        return true;
                    }

                    if (i == j)
                    {
                        hit++;
                        if (hit == 3)
                        {
                            ClearBoard();
                            return true;
                        }

                    }
                    if (i + j == 2)
                    {
                        hit2++;
                        if (hit2 == 3)
                        {
                            ClearBoard();
                            return true;
                        }

                    }
                }
                // Swapped indices read column i in the same pass as row i.
                if (BoardSize[j, i] != null && BoardSize[j, i] == winner.pieceSelected)
                {
                    hitVertical++;
                    if (hitVertical == 3)
                    {
                        ClearBoard();
                        return true;
                    }
                }
            }
            
        }
        return false;
    }
    public void ClearBoard()
    {
        for (int i = 0;i < BoardSize.GetLength(0); i++)
        {
            for (int j = 0;  j < BoardSize.GetLength(1); j++) 
            {
                BoardSize[i,j] = null;
            }
        }
    }
}
