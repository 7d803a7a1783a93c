using UnityEngine;
using UnityEngine.SceneManagement;

public class EndMenuControl : MonoBehaviour
{
    /// <summary>
    /// The name must match a scene included in the build settings, or loading fails.
    /// </summary>
    public void CallSceneName(string name)
    {
        //chama a cena com o menu
        SceneManager.LoadScene(name);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
