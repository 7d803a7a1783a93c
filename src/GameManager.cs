using System;
using UnityEngine;
using enumsGame;

public class GameManager : MonoBehaviour
{
    //Delegate para limpar as imagens do tabuleiro
    public delegate void clearEverything();
    /// <summary>
    /// Raised on a win or draw so the UI resets every button sprite to the default.
    /// </summary>
    public static event clearEverything clear;

    //Delegate para chamar a tela de  fim de jogo
    public delegate void ofinal(PlayerSO so);
    /// <summary>
    /// Raised once in GAME_OVER, with the end sound; the manager then stops updating.
    /// </summary>
    public static event ofinal fim;

    [Header("PLAYERS DATA")]
    public PlayerSO player1;
    [Header("PLAYERS DATA")]
    public PlayerSO player2;
    private Board gameBoard;
    public PlayerSO activePlayer;
    private UIManager uiManager;

    [Header("ROUND VARIABLES")]
    public int p1Score;
    public int p2Score;
    public int dScore;

    [Header("AUDIO")]
    public AudioClip audioDraw;
    public AudioClip endGame;

    
    public GameState gameSt;
    public string timerGameConverted;
    public float timerGame;



    /// <summary>
    /// The board must exist before Start, because UIManager spawns buttons from its dimensions.
    /// </summary>
    private void Awake()
    {
        gameBoard = new Board();
        gameBoard.ClearBoard();
        gameSt = GameState.START;
        
    }

    // Start is called before the first frame update
    void Start()
    {
        uiManager = GetComponent<UIManager>();
        // The players are shared assets, so their scores persist between scenes unless reset here.
        player1.maxScore = 0;
        player2.maxScore = 0;
        uiManager.InstantiateUIBoard(gameBoard); // Instanciar o tabuleiro
        StartGame();
        
    }

    // Update is called once per frame
    void Update()
    {
        //atualizar o grande score com o round score
        p1Score = player1.maxScore;
        p2Score = player2.maxScore;

        // State machine run once per frame; DRAW, ENDROUND and START each move on to another state
        // within one or two frames.
        switch (gameSt)
        {
            case GameState.PLAYER_ONE_TURN:
                activePlayer = player1;
                break;
            case GameState.PLAYER_TWO_TURN:
                activePlayer = player2;
                break;
            case GameState.GAME_OVER:
                PlayerSO winner = EndGame(player1.maxScore, player2.maxScore);
                if(fim != null)
                {
                    Camera.main.GetComponent<AudioSource>().PlayOneShot(endGame);
                    fim(winner);
                    enabled = false;
                }
                break;
            case GameState.DRAW:
                // Counted once, since the same case switches to START immediately.
                dScore ++;
                if(clear != null)
                {
                    clear();
                }
                Camera.main.GetComponent<AudioSource>().PlayOneShot(audioDraw);
                gameSt = GameState.START;
                break;
            case GameState.ENDROUND:
                if(clear != null)
                {
                    clear();
                }
                EndRound();
                break;
            case GameState.START:
                StartGame();
                break;
            default:
                break;
        }

        // Checked after the switch, so GAME_OVER overrides whatever state the round was in.
        if (timerGame <= 0)
        {
            gameSt = GameState.GAME_OVER;
        }
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the timer drops by that
        // step per physics tick.
        timerGame -= Time.deltaTime;
    }

    public bool PlayerTurn(int x, int y, PlayerSO active)
    {
        //Adiciona a jogada ao board
        bool initBoard = gameBoard.AddInBoard(active, x, y);

        //condições para as ações
        if (initBoard)
        {
            // CheckWinner clears the board on a win, so the DrawGame check below then sees an
            // empty board and does not also report a draw.
            if (gameBoard.CheckWinner(active))
            {
                active.maxScore ++;
                gameSt = GameState.ENDROUND;

            }
            // Runs even after a win; a full board without a winner sets DRAW and clears the board.
            if (DrawGame())
            {
                gameSt = GameState.DRAW;
            }
            //trocar os turnos
            switch (gameSt) 
            {
                case GameState.PLAYER_ONE_TURN:
                    gameSt = GameState.PLAYER_TWO_TURN;
                    break;
                case GameState.PLAYER_TWO_TURN:
                    gameSt = GameState.PLAYER_ONE_TURN;
                    break;
            }
            return initBoard; // retornar a logica de mudar o mesh do botao
        }
        return false;
        
    }
    public void CPUTurn(PlayerSO player)
    {
    }
    /// <summary>
    /// Retorna o Vencedor
    /// </summary>
    public PlayerSO EndGame(int p1Score, int p2Score)
    {
        if (p1Score > p2Score)
        {
            return player1;
        }
        else if(p1Score < p2Score)
        {
            return player2;
        }
        // Null means equal round wins, and the end screen shows a tie.
        return null;
        
        
    }
    /// <summary>
    /// Verifica se ouve empate
    /// </summary>
    public bool DrawGame()
    {
        int contIt = 0;
        for(int i = 0; i < gameBoard.BoardSize.GetLength(0); i++)
        {
            for(int j = 0; j < gameBoard.BoardSize.GetLength(1); j++)
            {
                if(gameBoard.BoardSize[i, j] != null)
                {
                    contIt++;
                }
            }
        }
        // Nine filled cells on the 3x3 board means no move is left.
        if (contIt == 9)
        {
            gameBoard.ClearBoard();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Toca o som de vitoria do jogador e reinicia a rodada
    /// </summary>
    public void EndRound()
    {
        // activePlayer is still the player who won, because Update has not yet switched turns.
        Camera.main.GetComponent<AudioSource>().PlayOneShot(activePlayer.winAudio);
        
        gameSt = GameState.START;

    }
    /// <summary>
    /// Randomiza a escolha do inicio do jogo
    /// caso der 50% o player 1 comece, caso contrario começa o player 2
    /// </summary>
    public void StartGame() // RANDOMIZA quem vai começar na hora da funcção iniciar
    {
        // Values 0 to 49 give player one the start, 50 to 99 player two, an even split.
        int randomIni = new System.Random().Next(0, 100); // escolhe aletoriedade para aparecer na interface
        print(randomIni);
        if (randomIni < 50)
        {
            gameSt = GameState.PLAYER_ONE_TURN;
        }
        else
        {
            gameSt = GameState.PLAYER_TWO_TURN;
        }
    }
    /// <summary>
    /// Converte o timer para string
    /// </summary>
    public string ReturnTime(float sec)
    {
        if(sec < 0)
        {
            return "0";
        }
        // Example: 125.7 seconds gives 2 minutes and 5 seconds, shown as "02:05".
        float mins = Mathf.FloorToInt(sec / 60);
        float seconds = Mathf.FloorToInt(sec % 60);

        timerGameConverted = string.Format("{0:00}:{1:00}", mins, seconds);

        return timerGameConverted;
    }
    /// <summary>
    /// Zera o timer
    /// </summary>
    public void FinishGame()
    {
        timerGame = 0;
    }
}
