using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static GameManager;

public class UIManager : MonoBehaviour
{
    [Header("BOARD SPAWN")]
    public Transform tBoardSpawn;
    public GameObject gameBoardSpawn;

    [Header("UI SPAWN")]
    public Sprite ButtonDefault;
    public TextMeshProUGUI player01Name;
    public TextMeshProUGUI player02Name;
    public TextMeshProUGUI player01Score;
    public TextMeshProUGUI player02Score;
    public TextMeshProUGUI drawText;
    [Header("--------------")]
    public TextMeshProUGUI TurnPlayer;
    public TextMeshProUGUI Timer;
    [Header("--------------")]
    public GameObject oFim;
    public TextMeshProUGUI vencedor;

    private GameManager _gm;
    // Start is called before the first frame update
    void Start()
    {
        // Depends on a scene object named exactly "Game Manager".
        _gm = GameObject.Find("Game Manager").GetComponent<GameManager>();
        // Static events outlive the scene, so OnDestroy removes these subscriptions.
        ButtonController.BtnClick += OnClickButton;
        UIPlayerInstantiate(_gm.player1,_gm.player2);

        GameManager.clear += ClearUIBoard;
        GameManager.fim += EndMessage;
        

    }

    void OnDestroy()
    {
        ButtonController.BtnClick -= OnClickButton;
        GameManager.clear -= ClearUIBoard;
        GameManager.fim -= EndMessage;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateScore(_gm.player1.maxScore, _gm.player2.maxScore, _gm.dScore);
        // Relies on GameManager having set activePlayer, which happens once a turn state runs in
        // its Update.
        TurnPlayer.text = "VEZ DO " + _gm.activePlayer.namePlayer;
        Timer.text = _gm.ReturnTime(_gm.timerGame);
    }

    public void UIPlayerInstantiate(PlayerSO player1,PlayerSO player2)
    {
        player01Name.text = player1.namePlayer;
        player02Name.text = player2.namePlayer; 
    }
    /// <summary>
    /// Atualiza as posições da Interface
    /// </summary>
    public void UpdateScore(int player1,int player2, int draw)
    {
        player01Score.text = player1.ToString();
        player02Score.text = player2.ToString();
        drawText.text = draw.ToString();
    }
    /// <summary>
    /// Limpa o as imagens das peças da tela
    /// </summary>
    public void ClearUIBoard()
    {
        foreach (Transform item in tBoardSpawn.transform)
        {
            item.GetComponent<ButtonController>().ResetButton(ButtonDefault);
        }
    }
    /// <summary>
    /// Instancia o board do jogo e ja atribui os index dentro do botão
    /// </summary>
    public void InstantiateUIBoard(Board gameBoard)
    {
        // Spawns one button per cell in row-major order, so child order follows the board's x and
        // y.
        for( int i = 0; i < gameBoard.BoardSize.GetLength(0); i++)
        {
            for( int j = 0; j < gameBoard.BoardSize.GetLength(1); j++)
            {
                GameObject gO = Instantiate(gameBoardSpawn, tBoardSpawn);
                gO.GetComponent<ButtonController>().InitializePositon(i, j);
            }
        }
        
    }
    /// <summary>
    /// Chama essa função na acção de click do botão
    /// ele retorna a imagem da peça para o botão
    /// </summary>
    public Sprite OnClickButton(int x, int y)
    {
        // activePlayer is read before PlayerTurn swaps the turn, so the sprite returned belongs to
        // the player who moved.
        if (_gm.PlayerTurn(x, y,_gm.activePlayer))
        {
            return _gm.activePlayer.pieceSelected.imageSprite;
        }
        // The only failure PlayerTurn reports is an occupied cell.
        AlertMessage("Posição ocupada!");
        return null;

    }
    /// <summary>
    /// Alerta na tela
    /// </summary>
    public void AlertMessage(string alert)
    {
        Debug.Log(alert);
    }
    /// <summary>
    /// Oberva condições para anunciar o Vencedor
    /// </summary>
    public void EndMessage(PlayerSO s)
    {
        // Shows the end panel; a null player means the wins were tied.
        oFim.SetActive(true);
        if (s != null)
        {
            vencedor.text = s.namePlayer + " VENCEU!";
        }
        else
        {
            vencedor.text = "EMPATOU!";
        }
        
    }
}
