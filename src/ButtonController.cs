using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour
{
    /// <summary>
    /// Row index into the board array, set by InitializePositon when the UI board is spawned;
    /// paired with y it addresses one of the nine cells.
    /// </summary>
    public int x;
    public int y;

    //DELEGATE EVENT
    /// <summary>
    /// delegate que chamarar a função de accção ao clicar no botão
    /// </summary>

    public delegate Sprite OnButtonClick(int x, int y);
    /// <summary>
    /// Static, so every button shares one subscriber list; a handler returning null leaves the
    /// button image unchanged.
    /// </summary>
    public static event OnButtonClick BtnClick;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Metodo para arrumar os index dos botões quando spawnados
    /// </summary>
    public void InitializePositon(int tx, int ty)
    {
        x = tx;
        y = ty;

    }
    /// <summary>
    /// Metodos que quando os Botões forem clicado chamara o evento de ação so será aplicado se não for nulo
    /// sprite é o local onde é recebido a imagem da peça
    /// </summary>
    public void ClickButton()
    {
        if(BtnClick != null)
        {
            // Only the last subscriber's return value is used if several handlers are attached.
            Sprite sprite = BtnClick(x,y);
            if(sprite != null)
            {
                //atribuindo o sprite ao botão
                GetComponent<Button>().image.sprite = sprite;
            }
        }
    }
    /// <summary>
    /// Resetar todos os botões para a imagem Default
    /// </summary>
    public void ResetButton(Sprite resetSprite)
    {
        // Called for every spawned button when the board is cleared after a win or draw.
        GetComponent<Button>().image.sprite = resetSprite;
    }
}
