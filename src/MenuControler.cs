using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuControler : MonoBehaviour
{
    [Header("DATA")]
    public PlayerSO player01;
    public PlayerSO player02;
    [Header("OPTIONS")]
    public GameObject transformOptionMenu;
    public TMP_InputField inputFieldP1;
    public TMP_InputField inputFieldP2;

    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void invertActive(GameObject go)
    {
        // Toggles the object's own active flag; linked to a UI button to open or close the options
        // menu.
        if (go.active)
        {
            go.SetActive(false);
        }
        else
        {
            go.SetActive(true);
        }
    }
    /// <summary>
    /// Usa a caixa de texto para importar os nome dos players
    /// </summary>
    public void OptionChangePlayerName()
    {
        // Writes into the shared player assets, so the names carry over to the game scene.
        player01.namePlayer = inputFieldP1.text;
        player02.namePlayer = inputFieldP2.text;

    }

    public void LoadScene(string nameScene)
    {
        SceneManager.LoadScene(nameScene);
    }
    /// <summary>
    /// Fecha o jogo
    /// </summary>
    public void ExitAPP()
    {
        // Has no effect in the editor; only a built player quits.
        Application.Quit();
    }
}
