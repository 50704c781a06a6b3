using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //进入游戏
    public void Begin()
    {
        // Loads the game scene, build index 1, without blocking the current frame.
        SceneManager.LoadSceneAsync(1);
    }
}
