using UnityEngine;
using UnityEngine.UI;
public class Score : MonoBehaviour
{
    Text score;
    // Start is called before the first frame update
    void Start()
    {
        score= GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        //更新分数
        score.text = PlayerPrefs.GetInt("score",0).ToString();
    }
}
