using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameObject endCanver;
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(instance);
        }
        instance = this;
        // Each load of the game scene restarts the current score. "menuScore" keeps the best.
        PlayerPrefs.SetInt("score",0);
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    //重新开始游戏
    public void resume()
    {
        // Restores time because ending the game sets it to 0. Build index 1 is the game scene.
        Time.timeScale = 1;
        SceneManager.LoadSceneAsync(1);
    }
    //返回主画面
    public void reMenu()
    {
        Time.timeScale = 1;
        // Build index 0 is the menu.
        SceneManager.LoadSceneAsync(0);
    }
    //显示结束画面
    public void end()
    {
        endCanver.SetActive(true);
    }
}
